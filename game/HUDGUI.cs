/*
 * Draws the in-game heads-up display: life, special and level bars, score, hit counter, level-up
 * and combo banners, help windows, game-over screen and a full-screen fade mask. The constructor
 * builds the whole sprite tree once, then calls Resize and other code updates the display through
 * the public setters. Resize anchors elements to the stage size and runs again on each stage
 * resize, so positions cached there are the rest points that later tweens start from or return to.
 * Almost all motion is queued with ByteTween delays rather than callbacks, and the hexagon
 * background reschedules itself through Timer. The soundOn and fullScreenOn flags are shared by
 * the three top-right buttons and their hover handlers.
 */
using UnityEngine;
using System;
using com.branevia;
using com.branevia.gui;
using com.branevia.events;
using com.branevia.system;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;

public class HUDGUI : GUIContainer
{
	/// <summary>
	/// Holds the remaining life as a fraction from 0 to 1, the inverse of the value passed to
	/// SetLife.
	/// </summary>
	private float _life = 0;
	private int _level = 0;
	private float _special = 0;
	private float _points = 0;
	
	private GUISprite _spHexagonos0;
	private GUISprite _spHexagonos1;
	private GUISprite _spHexagonos2;
	
	private GUISprite _spFundoFace;
	private GUISprite _spFaceHero;
	
	private GUISprite _spBackLifeBar;
	private GUISprite _spLifeBar;
	private GUITextField _tfieldLevel;
	private GUISprite _spSpecialBar;
	private GUISprite _spBallonSpecialReady;
	
	private GUISprite _spButtonHelp;
	private GUISprite _spButtonFullScreen;
	private GUISprite _spButtonSound;
	
	private GUITextField _tfieldPoints;
	
	private GUISprite _spLevelUpArrow;
	private GUISprite _spLevelUpText;
	
	private GUISprite _spBackHits;
	private GUITextField _tfieldHitsPoints;
	private GUISprite _spHitsStats;
	
	private WindowInstructions _windowControls;
	private WindowInstructions _windowCombos;
	private WindowGameOver _windowGameOver;
	
	private GUISprite _spMaskBlackDotGameOver;
	
	private GUISprite _spTextComboUnlocked3;
	private GUISprite _spTextComboUnlocked4;
	private GUISprite[] _spComboLetters3;
	private GUISprite[] _spComboLetters4;
	
	/// <summary>
	/// Five combo key patterns. ComboUnlocked reads entry level/2 - 1, and an empty fourth letter
	/// marks a three-key combo.
	/// </summary>
	private ComboLetters[] _combosLetras;
	
	/// <summary>
	/// Rest point of the level-up arrow, written by Resize. SetLevel bounces the arrow around this
	/// point and then resets it here.
	/// </summary>
	private Vector2 _posLevelUpArrow;
	
	/// <summary>
	/// Rest point of the hit-count text, written by Resize. SetHits slides the text back to this
	/// point.
	/// </summary>
	private Vector2 _posTextHitPoints;
	
	/// <summary>
	/// Black sprite stretched over the whole screen. FadeIn raises its alpha to cover the screen
	/// and FadeOut lowers it to reveal the screen.
	/// </summary>
	private GUISprite _spMaskChange;
	
	/// <summary>
	/// Chooses between the on and off button textures in every hover handler. The constructor sets
	/// it true only at its end, but the handlers that read it run only after that.
	/// </summary>
	private bool soundOn;
	/// <summary>
	/// Starts false, so the first click always requests full screen, whatever mode the window is in
	/// at that moment.
	/// </summary>
	private bool fullScreenOn;
	
	public HUDGUI()
	{
		// Reflows every stage-anchored element whenever the stage changes size.
		stage.AddListener(GUIStageEventType.RESIZE, (ev) =>
		{
			Resize();
		});
		
		// Event type 5 on this container also triggers a reflow.
		AddListener(5, (ev) =>
		{
			Resize();
		});
		
		// The three hexagon layers start at alpha 0.5, 0 and 0.5, which are the start points of
		// the AnimateHexagons cycle.
		_spHexagonos0 = new GUISprite(string.Empty, GUIManager.GetTexture("hexagonos_grupo1"));
		_spHexagonos0.alpha = 0.5f;
		AddChild(_spHexagonos0);
		
		_spHexagonos1 = new GUISprite(string.Empty, GUIManager.GetTexture("hexagonos_grupo2"));
		_spHexagonos1.alpha = 0;
		AddChild(_spHexagonos1);
		
		_spHexagonos2 = new GUISprite(string.Empty, GUIManager.GetTexture("hexagonos_grupo3"));
		_spHexagonos2.alpha = 0.5f;
		AddChild(_spHexagonos2);
		
		_spFundoFace = new GUISprite(string.Empty, GUIManager.GetTexture("fundo_face"));
		_spFundoFace.position = new Vector2(12, 12);
		AddChild(_spFundoFace);
		
		// Any hero other than SUPERBOY gets the aqualad face. Show repeats this choice so the face
		// can change after construction.
		_spFaceHero = new GUISprite(string.Empty, GUIManager.GetTexture(ActionEngine.instance.heroChoosed == HeroChoosed.SUPERBOY ? "superboy_face" : "aqualad_face"));
		_spFaceHero.position = new Vector2(32, 20);
		AddChild(_spFaceHero);
		
		_spBackLifeBar = new GUISprite(string.Empty, GUIManager.GetTexture("fundo_lifebar"));
		_spBackLifeBar.position = new Vector2(100, 44);
		AddChild(_spBackLifeBar);
		
		_spLifeBar = new GUISprite(string.Empty, GUIManager.GetTexture("lifebar"));
		_spLifeBar.position = new Vector2(105, 46);
		AddChild(_spLifeBar);
		
		// Placeholder text until SetLevel runs. It is attached to the life-bar background rather
		// than to the HUD, so its position is relative to that bar, as with the special bar and
		// the balloon below.
		_tfieldLevel = new GUITextField(string.Empty, DictionaryHelper.GetExpression("level").ToUpper() + "00");
		_tfieldLevel.position = new Vector2(17, 28);
		_tfieldLevel.font = GUIManager.GetFont("AlwynBold_14");
		_tfieldLevel.autoSize = TextFieldAutoSize.SCALE_HEIGHT;
		_spBackLifeBar.AddChild(_tfieldLevel);
		
		_spSpecialBar = new GUISprite(string.Empty, GUIManager.GetTexture("specialbar"));
		_spSpecialBar.position = new Vector2(14, 19);
		_spBackLifeBar.AddChild(_spSpecialBar);
		
		_spBallonSpecialReady = new GUISprite(string.Empty, GUIManager.GetTexture("specialready"));
		_spBallonSpecialReady.position = new Vector2(176, -2);
		// Stays hidden until SetSpecial reaches exactly 1.
		_spBallonSpecialReady.visible = false;
		_spBackLifeBar.AddChild(_spBallonSpecialReady);
		
		_spButtonHelp = new GUISprite(string.Empty, GUIManager.GetTexture("help_none"));
		// Each button's hover highlights that button and resets the other two to their normal
		// textures, so only one button looks highlighted at a time.
		_spButtonHelp.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) =>
		{
			_spButtonHelp.texture = GUIManager.GetTexture("help_over");
			_spButtonFullScreen.texture = GUIManager.GetTexture("maximize_none");
			_spButtonSound.texture = GUIManager.GetTexture(soundOn ? "sound_on_none" : "sound_off_none");
		});
		// The hover sound plays when the pointer leaves the button, not when it enters.
		_spButtonHelp.AddListener(GUIMouseEventType.MOUSE_OUT, (ev) =>
		{
			GUIUpdate.PlayAudio(MenuAudios.MOUSE_OVER);
		});
		_spButtonHelp.AddListener(GUIMouseEventType.CLICK, (ev) =>
		{
			// Opening help shows the controls window and dispatches a pause. The window exit
			// handlers further down only change visibility.
			_windowControls.visible = true;
			
			GUIUpdate.PlayAudio(MenuAudios.PAUSE_GAME);
			
			ActionEngine.instance.OnPauseGame.Dispatch(new BaseEvent(BaseEventType.PERFORM));
		});
		// Only y is fixed here. Resize sets x from the stage width.
		_spButtonHelp.y = 16;
		AddChild(_spButtonHelp);
		
		_spButtonFullScreen = new GUISprite(string.Empty, GUIManager.GetTexture("maximize_none"));
		_spButtonFullScreen.y = 16;
		_spButtonFullScreen.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) =>
		{
			_spButtonHelp.texture = GUIManager.GetTexture("help_none");
			_spButtonFullScreen.texture = GUIManager.GetTexture("maximize_over");
			_spButtonSound.texture = GUIManager.GetTexture(soundOn ? "sound_on_none" : "sound_off_none");
		});
		_spButtonFullScreen.AddListener(GUIMouseEventType.MOUSE_OUT, (ev) =>
		{
			GUIUpdate.PlayAudio(MenuAudios.MOUSE_OVER);
		});
		_spButtonFullScreen.AddListener(GUIMouseEventType.CLICK, (ev) =>
		{
			// Screen mode is tracked by the flag, not read back from Screen. Leaving full screen
			// always returns to a fixed 900 by 500 window.
			if(!fullScreenOn)
			{
				Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
				fullScreenOn = true;
			}
			else
			{
				Screen.SetResolution(900, 500, false);
				fullScreenOn = false;
			}
			
			GUIUpdate.PlayAudio(MenuAudios.CLICK);
		});
		AddChild(_spButtonFullScreen);
		
		// Starts on the highlighted on texture, which matches soundOn being set true at the end of
		// the constructor.
		_spButtonSound = new GUISprite(string.Empty, GUIManager.GetTexture("sound_on_over"));
		_spButtonSound.y = 16;
		_spButtonSound.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) =>
		{
			_spButtonHelp.texture = GUIManager.GetTexture("help_none");
			_spButtonFullScreen.texture = GUIManager.GetTexture("maximize_none");
			_spButtonSound.texture = GUIManager.GetTexture(soundOn ? "sound_on_over" : "sound_off_over");
		});
		_spButtonSound.AddListener(GUIMouseEventType.MOUSE_OUT, (ev) =>
		{
			GUIUpdate.PlayAudio(MenuAudios.MOUSE_OVER);
		});
		_spButtonSound.AddListener(GUIMouseEventType.CLICK, (ev) =>
		{
			// Muting goes through AudioListener.volume, Unity's global volume. The over texture is
			// used because the pointer is on the button when it is clicked.
			if (soundOn)
			{
				soundOn = false;
				AudioListener.volume = 0;
				_spButtonSound.texture = GUIManager.GetTexture("sound_off_over");
			
			}
			else
			{
				soundOn = true;
				AudioListener.volume = 1;
				_spButtonSound.texture = GUIManager.GetTexture("sound_on_over");
			}
			GUIUpdate.PlayAudio(MenuAudios.CLICK);
		});
		AddChild(_spButtonSound);
		
		// Hovering the stage itself clears any highlight a button left behind by restoring all
		// three normal textures.
		stage.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) =>
		{
			_spButtonHelp.texture = GUIManager.GetTexture("help_none");
			_spButtonFullScreen.texture = GUIManager.GetTexture("maximize_none");
			_spButtonSound.texture = GUIManager.GetTexture(soundOn ? "sound_on_none" : "sound_off_none");
		});
		
		// Six zeros match the format used by SetPoints. The horizontal pivot is centred, so the x
		// set in Resize is the text's centre.
		_tfieldPoints = new GUITextField(string.Empty, "000000");
		_tfieldPoints.relativePivotX = 0.5f;
		_tfieldPoints.y = 13;
		_tfieldPoints.font = GUIManager.GetFont("AlwynBold_30");
		_tfieldPoints.autoSize = TextFieldAutoSize.SCALE_HEIGHT;
		AddChild(_tfieldPoints);
		
		// A centred pivot makes the scale tweens in SetLevel grow and shrink around the middle of
		// the text.
		_spLevelUpText = new GUISprite(string.Empty, GUIManager.GetTexture("leveluo_texto"));
		_spLevelUpText.relativePivot = new Vector2(0.5f, 0.5f);
		_spLevelUpText.visible = false;
		AddChild(_spLevelUpText);
		
		_spLevelUpArrow = new GUISprite(string.Empty, GUIManager.GetTexture("levelup_seta"));
		_spLevelUpArrow.visible = false;
		AddChild(_spLevelUpArrow);
		
		_spBackHits = new GUISprite(string.Empty, GUIManager.GetTexture("fundo_hits"));
		_spBackHits.visible = false;
		_spBackHits.relativePivot = new Vector2(0.5f, 0.5f);
		AddChild(_spBackHits);
		
		// Stays invisible (alpha 0) until the third hit fades it in.
		_tfieldHitsPoints = new GUITextField(string.Empty, "00");
		_tfieldHitsPoints.relativePivot = new Vector2(0.5f, 0.5f);
		_tfieldHitsPoints.font = GUIManager.GetFont("AlwynBold_36");
		_tfieldHitsPoints.autoSize = TextFieldAutoSize.SCALE_HEIGHT;
		_tfieldHitsPoints.alpha = 0;
		AddChild(_tfieldHitsPoints);
		
		_spHitsStats = new GUISprite(string.Empty, GUIManager.GetTexture("superlative_all_right"));
		_spHitsStats.relativePivot = new Vector2(0.5f, 0.5f);
		_spHitsStats.visible = false;
		AddChild(_spHitsStats);
		
		// The two help windows swap visibility through their callbacks, and the exit button of
		// either one hides only that window.
		_windowControls = new WindowInstructions(WindowType.CONTROLS, WindowSection.HELP);
		_windowControls.visible = false;
		_windowControls.OnButtonExit += () =>
		{
			_windowControls.visible = false;
		};
		_windowControls.OnButtonCombos += () =>
		{
			_windowControls.visible = false;
			_windowCombos.visible = true;
		};
		AddChild(_windowControls);
		
		_windowCombos = new WindowInstructions(WindowType.COMBOS, WindowSection.HELP);
		_windowCombos.visible = false;
		_windowCombos.OnButtonExit += () =>
		{
			_windowCombos.visible = false;
		};
		_windowCombos.OnButtonControls += () =>
		{
			_windowControls.visible = true;
			_windowCombos.visible = false;
		};
		AddChild(_windowCombos);
		
		// Combo banners start transparent, and their letter sprites are children that get their
		// textures in ComboUnlocked.
		_spTextComboUnlocked3 = new GUISprite(string.Empty, GUIManager.GetTexture("newcombo_texto"));
		_spTextComboUnlocked3.alpha = 0;
		AddChild(_spTextComboUnlocked3);
		
		_spComboLetters3 = new GUISprite[3];
		for (int i = 0; i < _spComboLetters3.Length; i++)
		{
			_spComboLetters3[i] = new GUISprite(string.Empty, GUIManager.GetTexture("c"));
			// Letters are spaced 57 px apart from x = 63, which gives 63, 120 and 177 inside the
			// banner.
			_spComboLetters3[i].position = new Vector2(63 + 57 * i, 43);
			_spTextComboUnlocked3.AddChild(_spComboLetters3[i]);
		}
		
		_spTextComboUnlocked4 = new GUISprite(string.Empty, GUIManager.GetTexture("newcombo_texto_4"));
		_spTextComboUnlocked4.alpha = 0;
		AddChild(_spTextComboUnlocked4);
		
		_spComboLetters4 = new GUISprite[4];
		for (int i = 0; i < _spComboLetters4.Length; i++)
		{
			_spComboLetters4[i] = new GUISprite(string.Empty, GUIManager.GetTexture("c"));
			// This gives x = 35, 91, 147 and 203. The last letter is then nudged to 202.
			_spComboLetters4[i].position = new Vector2(35 + 56 * i, 43);
			_spTextComboUnlocked4.AddChild(_spComboLetters4[i]);
		}
		_spComboLetters4[3].x -= 1;
		
		_spMaskChange = new GUISprite(string.Empty, GUIManager.GetTexture("blackdot"));
		// Sized far beyond any expected stage so Resize never has to touch it. With mouseEnabled
		// false, clicks pass through it.
		_spMaskChange.size = new Vector2(9000, 5000);
		_spMaskChange.mouseEnabled = false;
		AddChild(_spMaskChange);
		
		_combosLetras = new ComboLetters[5];
		// Both named heroes share the first table, and any other value uses the default table.
		switch(ActionEngine.instance.heroChoosed)
		{
			case HeroChoosed.SUPERBOY:
			case HeroChoosed.AQUALAD:
			_combosLetras[0] = new ComboLetters("z", "z", "x", string.Empty);
            _combosLetras[1] = new ComboLetters("z", "x", "z", string.Empty);
            _combosLetras[2] = new ComboLetters("x", "z", "z", string.Empty);
            _combosLetras[3] = new ComboLetters("z", "x", "x", "x");
            _combosLetras[4] = new ComboLetters("x", "x", "x", "x");
			break;
			
			default:
			_combosLetras[0] = new ComboLetters("x", "z", "z", string.Empty);
            _combosLetras[1] = new ComboLetters("x", "x", "x", string.Empty);
            _combosLetras[2] = new ComboLetters("z", "x", "z", string.Empty);
            _combosLetras[3] = new ComboLetters("z", "z", "z", "x");
            _combosLetras[4] = new ComboLetters("x", "z", "x", "x");
			break;
		}
		
		// Sized to the stage by Resize. It stays transparent and ignores the mouse until GameOver
		// runs.
		_spMaskBlackDotGameOver = new GUISprite(string.Empty, GUIManager.GetTexture("blackdot"));
		_spMaskBlackDotGameOver.alpha = 0;
		_spMaskBlackDotGameOver.mouseEnabled = false;
		AddChild(_spMaskBlackDotGameOver);
		
		_windowGameOver = new WindowGameOver();
		_windowGameOver.alpha = 0;
		_windowGameOver.mouseEnabled = false;
		AddChild(_windowGameOver);
		
		// Resize must run after every child exists, because it reads their widths and heights.
		// SetSpecial(0) then tweens the special bar down to zero width.
		soundOn = true;
		AnimateHexagons();
		_oldLevel = 0;
		Resize();
		
		SetSpecial(0);
	}
	
	/// <summary>
	/// Fraction of life remaining, from 0 to 1, as stored by SetLife.
	/// </summary>
	public float life
	{
		get
		{
			return _life;
		}
	}
	
	int level
	{
		get
		{
			return _level;
		}
		set
		{
			_level = value;
		}
	}
	
	public float special
	{
		get
		{
			return _special;
		}
	}
	
	
	public float points
	{
		get
		{
			return _points;
		}
	}
	
	/// <summary>
	/// Example for a 900 px stage: the buttons sit at x = 804, 831 and 858, and the score centre at
	/// 468.
	/// </summary>
	private void Resize()
	{
		_spButtonHelp.x = stage.width - 96;
		_spButtonFullScreen.x = _spButtonHelp.x + 27;
		_spButtonSound.x = _spButtonFullScreen.x + 27;
		
		_tfieldPoints.x = 18 + stage.width * 0.5f;
		
		// The level-up text is centred horizontally and 70 px above the vertical middle. The arrow
		// is then placed from the text's top-left corner.
		_spLevelUpText.position = new Vector2(stage.width * 0.5f, stage.height * 0.5f - 70);
		// The arrow's base position is cached so SetLevel can animate from it.
		_spLevelUpArrow.position = _spLevelUpText.position + new Vector2(61, -55) - _spLevelUpText.size * 0.5f;
		_posLevelUpArrow = _spLevelUpArrow.position;
		
		// Because the pivot is centred, adding half the width puts the background's left edge at
		// stage.width - 85. The text and the stats are then offset from that corner.
		_spBackHits.position = new Vector2(stage.width - 85 + _spBackHits.width * 0.5f, stage.height * 0.5f - 46 + _spBackHits.height * 0.5f);
		_tfieldHitsPoints.position = _spBackHits.position + new Vector2(32 - _spBackHits.width * 0.5f, 21 - _spBackHits.height * 0.5f);
		_spHitsStats.position = _spBackHits.position + new Vector2(22 - _spBackHits.width * 0.5f, 75 - _spBackHits.height * 0.5f);
		
		_posTextHitPoints = _tfieldHitsPoints.position;
		
		// The controls window is centred horizontally, but its vertical offset uses the combos
		// window's height.
		_windowControls.position = new Vector2(stage.width * 0.5f - _windowControls.width * 0.5f, stage.height * 0.5f - _windowCombos.height * 0.5f);
		_windowCombos.position = new Vector2(stage.width * 0.5f - _windowCombos.width * 0.5f, stage.height * 0.5f - _windowCombos.height * 0.5f);
		
		// Both combo banners are centred horizontally and sit 160 px below the vertical middle.
		_spTextComboUnlocked3.position = new Vector2(stage.width * 0.5f - _spTextComboUnlocked3.width * 0.5f, stage.height * 0.5f - _spTextComboUnlocked3.height * 0.5f + 160);
		_spTextComboUnlocked4.position = new Vector2(stage.width * 0.5f - _spTextComboUnlocked4.width * 0.5f, stage.height * 0.5f - _spTextComboUnlocked4.height * 0.5f + 160);
		
		_spMaskBlackDotGameOver.size = new Vector2(stage.width, stage.height);
	}
	
	/// <summary>
	/// The argument is inverted before it is clamped. For example, 0.25 gives a life of 0.75 and
	/// the bar tweens to 75% of its texture width over 0.4 s. Values above 1 empty the bar and
	/// negative values fill it.
	/// </summary>
	public void SetLife(float p_value)
	{
		_life = Mathf.Clamp(1 - p_value, 0, 1);
		ByteTween.Add(_spLifeBar, "width", _life * _spLifeBar.texture.width, 0.4f, 0, CubicEase.Out);
	}
	
	/// <summary>
	/// Every call plays the sound and the full animation, even when the level is unchanged.
	/// </summary>
	public void SetLevel(int p_level)
	{
		_level = Mathf.Clamp(p_level, 0, 99);
		// The leading space and the 00 format give, for example, LEVEL 07. Clamping keeps the
		// value to two digits.
		_tfieldLevel.text = DictionaryHelper.GetExpression("level").ToUpper() + string.Format(" {0:00}", _level);
		
		GUIUpdate.PlayAudio(MenuAudios.CHARACTER_SELECTION);
		
		_spLevelUpArrow.visible = true;
		_spLevelUpText.visible = true;
		float delay = 0.3f;
		// Timeline: the text shrinks from 3x to 1x and fades in over 0.2 s, holds, then at 1.8 s
		// (6 × 0.3) fades out while scaling back to 3x.
		_spLevelUpText.scale = Vector2.one * 3;
		_spLevelUpText.alpha = 0;
		ByteTween.Add(_spLevelUpText, "scale", Vector2.one, 0.2f, 0, LinearEase.Ease);
		ByteTween.Add(_spLevelUpText, "alpha", 1, 0.2f, 0, LinearEase.Ease);
		ByteTween.Add(_spLevelUpText, "alpha", 0, 0.2f, 6 * delay, CubicEase.Out);
		ByteTween.Add(_spLevelUpText, "scale", Vector2.one * 3, 0.2f, 6 * delay, LinearEase.Ease);
		
		_spLevelUpArrow.alpha = 1;
		// The arrow is reset to its rest point first, so repeated calls start from the same place.
		// It then makes three 10 px out-and-back hops of 0.3 s each, and at 1.8 s flies 130 px
		// up-right while fading out.
		_spLevelUpArrow.position = _posLevelUpArrow;
		ByteTween.Add(_spLevelUpArrow, "position", _posLevelUpArrow + new Vector2(10, -10), delay, 0, CubicEase.Out);
		ByteTween.Add(_spLevelUpArrow, "position", _posLevelUpArrow, delay, 0 + delay, CubicEase.In);
		ByteTween.Add(_spLevelUpArrow, "position", _posLevelUpArrow + new Vector2(10, -10), delay, 2 * delay, CubicEase.Out);
		ByteTween.Add(_spLevelUpArrow, "position", _posLevelUpArrow, delay, 3 * delay, CubicEase.In);
		ByteTween.Add(_spLevelUpArrow, "position", _posLevelUpArrow + new Vector2(10, -10), delay, 4 * delay, CubicEase.Out);
		ByteTween.Add(_spLevelUpArrow, "position", _posLevelUpArrow, delay, 5 * delay, CubicEase.In);
		ByteTween.Add(_spLevelUpArrow, "position", _posLevelUpArrow + new Vector2(130, -130), 0.6f, 6 * delay, CubicEase.Out);
		ByteTween.Add(_spLevelUpArrow, "alpha", 0, 0.2f, 6 * delay, CubicEase.Out);
	}
	
	/// <summary>
	/// The unclamped argument is compared with the stored value. Any drop, for example from 1 to
	/// 0.4, hides the balloon, which also ends the SpecialFull loop because that loop checks for
	/// exactly 1.
	/// </summary>
	public void SetSpecial(float p_value)
	{
		if(_special > p_value)
		{
			_spBallonSpecialReady.visible = false;
		}
		_special = Mathf.Clamp(p_value, 0, 1);
		// A balloon already shown is already looping.
		if(_special == 1 && !_spBallonSpecialReady.visible)
		{
			SpecialFull();
		}
		// The full bar is 5 px narrower than its texture, so at 0.5 it tweens to (texture width -
		// 5) / 2.
		ByteTween.Add(_spSpecialBar, "width", (_spSpecialBar.texture.width - 5) * _special, 0.4f, 0, CubicEase.Out);
	}
	
	/// <summary>
	/// Loops the balloon from x 176 to 182 and back, 0.3 s each way. After each 0.6 s cycle it
	/// calls itself again only while the special value is still exactly 1.
	/// </summary>
	private void SpecialFull()
	{
		_spBallonSpecialReady.visible = true;
		_spBallonSpecialReady.x = 176f;
		ByteTween.Add(_spBallonSpecialReady, "x", 182, 0.3f, 0, CubicEase.Out).AddListener(TweenEventType.COMPLETE, (ev) =>
		{
			ByteTween.Add(_spBallonSpecialReady, "x", 176, 0.3f, 0, CubicEase.In).AddListener(TweenEventType.COMPLETE, (evt) =>
			{
				if(_special == 1)
				{
					SpecialFull();
				}
			});
		});
	}
	
	/// <summary>
	/// The integer is clamped to 0..999999 and then stored as a float. The format pads to six
	/// digits, so 1234 shows as 001234.
	/// </summary>
	public void SetPoints(int p_points)
	{
		_points = Mathf.Clamp(p_points, 0, 999999);
		_tfieldPoints.text = string.Format("{0:000000}", _points);
	}
	
	/// <summary>
	/// The count is clamped to 0..99 and shown as two digits. Counts 1 and 2 update the text while
	/// it is still transparent. Exactly 3 makes the panel appear: the background shrinks from 1.8x
	/// and fades in, and the text slides in from 20 px to the right.
	/// </summary>
	public void SetHits(int p_numberOfHits)
	{
		p_numberOfHits = Mathf.Clamp(p_numberOfHits, 0, 99);
		
		if(p_numberOfHits == 0)
		{
			_spBackHits.visible = false;
			_spHitsStats.visible = false;
			_tfieldHitsPoints.alpha = 0;
		}
		else if(p_numberOfHits == 3)
		{
			_spBackHits.visible = true;
			_spBackHits.scale = new Vector2(1.8f, 1.8f);
			_spBackHits.alpha = 0;
			ByteTween.Add(_spBackHits, "scale", new Vector2(1, 1), 0.2f, 0, LinearEase.Ease);
			ByteTween.Add(_spBackHits, "alpha", 1, 0.2f, 0, LinearEase.Ease);
			
			_tfieldHitsPoints.position = _posTextHitPoints + new Vector2(20, 0);
			ByteTween.Add(_tfieldHitsPoints, "position", _posTextHitPoints, 0.2f, 0, CubicEase.OutBack);
			ByteTween.Add(_tfieldHitsPoints, "alpha", 1, 0.2f, 0, CubicEase.Out);
		}
		
		_tfieldHitsPoints.text = (p_numberOfHits).ToString("00");
		
		// Ratings appear only on exact counts of 6, 11, 16, 22 and 30. If a count jumps past one
		// of these, that rating is skipped, and above 30 the last rating stays shown.
		if(p_numberOfHits == 6)
		{
			_spHitsStats.texture = GUIManager.GetTexture("superlative_all_right");
			AnimateStats();
		}
		else if(p_numberOfHits == 11)
		{
			_spHitsStats.texture = GUIManager.GetTexture("superlative_nice");
			AnimateStats();
		}
		else if(p_numberOfHits == 16)
		{
			_spHitsStats.texture = GUIManager.GetTexture("superlative_good");
			AnimateStats();
		}
		else if(p_numberOfHits == 22)
		{
			_spHitsStats.texture = GUIManager.GetTexture("superlative_awesome");
			AnimateStats();
		}
		else if(p_numberOfHits == 30)
		{
			_spHitsStats.texture = GUIManager.GetTexture("superlative_perfect");
			AnimateStats();
		}
	}
	
	/// <summary>
	/// Over 0.6 s the background flips horizontally to -1.1 and back to 1, and the count fades out
	/// and back in. Meanwhile the rating grows from 0 and slides in from the stage's right edge to
	/// 32 px right of the background's left edge.
	/// </summary>
	private void AnimateStats()
	{
		_spHitsStats.visible = true;
		_spHitsStats.x = stage.width;
		_spHitsStats.scale = new Vector2(0, 0);
		ByteTween.Add(_spBackHits, "scale", new Vector2(-1.1f, 1.1f), 0.3f, 0, CubicEase.Out);
		ByteTween.Add(_spBackHits, "scale", new Vector2(1, 1), 0.3f, 0.3f, CubicEase.In);
		ByteTween.Add(_tfieldHitsPoints, "alpha", 0, 0.3f, 0, CubicEase.Out);
		ByteTween.Add(_tfieldHitsPoints, "alpha", 1, 0.3f, 0.3f, CubicEase.In);
		ByteTween.Add(_spHitsStats, "x", _spBackHits.x + 32 - _spBackHits.width * 0.5f, 0.6f, 0, CubicEase.OutBack);
		ByteTween.Add(_spHitsStats, "scale", Vector2.one, 0.6f, 0, CubicEase.OutBack);
	}
	
	/// <summary>
	/// With timeMult 2, layer 0 makes four 1.6 s fades ending at 6.4 s, and layer 1 makes six 0.96
	/// s fades ending at 5.76 s. Layer 2 is not scaled: it rises and falls over 2.4 s and then
	/// rests.
	/// </summary>
	private void AnimateHexagons()
	{
		float timeMult = 2.0f;
		ByteTween.Add(_spHexagonos0, "alpha", 0, 0.8f * timeMult, 0.0f * timeMult, LinearEase.Ease);
		ByteTween.Add(_spHexagonos0, "alpha", 0.5f, 0.8f * timeMult, 0.8f * timeMult, LinearEase.Ease);
		ByteTween.Add(_spHexagonos0, "alpha", 0, 0.8f * timeMult, 1.6f * timeMult, LinearEase.Ease);
		ByteTween.Add(_spHexagonos0, "alpha", 0.5f, 0.8f * timeMult, 2.4f * timeMult, LinearEase.Ease);
		
		ByteTween.Add(_spHexagonos1, "alpha", 0.5f, 0.48f * timeMult, 0.0f * timeMult, LinearEase.Ease);
		ByteTween.Add(_spHexagonos1, "alpha", 0, 0.48f * timeMult, 0.48f * timeMult, LinearEase.Ease);
		ByteTween.Add(_spHexagonos1, "alpha", 0.5f, 0.48f * timeMult, 0.96f * timeMult, LinearEase.Ease);
		ByteTween.Add(_spHexagonos1, "alpha", 0, 0.48f * timeMult, 1.44f * timeMult, LinearEase.Ease);
		ByteTween.Add(_spHexagonos1, "alpha", 0.5f, 0.48f * timeMult, 1.92f * timeMult, LinearEase.Ease);
		ByteTween.Add(_spHexagonos1, "alpha", 0, 0.48f * timeMult, 2.4f * timeMult, LinearEase.Ease);
		
		ByteTween.Add(_spHexagonos2, "alpha", 0.5f, 1.2f, 0, LinearEase.Ease);
		ByteTween.Add(_spHexagonos2, "alpha", 0, 1.2f, 1.2f, LinearEase.Ease);
		
		// The method is passed to Timer by name and called again after 4.8 s. Renaming the method
		// also needs this string changed.
		Timer.TimedFunction(2.4f * timeMult, this, "AnimateHexagons");
	}
	
	/// <summary>
	/// Last combo slot shown, computed as level/2 with truncation. The constructor starts it at 0.
	/// </summary>
	private int _oldLevel;
	/// <summary>
	/// Shows each combo slot at most once. For example, levels 4 and 5 both give slot 2, so only
	/// the first of them shows entry 1. Levels 0 and 1 give slot 0 and return early, and slots from
	/// 6 upward are recorded but show nothing.
	/// </summary>
	public void ComboUnlocked(int p_level)
	{
		// Both banners are centred using the width of the four-letter banner.
		float posX = stage.width * 0.5f - _spTextComboUnlocked4.width * 0.5f;
		
		if(_oldLevel == (int)(p_level / 2f))
		{
			return;
		}
		_oldLevel = (int)(p_level / 2f);
		
		if(_oldLevel - 1 < 5)
		{
			if(_combosLetras[_oldLevel - 1].letra3 == string.Empty)
            {
				// The three-letter banner slides in from 70 px left over 0.4 s. After a 4 s delay
				// it drifts 100 px right while fading out over 0.6 s.
				_spTextComboUnlocked3.x = posX - 70;
				ByteTween.Add(_spTextComboUnlocked3, "alpha", 1, 0.4f, 0, CubicEase.Out);
				ByteTween.Add(_spTextComboUnlocked3, "x", posX, 0.4f, 0, CubicEase.OutBack);
				
				_spComboLetters3[0].texture = GUIManager.GetTexture(_combosLetras[_oldLevel - 1].letra0);
				_spComboLetters3[1].texture = GUIManager.GetTexture(_combosLetras[_oldLevel - 1].letra1);
				_spComboLetters3[2].texture = GUIManager.GetTexture(_combosLetras[_oldLevel - 1].letra2);
				
				ByteTween.Add(_spTextComboUnlocked3, "alpha", 0, 0.6f, 4, CubicEase.Out);
				ByteTween.Add(_spTextComboUnlocked3, "x", posX + 100, 0.6f, 4, LinearEase.Ease);
			}
			else
			{
				// The four-letter banner enters the same way but leaves faster: 300 px over 0.3 s.
				_spTextComboUnlocked4.x = posX - 70;
				ByteTween.Add(_spTextComboUnlocked4, "alpha", 1, 0.4f, 0, CubicEase.Out);
				ByteTween.Add(_spTextComboUnlocked4, "x", posX, 0.4f, 0, CubicEase.OutBack);
				
				_spComboLetters4[0].texture = GUIManager.GetTexture(_combosLetras[_oldLevel - 1].letra0);
				_spComboLetters4[1].texture = GUIManager.GetTexture(_combosLetras[_oldLevel - 1].letra1);
				_spComboLetters4[2].texture = GUIManager.GetTexture(_combosLetras[_oldLevel - 1].letra2);
				_spComboLetters4[3].texture = GUIManager.GetTexture(_combosLetras[_oldLevel - 1].letra3);
				
				ByteTween.Add(_spTextComboUnlocked4, "alpha", 0, 0.3f, 4, CubicEase.Out);
				ByteTween.Add(_spTextComboUnlocked4, "x", posX + 300, 0.3f, 4, CubicEase.In);
			}
		}
	}
	
	/// <summary>
	/// Enabling the mask lets it catch the mouse so the HUD underneath stops responding. The mask
	/// darkens to 0.8 over 2 s, and the game-over window starts fading in after 0.8 s.
	/// </summary>
	public void GameOver(int p_points)
	{
		_spMaskBlackDotGameOver.mouseEnabled = true;
		ByteTween.Add(_spMaskBlackDotGameOver, "alpha", 0.8f, 2, 0, CubicEase.Out);
		
		Timer.TimedFunction(0.8f, () =>
		{
			_windowGameOver.mouseEnabled = true;
			ByteTween.Add(_windowGameOver, "alpha", 1, 1.3f, 0, CubicEase.Out);
			_windowGameOver.Show(p_points);
		});
	}
	
	/// <summary>
	/// Reveals the screen by easing the full-screen mask's alpha to 0.
	/// </summary>
	public void FadeOut(float p_duration)
	{
		ByteTween.Add(_spMaskChange, "alpha", 0, p_duration, 0, CubicEase.In);
	}
	
	/// <summary>
	/// Covers the screen by easing the full-screen mask's alpha to 1.
	/// </summary>
	public void FadeIn(float p_duration)
	{
		ByteTween.Add(_spMaskChange, "alpha", 1, p_duration, 0, CubicEase.Out);
	}
	
	/// <summary>
	/// Refreshes the hero face in the HUD and in the controls window, because the chosen hero can
	/// differ from the one read in the constructor. It then lets each window refresh itself.
	/// </summary>
	public void Show()
	{
		_spFaceHero.texture = GUIManager.GetTexture(ActionEngine.instance.heroChoosed == HeroChoosed.SUPERBOY ? "superboy_face" : "aqualad_face");
		_windowControls._spFaceHero.texture = GUIManager.GetTexture(ActionEngine.instance.heroChoosed == HeroChoosed.SUPERBOY ? "superboy_face" : "aqualad_face");
		_windowCombos.Show();
		_windowControls.Show();
		_windowGameOver.SetVariables();
	}
}
