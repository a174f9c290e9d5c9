/*
 * Turns this button into a toggle for the central panel, active only while the game state is
 * IN_GAME. Opening the panel also calls NewLevel(false), which restores the textures Start cached.
 * NewLevel(true) instead shows the new-level textures and turns hover off. Start stores the
 * instance in the static field, so code reaching the button through it finds null before Start has
 * run.
 */
using UnityEngine;
using com.branevia.gui;
using com.branevia.system;

public class ButtonInterrogation : GUI3DButton
{
	private Texture2D texNormal;
	private Texture2D texOver;
	
	public Texture2D textureNewLevelNormal;
	public Texture2D textureNewLevelOver;
	
	public static ButtonInterrogation buttonInterrogation;
	
	public ButtonInterrogation()
	{
		
	}
	
	public new void Start()
	{
		base.Start();
		
		// Caches the textures the material starts with so NewLevel(false) can put them back after
		// the new-level pair has replaced them.
		texNormal = (Texture2D)renderer.material.GetTexture("_MainTex");
		texOver = (Texture2D)renderer.material.GetTexture("_OverTex");
		
		buttonInterrogation = this;
	}
	
	private void OnMouseOver()
	{
		if(ActionEngine.instance.gameState == GameStates.IN_GAME && Input.GetMouseButtonDown(0))
		{
			if(!GUIManager.painelCentral.isShowing)
			{
				GUIManager.painelCentral.Show();
				// The shown flag is set here beside each Show and Hide call, and the next click
				// reads it to choose the branch.
				GUIManager.painelCentral.isShowing = true;
				NewLevel(false);
			}
			else
			{
				GUIManager.painelCentral.Hide();
				GUIManager.painelCentral.isShowing = false;
			}
		}
	}
	
	public void NewLevel(bool p_enable)
	{
		if(!p_enable)
		{
			renderer.material.mainTexture = texNormal;
			renderer.material.SetTexture("_OverTex", texOver);
			
			// Hover is turned back on one second later by the Timer, which addresses the member by
			// its string name "enableOver".
			Timer.TimedAttrib(1, this, "enableOver", true);
		}
		else
		{
			renderer.material.mainTexture = textureNewLevelNormal;
			renderer.material.SetTexture("_OverTex", textureNewLevelOver);
			enableOver = false;
		}
	}
}
