/*
 * Serializable holder for four strings, all set at once through the constructor, which Unity can
 * store and show in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class ComboLetters {

	public string letra0;
	public string letra1;
	public string letra2;
	public string letra3;

	public ComboLetters(string p_letra0, string p_letra1, string p_letra2, string p_letra3)
	{

		this.letra0 = p_letra0;
		this.letra1 = p_letra1;
		this.letra2 = p_letra2;
		this.letra3 = p_letra3;
	}

}
