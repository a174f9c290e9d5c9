/*
 * Adds one AudioSource per configured menu sound to this object, plays them by enum through a
 * static lookup, and can also draw the GUI stage. Each Awake replaces the lookup, so the instance
 * that woke last serves PlayAudio.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.gui;
using System.Collections.Generic;

[System.Serializable]
public class MenuAudioGroup {
	public MenuAudios type;
	public AudioClip clip;
}

public class GUIUpdate : MonoBehaviour {


	public bool drawGUI;

	static AudioSource[] audioSource;

	public MenuAudioGroup[] audios;
	static Dictionary<MenuAudios, AudioSource> dictAudios;

	void Awake()
	{
		dictAudios = new Dictionary<MenuAudios, AudioSource>();
		for(int i = 0; i < audios.Length; i++) {
			var audio = gameObject.AddComponent<AudioSource>();
			audio.playOnAwake = false;
			audio.clip = audios[i].clip;
			// Add throws if a sound type is listed twice.
			dictAudios.Add(audios[i].type, audio);
		}

	}

	void OnGUI()
	{
		if(drawGUI)
			GUIStage.Display();
	}

	public static void PlayAudio(MenuAudios p_audio)
	{
		// A type with no configured clip makes the indexer throw.
		dictAudios[p_audio].Play();
	}

}
