/*
 * Mutes or unmutes the whole game through AudioListener.volume on a left click while IN_GAME. The
 * button texture and flag follow each change. Muted uses the off texture for both the normal and
 * hover slots, so hovering shows no change. Start reads the current volume so the button matches a
 * mute that is already in effect. Any nonzero volume becomes 1.
 */
using com.branevia.gui;
using UnityEngine;

public class ButtonSound : GUI3DButton
{
	public Texture2D textureButtonOff;
	
	private Texture2D textureButtonOnNormal;
	private Texture2D textureButtonOnOver;
	private bool isSoundOn;
	
	public ButtonSound()
	{
		
	}
	
	public new void Start()
	{
		base.Start();
		
		isSoundOn = true;
		
		// Keeps the base class's textures as the "on" pair before any swap, since the off state
		// overwrites both material slots.
		textureButtonOnNormal = textureNormal;
		textureButtonOnOver = textureOver;
		
		// For this one step the flag means "muted". Each branch then sets it back to its real
		// meaning: false when volume is 0, and true otherwise, with volume forced to 1, so 0.5
		// becomes 1.
		isSoundOn = AudioListener.volume == 0;
		if(isSoundOn)
		{
			renderer.material.SetTexture("_MainTex", textureButtonOff);
			renderer.material.SetTexture("_OverTex", textureButtonOff);
			AudioListener.volume = 0;
			isSoundOn = false;
		}
		else
		{
			renderer.material.SetTexture("_MainTex", textureButtonOnNormal);
			renderer.material.SetTexture("_OverTex", textureButtonOnOver);
			AudioListener.volume = 1;
			isSoundOn = true;
		}
	}

	private void OnMouseOver()
	{
		if(ActionEngine.instance.gameState == GameStates.IN_GAME && Input.GetMouseButtonDown(0))
		{
			if(isSoundOn)
			{
				Debug.Log("ButtonSound - Off");
				renderer.material.SetTexture("_MainTex", textureButtonOff);
				renderer.material.SetTexture("_OverTex", textureButtonOff);
				AudioListener.volume = 0;
				isSoundOn = false;
			}
			else
			{
				Debug.Log("ButtonSound - On");
				renderer.material.SetTexture("_MainTex", textureButtonOnNormal);
				renderer.material.SetTexture("_OverTex", textureButtonOnOver);
				AudioListener.volume = 1;
				isSoundOn = true;
			}
		}
	}
}
