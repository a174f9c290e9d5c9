/*
 * Logs a message on the frame the left mouse button goes down while the pointer is over this
 * button.
 */
using com.branevia.gui;
using UnityEngine;

public class ButtonExit : GUI3DButton
{
	
	public ButtonExit()
	{
		
	}
	
	private void OnMouseOver()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Debug.Log("ButtonExit");
		}
	}
}
