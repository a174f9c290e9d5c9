/*
 * Shows text through a TextMesh on the same GameObject. Start shows textInitial, and the text
 * property writes both its own field and the mesh. The getter returns null until text is set, even
 * while the mesh shows textInitial.
 */
using UnityEngine;

public class GUI3DText : GUI3DElement
{
	/*PROPERTIES*********************************************************************************/
	public string text {
		get {
			return _text;
		} set {
			_text = value;
			// Needs the TextMesh that Start looks up, so setting text before Start fails on a null
			// reference.
			_textMesh.text = value;
		}
	}
	
	/*PUBLIC VARIABLES***************************************************************************/
	public string textInitial;
	
	/*PRIVATE VARIABLES**************************************************************************/
	private string _text;
	private TextMesh _textMesh;
	
	/*METHODS************************************************************************************/
	public new void Start()
	{
		base.Start();
		_textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		_textMesh.text = textInitial;
	}
	
	public new void Update()
	{
		base.Update();
	}
}
