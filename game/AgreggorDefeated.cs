/*
 * Shows two centred text sprites and then animates them away. The constructor adds both sprites
 * and Initialize gives them their start state: alpha just below zero, anchored at the horizontal
 * middle, one above and one below the screen centre. Show then queues tweens on alpha and scale,
 * which rely on that start state. The fifth argument is taken as the delay: the first text appears
 * at once, the second from 1.4 s, and both fade after 5 s.
 */
using UnityEngine;

using com.branevia.gui;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;
using com.branevia.math;

public class AgreggorDefeated : GUIContainer
{
	private GUISprite _textAgreggorDefeated;
	private GUISprite _textComeBack;
	
	public AgreggorDefeated()
	{
		_textAgreggorDefeated = new GUISprite(GUIManager.GetTexture("text_aggregor_was_defeated"));
		AddChild(_textAgreggorDefeated);
		
		_textComeBack = new GUISprite(GUIManager.GetTexture("text_but_he_will_come_back"));
		AddChild(_textComeBack);
		
		Initialize();
	}
	
	private void Initialize()
	{
		_textAgreggorDefeated.alpha = -0.1f;
		_textAgreggorDefeated.relativePivotX = 0.5f;
		_textAgreggorDefeated.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f - 22);
		// The first text grows from a point. The second (36) starts full width but zero height, so
		// it only stretches vertically.
		_textAgreggorDefeated.scale = new Vector2(0, 0);
		
		_textComeBack.alpha = -0.1f;
		_textComeBack.relativePivotX = 0.5f;
		_textComeBack.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f + 16);
		_textComeBack.scale = new Vector2(1, 0);
	}
	
	public void Show()
	{
		ByteTween.Add(_textAgreggorDefeated, "alpha", 1, 0.4f, 0, CubicEase.Out);
		ByteTween.Add(_textComeBack, "alpha", 1, 0.6f, 1.4f, CubicEase.Out);
		
		ByteTween.Add(_textAgreggorDefeated, "scale", new Vector2(1, 1), 0.7f, 0, CubicEase.Out);
		ByteTween.Add(_textComeBack, "scale", new Vector2(1, 1), 0.8f, 1.7f, CubicEase.Out);
		
		// Both fade-outs start at 5 s, after every show tween has ended; the latest is the second
		// scale, ending at 1.7 + 0.8 = 2.5 s.
		ByteTween.Add(_textAgreggorDefeated, "alpha", -0.1f, 0.6f, 5, CubicEase.Out);
		ByteTween.Add(_textComeBack, "alpha", -0.1f, 0.6f, 5, CubicEase.Out);
	}
}
