/*
 * Shows a "combo unlocked" title over one of 13 level images in a 900 by 500 container. The
 * constructor loads every level texture up front and starts the container at alpha -0.1. Show
 * swaps in the level's texture, fades the container to 1, and has Timer call Hide after the given
 * time. Hide fades back to -0.1. Draw skips drawing while alpha is below zero, so the hidden state
 * draws nothing.
 */
using com.branevia.gui;
using UnityEngine;
using com.branevia.system;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;

public class ComboUnlocked : GUIContainer
{
	private Texture2D[] _levels;
	private GUISprite _title;
	private GUISprite _currentLevel;
	
	public ComboUnlocked()
	{
		_levels = new Texture2D[13];
		for (int i = 0; i < _levels.Length; i++)
		{
			int level = i + 1;
			// Pads to two digits: level 3 requests "combo03", level 12 "combo12".
			string requestString = "combo" + (level < 10 ? "0" : string.Empty) + level;
			_levels[i] = GUIManager.GetTexture(requestString);
		}
		
		_title = new GUISprite(GUIManager.GetTexture("combo_unlocked"));
		AddChild(_title);
		
		_currentLevel = new GUISprite(_levels[0]);
		AddChild(_currentLevel);
		
		size = new Vector2(900, 500);
		// Puts the level image's bottom edge at y 480 and the title directly on top of it, both
		// centred in the 900-wide box.
		_title.position = new Vector2((900 - _title.width) * 0.5f, 480 - _title.height - _currentLevel.height);
		_currentLevel.position = new Vector2((900 - _currentLevel.width) * 0.5f, 480 - _currentLevel.height);
		mouseEnabled = false;
		_title.mouseEnabled = false;
		_currentLevel.mouseEnabled = false;
		alpha = -0.1f;
	}
	
	public void Show(int p_level, float p_timeToShow)
	{
		// Levels outside 1 to 13, such as 0 or 14, are ignored with no fade.
		if(p_level < 1 || p_level > _levels.Length)
			return;
		
		_currentLevel.texture = _levels[p_level - 1];
		// Levels 1 to 5 are moved 19 px left of centre. All levels sit on a 470 baseline here, not
		// the constructor's 480.
		if(p_level - 1 < 5)
			_currentLevel.position = new Vector2((900 - _currentLevel.width) * 0.5f - 19, 470 - _currentLevel.height);
		else
			_currentLevel.position = new Vector2((900 - _currentLevel.width) * 0.5f, 470 - _currentLevel.height);
		ByteTween.Add(this, "alpha", 1, 0.4f, 0, LinearEase.Ease);
		
		Timer.TimedFunction(p_timeToShow, Hide);
	}
	
	public void Hide()
	{
		ByteTween.Add(this, "alpha", -0.1f, 0.4f, 0, LinearEase.Ease);
	}
	
	protected override void Draw()
	{
		// Negative alpha means hidden; the -0.1 from the constructor and Hide ends below zero, so
		// nothing is drawn once a fade-out finishes.
		if(alpha < 0)
			return;
		
		base.Draw();
	}
}
