/*
 * Builds the menu as four screen containers (start, story, character select, instructions) plus a
 * stage-sized black mask added after them. Every screen switch goes through ChangeScreen, which
 * fades the mask in, swaps visibility at the midpoint, then fades it out. The buttons chain start
 * to story to select to instructions, and back returns to select. A stage RESIZE listener reruns
 * Resize to re-anchor controls against the stage edges, and an ENTER_FRAME listener spins the
 * story circles while that screen is visible. The play button fades to black and then raises
 * OnButtonPlay.
 */
using UnityEngine;
using com.branevia.gui;
using com.branevia.events;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;

public class MenuGUI : GUIContainer 
{
	
	#region Containers
	// Screen Inicial
	private GUIContainer _ctnrScreenInicial;
	private GUISprite _spBackgroundInicial;
	/// <summary>
	/// Five copies of one glow texture, each starting at zero alpha and pulsed in a loop by
	/// AnimationTelaInicial.
	/// </summary>
	private GUISprite _spGlow1, _spGlow2, _spGlow3, _spGlow4, _spGlow5;
	private GUISprite _spHeroesInicial;
	private GUIButton _spButtonStart;

	// Screen Robin History
	private GUIContainer _ctnrHistory;
	private GUISprite _spBackgroundHistory;
	/// <summary>
	/// Overlay that AnimationTelaRobin darkens to 0.92 alpha; ChangeScreen resets it to 0 on each
	/// entry to the story screen.
	/// </summary>
	private GUISprite _spMaskBlackDotHistory;
	private GUISprite _spGlowHologramHistory;
	/// <summary>
	/// Both circles are scaled to zero on entering the story screen, grown back to 1 by
	/// AnimationTelaRobin, and rotated every frame while visible.
	/// </summary>
	private GUISprite _spCirculoMenorHistory;
	private GUISprite _spCirculoMaiorHistory;
	private GUISprite _spPainelHistory;
	private GUIButton _btNextHistory;

	// Select Character
	private SelectCharacterGUI _selectCharacter;

	// Screen Instructions Screen 1 - CONTROLES
	private GUIContainer _ctnrScreenInstructions1;
	private GUISprite _spBackgroundInstructions1;
	private GUIButton _btBackInstructions1;
	private GUIButton _btPlayInstructions1;
	private WindowInstructions _windowControls;

	/// <summary>
	/// Transition mask shared by ChangeScreen and the play button; mouseEnabled is off so it does
	/// not take clicks.
	/// </summary>
	private GUISprite _spMaskChange;
	#endregion
	
	/// <summary>
	/// Full transition length: the first half fades the mask in, the second half fades it out, and
	/// the screen swap runs at the 0.4 s midpoint.
	/// </summary>
	float animationTime = 0.8f;

	public MenuGUI()
	{
		// Re-anchors the edge-aligned controls and stretches the mask whenever the stage size
		// changes.
		stage.AddListener(GUIStageEventType.RESIZE, 
		(GUIBaseEvent ev) =>
		{
			Resize();
		});

		//
		// Screen Inicial
		_ctnrScreenInicial = new GUIContainer();
		AddChild(_ctnrScreenInicial);
		
		_spBackgroundInicial = new GUISprite(string.Empty, GUIManager.GetTexture("tela_inicial"));
		_ctnrScreenInicial.AddChild(_spBackgroundInicial);
		
		_spGlow1 = new GUISprite(string.Empty, GUIManager.GetTexture("glow_capsules"));
		// Scales of 0.5 and 0.7 shrink the outer glows; _spGlow3 keeps its full texture size.
		_spGlow1.scale = new Vector2(0.5f, 0.5f);
		_spGlow1.position = new Vector2(272 + 11, 76 + 12);
		_spGlow1.alpha = 0;
		_ctnrScreenInicial.AddChild(_spGlow1);
		
		_spGlow2 = new GUISprite(string.Empty, GUIManager.GetTexture("glow_capsules"));
		_spGlow2.scale = new Vector2(0.7f, 0.7f);
		_spGlow2.position = new Vector2(311 + 9, 7 + 9);
		_spGlow2.alpha = 0;
		_ctnrScreenInicial.AddChild(_spGlow2);
		
		_spGlow3 = new GUISprite(string.Empty, GUIManager.GetTexture("glow_capsules"));
		_spGlow3.position = new Vector2(374, -4);
		_spGlow3.alpha = 0;
		_ctnrScreenInicial.AddChild(_spGlow3);
		
		_spGlow4 = new GUISprite(string.Empty, GUIManager.GetTexture("glow_capsules"));
		_spGlow4.scale = new Vector2(0.7f, 0.7f);
		_spGlow4.position = new Vector2(466 + 9, 7 + 9);
		_spGlow4.alpha = 0;
		_ctnrScreenInicial.AddChild(_spGlow4);
		
		_spGlow5 = new GUISprite(string.Empty, GUIManager.GetTexture("glow_capsules"));
		_spGlow5.scale = new Vector2(0.5f, 0.5f);
		_spGlow5.position = new Vector2(534 + 9, 76 + 12);
		_spGlow5.alpha = 0;
		_ctnrScreenInicial.AddChild(_spGlow5);	
		
		_spHeroesInicial = new GUISprite(string.Empty, GUIManager.GetTexture("story_players"));
		_spHeroesInicial.position = new Vector2(202, 45);
		_ctnrScreenInicial.AddChild(_spHeroesInicial);

		_spButtonStart = new GUIButton(new GUISprite(string.Empty, GUIManager.GetTexture("botao_playInit_none")),
		                          new GUISprite(string.Empty, GUIManager.GetTexture("botao_playInit_over")));
		_spButtonStart.AddListener(GUIMouseEventType.CLICK,
		(GUIBaseEvent ev) =>
		{
			// ChangeScreen only starts the fade; the visible screen changes half a transition
			// later.
			ChangeScreen(MenuScreens.HISTORY);
			GUIUpdate.PlayAudio(MenuAudios.BUTTON);
		});
		_ctnrScreenInicial.AddChild(_spButtonStart);

		//
		// Screen History
		_ctnrHistory = new GUIContainer();
		AddChild(_ctnrHistory);

		_spBackgroundHistory = new GUISprite(string.Empty, GUIManager.GetTexture("tela_story_background"));
		_ctnrHistory.AddChild(_spBackgroundHistory);

		_spMaskBlackDotHistory = new GUISprite(string.Empty, GUIManager.GetTexture("blackdot"));
		// Fixed 900 by 500 size, unlike _spMaskChange, which Resize stretches to the stage.
		_spMaskBlackDotHistory.size = new Vector2(900, 500);
		_spMaskBlackDotHistory.alpha = 0;
		_ctnrHistory.AddChild(_spMaskBlackDotHistory);

		_spGlowHologramHistory = new GUISprite(string.Empty, GUIManager.GetTexture("glow_hologram"));
		_spGlowHologramHistory.position = new Vector2(263, 140);
		_ctnrHistory.AddChild(_spGlowHologramHistory);

		_spCirculoMenorHistory = new GUISprite(string.Empty, GUIManager.GetTexture("circulo_menor"));
		// The position is offset by half the texture size because the pivot is centred on the next
		// line, so the top-left still lands at 231, 22 while rotation and scaling happen around
		// the centre.
		_spCirculoMenorHistory.position = new Vector2(231 + _spCirculoMenorHistory.width*0.5f, 22 + _spCirculoMenorHistory.height*0.5f);
		_spCirculoMenorHistory.relativePivot = new Vector2(0.5f, 0.5f);
		_ctnrHistory.AddChild(_spCirculoMenorHistory);
		
		_spCirculoMaiorHistory = new GUISprite(string.Empty, GUIManager.GetTexture("circulo_maior"));
		_spCirculoMaiorHistory.position = new Vector2(161+_spCirculoMaiorHistory.width*0.5f, 28+_spCirculoMaiorHistory.height*0.5f);
		_spCirculoMaiorHistory.relativePivot = new Vector2(0.5f, 0.5f);
		_ctnrHistory.AddChild(_spCirculoMaiorHistory);

		_spPainelHistory = new GUISprite(string.Empty, GUIManager.GetTexture("painel_fundo"));
		_spPainelHistory.relativePivot = new Vector2(0.5f, 0.5f);
		// Pivot is set before position here, but the same half-size offset keeps the panel's
		// top-left at 137, -17.
		_spPainelHistory.position = new Vector2(137 + _spPainelHistory.width*0.5f, -17 + _spPainelHistory.height*0.5f);
		_ctnrHistory.AddChild(_spPainelHistory);

		_btNextHistory = new GUIButton(	new GUISprite(string.Empty, GUIManager.GetTexture("botao_nextHist_none")),
		                               	new GUISprite(string.Empty, GUIManager.GetTexture("botao_nextHist_over")));
		_btNextHistory.AddListener(GUIMouseEventType.CLICK,
		(GUIBaseEvent ev) =>
		{
			ChangeScreen(MenuScreens.SELECT_CHARACTER);
			GUIUpdate.PlayAudio(MenuAudios.BUTTON);
		});
		_ctnrHistory.AddChild(_btNextHistory);
		
		// Runs every frame for the menu's lifetime; the visibility check limits the spin to the
		// story screen. Rotation is time-based, 30 and -20 per second, turning the circles in
		// opposite directions.
		stage.AddListener(GUIEventType.ENTER_FRAME,
		(GUIBaseEvent ev) =>
		{
			if(_ctnrHistory.visible)
			{
				_spCirculoMenorHistory.rotation += 30*Time.deltaTime;
				_spCirculoMaiorHistory.rotation += -20*Time.deltaTime;
			}
		});
			
		//
		// Screen SelectCharacter
		_selectCharacter = new SelectCharacterGUI();
		_selectCharacter.visible = false;
		// SelectCharacterGUI raises OnButtonNext; this hooks it to the instructions screen.
		_selectCharacter.OnButtonNext+=
		delegate{
			ChangeScreen(MenuScreens.INSTRUCTIONS_1);
		};	
		AddChild(_selectCharacter);

		//
		// Screen Instructions1
		_ctnrScreenInstructions1 = new GUIContainer();
		AddChild(_ctnrScreenInstructions1);

		_spBackgroundInstructions1 = new GUISprite(string.Empty, GUIManager.GetTexture("background_menu_YJ"));
		_spBackgroundInstructions1.mouseEnabled = false;
		_ctnrScreenInstructions1.AddChild(_spBackgroundInstructions1);	

		_windowControls = new WindowInstructions(WindowType.CONTROLS, WindowSection.INSTRUCTIONS);
		_ctnrScreenInstructions1.AddChild(_windowControls);
		
		_btBackInstructions1 = new GUIButton(	new GUISprite(string.Empty, GUIManager.GetTexture("botao_back_none")),
		                            	  		new GUISprite(string.Empty, GUIManager.GetTexture("botao_back_over")));
		_btBackInstructions1.AddListener(GUIMouseEventType.CLICK,
		(GUIBaseEvent ev) =>
		{
			ChangeScreen(MenuScreens.SELECT_CHARACTER);
			GUIUpdate.PlayAudio(MenuAudios.BUTTON);
		});
		_ctnrScreenInstructions1.AddChild(_btBackInstructions1);

		_btPlayInstructions1 = new GUIButton(	new GUISprite(string.Empty, GUIManager.GetTexture("botao_play_none")),
		                                   	  	new GUISprite(string.Empty, GUIManager.GetTexture("botao_play_over")));
		_btPlayInstructions1.AddListener(GUIMouseEventType.CLICK,
		(GUIBaseEvent ev) =>
		{
			// Fades to black without the fade-out tween ChangeScreen adds, so the mask stays
			// opaque when OnButtonPlay fires 0.4 s later.
			ByteTween.Add(_spMaskChange, "alpha", 1.0f, animationTime*0.5f, 0f, CubicEase.Out);
			Timer.TimedFunction(animationTime*0.5f, 
			delegate{
				// The null check covers the case where nothing has subscribed.
				if(OnButtonPlay!=null) OnButtonPlay();
			});
			GUIUpdate.PlayAudio(MenuAudios.BUTTON);
		});
		_ctnrScreenInstructions1.AddChild(_btPlayInstructions1);		
		
		//
		// Screen Change
		_spMaskChange = new GUISprite(string.Empty, GUIManager.GetTexture("blackdot"));
		_spMaskChange.size = new Vector2(900, 500);
		_spMaskChange.alpha = 0;
		_spMaskChange.mouseEnabled = false;
		AddChild(_spMaskChange);
		
		// definition initial screen
		_ctnrScreenInicial.visible = true;
		
		_ctnrHistory.visible = false;
		_selectCharacter.visible = false;
		_ctnrScreenInstructions1.visible = false;
		
		// Starts the glow loop, which reschedules itself and keeps running whichever screen is
		// visible.
		AnimationTelaInicial();
		
		// Initial layout pass; later passes come from the RESIZE listener.
		Resize();
	}

	public event EmptyHandler OnButtonPlay;

	void Resize()
	{
		// Centres the start button horizontally, 67 pixels above the bottom edge.
		_spButtonStart.position = new Vector2(stage.width*0.5f - _spButtonStart.width*0.5f, stage.height-67);
		
		_btNextHistory.position = new Vector2(stage.width-190, stage.height-76);
		
		_btBackInstructions1.position = new Vector2(stage.width-279, stage.height-35);
		_btPlayInstructions1.position = new Vector2(stage.width-197, stage.height-49);	

		// Centres the controls window, raised 23 pixels above true centre.
		_windowControls.position = new Vector2(stage.width*0.5f - _windowControls.width*0.5f, stage.height*0.5f - _windowControls.height*0.5f-23);

		_spMaskChange.size = stage.size;
	}
	
	void AnimationTelaInicial()
	{
		float delayTime = 0;
		float timeAnimation = 1.2f;
		// Each glow tweens up to its peak alpha over 1.2 s, then a second tween delayed by 1.2 s
		// fades it back to 0; peaks fall from 1 on _spGlow3 to 0.8 and 0.6 on the outer pairs.
		ByteTween.Add(_spGlow3, "alpha", 1, timeAnimation, 0, QuarticEase.Out);
		ByteTween.Add(_spGlow3, "alpha", 0, timeAnimation, timeAnimation, QuarticEase.In);
		
		ByteTween.Add(_spGlow2, "alpha", 0.8f, timeAnimation, 0, QuarticEase.Out);
		ByteTween.Add(_spGlow2, "alpha", 0, timeAnimation, timeAnimation, QuarticEase.In);
		
		ByteTween.Add(_spGlow4, "alpha", 0.8f, timeAnimation, 0, QuarticEase.Out);
		ByteTween.Add(_spGlow4, "alpha", 0, timeAnimation, timeAnimation, QuarticEase.In);
		
		ByteTween.Add(_spGlow1, "alpha", 0.6f, timeAnimation, 0, QuarticEase.Out);
		ByteTween.Add(_spGlow1, "alpha", 0, timeAnimation, timeAnimation, QuarticEase.In);
		
		ByteTween.Add(_spGlow5, "alpha", 0.6f, timeAnimation, 0, QuarticEase.Out);
		ByteTween.Add(_spGlow5, "alpha", 0, timeAnimation, timeAnimation, QuarticEase.In);
		
		// Reschedules itself by method name after 2.4 s, when both tweens of every glow have
		// finished, so the pulse repeats indefinitely.
		delayTime += timeAnimation*2;
		Timer.TimedFunction(delayTime, this, "AnimationTelaInicial");
	}
	
	void AnimationTelaRobin()
	{
		// With time at 0.4, the hologram peaks at 0.8 s, clears at 1.2, peaks again at 1.6 and
		// clears at 2.0 (each tween's delay plus 0.4 s); the overlay starts darkening at 1.9 s
		// over 1.4 s, the circles grow from 2.2 and 2.25, and the panel fades in from 2.25.
		float time = 0.4f;
		float delay = 0;
		ByteTween.Add(_spGlowHologramHistory, "alpha", 1, time, time, CubicEase.Out);
		ByteTween.Add(_spGlowHologramHistory, "alpha", 0, time, time*2, CubicEase.In);
		
		ByteTween.Add(_spGlowHologramHistory, "alpha", 1, time, time*3, CubicEase.Out);
		ByteTween.Add(_spGlowHologramHistory, "alpha", 0, time, time*4, CubicEase.In);
		delay+=time*4;
		
		ByteTween.Add(_spMaskBlackDotHistory, "alpha", 0.92f, 1.4f, delay+0.3f, CubicEase.Out);
		delay+=0.6f;
		
		ByteTween.Add(_spCirculoMaiorHistory, "scale", new Vector2(1,1), 1, delay, CubicEase.Out);
		ByteTween.Add(_spCirculoMenorHistory, "scale", new Vector2(1,1), 1, delay+0.05f, CubicEase.Out);
		delay+=0.05f;
		
		ByteTween.Add(_spPainelHistory, "alpha", 1, 0.4f, delay, CubicEase.Out);		
	}
	
	void ChangeScreen(MenuScreens p_screen)
	{
		// The fade-in and fade-out tweens are both queued now; the fade-out's 0.4 s delay makes it
		// start as the swap runs.
		ByteTween.Add(_spMaskChange, "alpha", 1.0f, animationTime*0.5f, 0f, CubicEase.Out);
		
		Timer.TimedFunction(animationTime*0.5f,
		delegate{	

			// Hides all four screens first so that only the chosen one is shown afterward.
			_ctnrScreenInicial.visible = false;
			_ctnrHistory.visible = false;
			_selectCharacter.visible = false;
			_ctnrScreenInstructions1.visible = false;

			switch (p_screen)
			{
				case MenuScreens.INICIAL: 
					_ctnrScreenInicial.visible = true;
					break;
				
				case MenuScreens.HISTORY:
					_ctnrHistory.visible = true;
					// Resets the story elements to their start state so the intro animation
					// replays on every entry.
					_spMaskBlackDotHistory.alpha = 0;
					_spGlowHologramHistory.alpha = 0;
					_spCirculoMenorHistory.scale = new Vector2(0, 0);
					_spCirculoMaiorHistory.scale = new Vector2(0, 0);
					_spPainelHistory.alpha = 0;
					
					AnimationTelaRobin();
					break;
				
				case MenuScreens.SELECT_CHARACTER:
					_selectCharacter.visible = true;
					break;

				case MenuScreens.INSTRUCTIONS_1:
					_ctnrScreenInstructions1.visible = true;
					// Picks the small face texture from ActionEngine's heroChoosed: superboy for
					// SUPERBOY, aqualad for any other value.
					_windowControls._spFaceHero.texture = (ActionEngine.instance.heroChoosed == HeroChoosed.SUPERBOY? GUIManager.GetTexture("superboy_face_small") : GUIManager.GetTexture("aqualad_face_small"));
					break;
			}
		});
		
		ByteTween.Add(_spMaskChange, "alpha", 0.0f, animationTime*0.5f, animationTime*0.5f, CubicEase.In);
	}
	
}
