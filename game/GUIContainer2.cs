/*
 * Subclass of GUIContainer whose Draw only calls the base Draw, changing no behaviour.
 */
using com.branevia.gui;
using UnityEngine;
using com.branevia.math;

public class GUIContainer2 : GUIContainer
{
	
	public GUIContainer2()
	{
		
	}
	

	protected override void Draw()
	{
		base.Draw();
	}
}
