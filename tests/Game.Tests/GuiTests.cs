/*
 * Exercises the GUI layer: objects added to the shared GUIStage.stage receive the mouse events
 * that the engine's simulated mouse produces as frames are stepped. Each test builds its objects,
 * drives the mouse and screen through Engine, and asserts on the order of the events heard. Tests
 * remove their objects from the stage in finally, so later tests start from a stage without them.
 */
using com.branevia.gui;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GuiTests
{
	/// <summary>
	/// At 100 by 50, a sprite at (150,100) covers x 150 to 250 and y 100 to 150.
	/// </summary>
	static readonly Texture2D Image = new Texture2D(100, 50) { name = "image" };

	/// <summary>
	/// The press and the release fall on separate frames, the pair that makes a CLICK.
	/// </summary>
	static void Click(float p_x, float p_y)
	{
		Engine.SetMousePosition(p_x, p_y);
		Engine.SetMouseButton(0, true);
		Frames.Step();
		Engine.SetMouseButton(0, false);
		Frames.Step();
	}

	static GUISprite Sprite(GUIContainer p_parent, float p_x, float p_y, List<string> p_heard, string p_name)
	{
		GUISprite sprite = new GUISprite(string.Empty, Image);
		sprite.position = new Vector2(p_x, p_y);
		sprite.AddListener(GUIMouseEventType.CLICK, ev => p_heard.Add(p_name));
		p_parent.AddChild(sprite);
		return sprite;
	}

	[Fact]
	public void ClickReachesOnlyTheTopmostShownObjectUnderTheMouse()
	{
		Frames.Load();
		List<string> heard = new List<string>();
		GUIContainer root = new GUIContainer();
		root.AddListener(GUIMouseEventType.CLICK, ev => heard.Add("root"));
		GUIStage.stage.AddChild(root);
		Sprite(root, 100, 100, heard, "below");
		GUISprite above = Sprite(root, 150, 100, heard, "above");
		Sprite(root, 150, 100, heard, "hidden").visible = false;
		GUIContainer mask = new GUIContainer();
		mask.position = new Vector2(400, 100);
		mask.hasMask = true;
		mask.maskSize = new Vector2(50, 50);
		root.AddChild(mask);
		Sprite(mask, 0, 0, heard, "masked");
		try
		{
			// Point 175,125 lies in both below (x 100 to 200) and above (x 150 to 250). Only
			// above, added later, hears it, and the invisible sprite is skipped. Root's listener
			// hears it after the sprite.
			Click(175, 125);
			Assert.Equal(new[] { "above", "root" }, heard);
			heard.Clear();
			// Point 475,125 is on the masked sprite (x 400 to 500) but outside the 50-wide mask
			// that starts at x 400, so nothing hears it.
			Click(475, 125);
			Assert.Empty(heard);
			Click(425, 125);
			Assert.Equal(new[] { "masked", "root" }, heard);
			heard.Clear();
			// A negative alpha lets the click through to below, while alpha 0 still catches it.
			above.alpha = -0.1f;
			Click(175, 125);
			Assert.Equal(new[] { "below", "root" }, heard);
			heard.Clear();
			above.alpha = 0f;
			Click(175, 125);
			Assert.Equal(new[] { "above", "root" }, heard);
		}
		finally
		{
			GUIStage.stage.RemoveChild(root);
		}
	}

	[Fact]
	public void MouseDownRepeatsEveryFrameWhileHeld()
	{
		Frames.Load();
		List<string> heard = new List<string>();
		GUISprite button = new GUISprite(Image);
		button.AddListener(GUIMouseEventType.PRESS, ev => heard.Add("press"));
		button.AddListener(GUIMouseEventType.MOUSE_DOWN, ev => heard.Add("down"));
		button.AddListener(GUIMouseEventType.MOUSE_UP, ev => heard.Add("up"));
		button.AddListener(GUIMouseEventType.MOUSE_OVER, ev => heard.Add("over"));
		GUIStage.stage.AddChild(button);
		try
		{
			// The sprite sits at the origin, so (10,10) is on it. MOUSE_OVER and PRESS come once,
			// MOUSE_DOWN on each of the four held frames, and MOUSE_UP on release.
			Engine.SetMousePosition(10, 10);
			Engine.SetMouseButton(0, true);
			Frames.Step(4);
			Engine.SetMouseButton(0, false);
			Frames.Step(2);
			Assert.Equal(new[] { "over", "press", "down", "down", "down", "down", "up" }, heard);
		}
		finally
		{
			GUIStage.stage.RemoveChild(button);
			// Moves the mouse off the screen and steps once, so the stage sees it leave.
			Engine.SetMousePosition(-1, -1);
			Frames.Step();
		}
	}

	[Fact]
	public void StageSaysWhenTheScreenIsResized()
	{
		Frames.Load();
		int resized = 0;
		// No resize is reported while the size stays the same, and each SetResolution is reported
		// exactly once.
		GUIStage.stage.AddListener(GUIStageEventType.STAGE_RESIZED, ev => resized++);
		Frames.Step(2);
		Assert.Equal(0, resized);
		Screen.SetResolution(1000, 600, false);
		Frames.Step(2);
		Assert.Equal(1, resized);
		Screen.SetResolution(900, 500, false);
		Frames.Step();
		Assert.Equal(2, resized);
	}
}
