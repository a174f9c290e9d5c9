/*
 * Slides two text sprites in from opposite sides and then out again. Initialize parks them at
 * alpha -0.1 with middle pivots, one left of the screen and one right. Show fades both in while
 * moving them to the horizontal centre with an overshooting ease. After a 4 s delay it fades them
 * and sends each off the side the other entered from.
 */
using UnityEngine;

using com.branevia.gui;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;
using com.branevia.math;

public class GetReadyAgreggor : GUIContainer
{
	private GUISprite _textGetReady;
	private GUISprite _textDefeatAgreggor;
	
	public GetReadyAgreggor()
	{
		_textGetReady = new GUISprite(GUIManager.GetTexture("text_get_ready"));
		AddChild(_textGetReady);
		
		_textDefeatAgreggor = new GUISprite(GUIManager.GetTexture("text_defeat_agreggor"));
		AddChild(_textDefeatAgreggor);
		
		Initialize();
	}
	
	private void Initialize()
	{
		_textGetReady.alpha = -0.1f;
		_textGetReady.relativePivotX = 0.5f;
		// With the middle pivot the centre sits at -width/2 + 100, so the right edge is at x 100.
		// For a 300 px wide sprite on a 1280 screen, x starts at -50 and Show slides it to 640.
		_textGetReady.position = new Vector2(-_textGetReady.width * 0.5f + 100, Screen.height * 0.5f - 28);
		
		_textDefeatAgreggor.alpha = -0.1f;
		_textDefeatAgreggor.relativePivotX = 0.5f;
		_textDefeatAgreggor.position = new Vector2(Screen.width + _textDefeatAgreggor.width * 0.5f - 100, Screen.height * 0.5f + 28);
	}
	
	public void Show()
	{
		ByteTween.Add(_textGetReady, "alpha", 1, 0.6f, 0, CubicEase.Out);
		ByteTween.Add(_textDefeatAgreggor, "alpha", 1, 0.6f, 0, CubicEase.Out);
		
		ByteTween.Add(_textGetReady, "x", Screen.width * 0.5f, 0.6f, 0, CubicEase.OutBack);
		ByteTween.Add(_textDefeatAgreggor, "x", Screen.width * 0.5f, 0.6f, 0, CubicEase.OutBack);
		
		ByteTween.Add(_textGetReady, "alpha", -0.1f, 0.6f, 4, CubicEase.Out);
		ByteTween.Add(_textDefeatAgreggor, "alpha", -0.1f, 0.6f, 4, CubicEase.Out);
		// The exits cross: Get Ready leaves to the right and the other text to the left. Each
		// target uses the other sprite's half width.
		ByteTween.Add(_textGetReady, "x", Screen.width + _textDefeatAgreggor.width * 0.5f, 0.6f, 4, CubicEase.In);
		ByteTween.Add(_textDefeatAgreggor, "x", -_textGetReady.width * 0.5f, 0.6f, 4, CubicEase.In);
	}
}
