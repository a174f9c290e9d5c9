/*
 * Logs a message on the frame the left mouse button goes down while the pointer is over this
 * button; nothing else happens.
 */
using UnityEngine;
using com.branevia.gui;

public class ButtonFullScreen : GUI3DButton
{
	public ButtonFullScreen()
	{
		
	}
	
	private void OnMouseOver()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Debug.Log("ButtonFullScreen");
		}
	}
}
