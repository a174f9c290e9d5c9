/*
 * A modal panel that, when shown, slows game time almost to a stop, fades in a dark overlay, and
 * slides two masked window halves apart around a rotating sphere. It offers two tabs: an
 * instructions image and a scrollable combo list. The constructor creates every sprite, button and
 * text field, then Initialize nests them under _backgroundTras and wires the mouse listeners. The
 * level setter sizes the combo bitmap, and Show uses the level as the starting scroll index into
 * painelLevelsPosition, which the arrow buttons then step. Hide reverses the animations, and a
 * timer restores Time.timeScale and sets alpha negative, which Draw treats as hidden.
 */
using UnityEngine;
using com.branevia.gui;
using com.branevia.math;
using com.branevia.events;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;

public class PainelCentral : GUIContainer
{
	public Texture2D[] textures;
	public ButtonInterrogation buttonInterrogation;

	/// <summary>
	/// Target y of _childMaskContainer for each scroll index. The 14 entries give indices 0 to 13,
	/// and Show indexes this array with _level directly, so the level must stay in that range.
	/// </summary>
	private int[] painelLevelsPosition = new int[] {-20, -166, -250, -343, -433, -524, -614, -704, -794, -885, -976 ,-1065, -1150, -1240};

	private GUISprite _spriteBlack;
	private GUISprite _backgroundTras;
	private GUISprite _background;

	private RolloverButton _buttonArrowDown;
	private RolloverButton _buttonArrowUp;
	private RolloverButton _buttonFechar;

	private GUISprite _circleSlider;

	private GUIContainer _janelaContainerEsquerda;
	private GUIContainer _janelaMascaraEsquerda;
	private GUISprite _janelaDinamicaEsquerda;

	private GUIContainer _janelaContainerDireita;
	private GUIContainer _janelaMascaraDireita;
	private GUISprite _janelaDinamicaDireita;

	private GUISprite _esferaCentral;
	private GUISprite _esferaCentralPontosBrilho;
	private GUISprite _esferaCentraGlow;

	private RolloverButton _buttonInstructions;
	private RolloverButton _buttonMovesList;

	private GUITextField _textNextLevel;
	private GUITextField _textPointsToNextLevel;

	/// <summary>
	/// Real time a held arrow button has been pressed, added to on each MOUSE_DOWN event. Both
	/// arrows share it, and it resets on MOUSE_UP and after every step.
	/// </summary>
	private float _buttonHoldTime;

	private int _level;
	private int _pointsToNextLevel;

	private bool _isShowing;

	private GUIContainer _maskContainer;
	private GUIContainer _mask;
	private GUIContainer _childMaskContainer;
	private GUIBitmap _spriteCombos;
	private GUIBitmap _spriteComboInativo;

	private GUISprite _instructionsImage;

	/// <summary>
	/// Scroll index into painelLevelsPosition. Show resets it to _level, and the arrow listeners
	/// keep it between 0 and Length - 1.
	/// </summary>
	private int _currentShowingLevel;

	private Texture2D _texturInstructionsNormal;
	private Texture2D _texturInstructionsSelected;
	private Texture2D _texturComboListNormal;
	private Texture2D _texturComboListOver;

	public PainelCentral()
	{
		_buttonHoldTime = 0f;
		// A negative alpha makes Draw skip the panel entirely, so it starts hidden until Show sets
		// alpha to 0.
		alpha = -0.1f;
		isShowing = false;

		_spriteBlack = new GUISprite(GUIManager.GetTexture("blackdot"));
		this.AddChild(_spriteBlack);

		_backgroundTras = new GUISprite(GUIManager.GetTexture("janela_dinamica_background_tras"));
		_background = new GUISprite(GUIManager.GetTexture("janela_dinamica_background"));

		_buttonArrowDown = new RolloverButton(GUIManager.GetTexture("janela_dinamica_button_down_normal"), GUIManager.GetTexture("janela_dinamica_button_down_over"));
		_buttonArrowUp = new RolloverButton(GUIManager.GetTexture("janela_dinamica_button_up_normal"), GUIManager.GetTexture("janela_dinamica_button_up_over"));
		_buttonFechar = new RolloverButton(GUIManager.GetTexture("janela_dinamica_button_fechar_normal"), GUIManager.GetTexture("janela_dinamica_button_fechar_over"));

		_circleSlider = new GUISprite(GUIManager.GetTexture("janela_dinamica_slider"));

		_janelaContainerEsquerda = new GUIContainer();
		_janelaContainerEsquerda.mouseEnabled = false;
		_janelaMascaraEsquerda = new GUIContainer();
		_janelaDinamicaEsquerda = new GUISprite(GUIManager.GetTexture("janela_dinamica_janela_esquerda"));

		_janelaContainerDireita = new GUIContainer();
		_janelaContainerDireita.mouseEnabled = false;
		_janelaMascaraDireita = new GUIContainer();
		_janelaDinamicaDireita = new GUISprite(GUIManager.GetTexture("janela_dinamica_janela_direita"));

		_esferaCentral = new GUISprite(GUIManager.GetTexture("janela_dinamica_circle"));
		_esferaCentralPontosBrilho = new GUISprite(GUIManager.GetTexture("janela_dinamica_circle_brilho_luz"));
		_esferaCentraGlow = new GUISprite(GUIManager.GetTexture("janela_dinamica_circle_glow"));

		_buttonInstructions = new RolloverButton(GUIManager.GetTexture("janela_dinamica_bt_instructions"), GUIManager.GetTexture("janela_dinamica_bt_instructions_over"));
		// Both states use the "over" texture, so the moves-list tab starts out looking selected.
		// That matches the combo list being visible and the instructions image starting at alpha
		// 0.
		_buttonMovesList = new RolloverButton(GUIManager.GetTexture("janela_dinamica_bt_moves_list_over"), GUIManager.GetTexture("janela_dinamica_bt_moves_list_over"));
		_texturInstructionsNormal = GUIManager.GetTexture("janela_dinamica_bt_instructions");
		_texturInstructionsSelected = GUIManager.GetTexture("janela_dinamica_bt_instructions_over");
		_texturComboListNormal = GUIManager.GetTexture("janela_dinamica_bt_moves_list");
		_texturComboListOver = GUIManager.GetTexture("janela_dinamica_bt_moves_list_over");

		_textNextLevel = new GUITextField(string.Empty, "Next Level >                  pts");
		_textNextLevel.autoSize = TextFieldAutoSize.VERTICAL_FIXED;
		_textNextLevel.font = GUIManager.GetFont("DieppeBold Oblique_13");
		_textNextLevel.width = 280f;
		_textNextLevel.color = new XColor(153, 167, 116);
		_textNextLevel.mouseEnabled = false;

		_textPointsToNextLevel = new GUITextField(string.Empty, "0000");
		_textPointsToNextLevel.relativePivotX = 0.5f;
		_textPointsToNextLevel.autoSize = TextFieldAutoSize.VERTICAL_FIXED;
		_textPointsToNextLevel.aligment = TextFieldAligment.RIGHT;
		_textPointsToNextLevel.font = GUIManager.GetFont("DieppeBold Oblique_20");
		_textPointsToNextLevel.color = new XColor(153, 167, 116);
		_textPointsToNextLevel.mouseEnabled = false;
		_textPointsToNextLevel.width = 400f;

		_maskContainer = new GUIContainer();
		_mask = new GUIContainer();
		_childMaskContainer = new GUIContainer();
		// Matches painelLevelsPosition[0], the scroll position for index 0.
		_childMaskContainer.y = -20; 
		_spriteCombos = new GUIBitmap(GUIManager.GetTexture("lista_combos"));
		_spriteCombos.mouseEnabled = false;
		_spriteCombos.scaleMode = BitmapScaleMode.SCALE;
		// These are the level-0 values of the level setter: 159 high with v near 0.88.
		_spriteCombos.height = 159;
		_spriteCombos.v = 0.88f;
		_spriteCombos.position = new Vector2(0, 0);

		_spriteComboInativo = new GUIBitmap(GUIManager.GetTexture("lista_combos_inativo"));
		_spriteComboInativo.mouseEnabled = false;
		_spriteComboInativo.visible = true;

		_instructionsImage = new GUISprite(GUIManager.GetTexture("instructions_img"));   

		Initialize();
	}
	
	public override float width 
	{
		get 
		{
			return base.width;
		}
		
		set 
		{
			base.width = value;
			_background.x = value * 0.5f;
			_backgroundTras.x = value * 0.5f;
		}
	}
	
	public override float height 
	{
		get 
		{
			return base.height;
		}
		
		set 
		{
			base.height = value;
			_background.y = value * 0.5f;
			_backgroundTras.y = value * 0.5f;
		}
	}

	/// <summary>
	/// Setting the level grows the combo bitmap by 91 per level and lowers v by 0.06652 per level.
	/// For example, level 3 gives height 159 + 273 = 432 and v = 0.88377 - 0.19956 = 0.68421. The
	/// null check skips the bitmap when _spriteCombos does not exist yet.
	/// </summary>
	public int level
	{
		get
		{
			return _level;
		}
		set
		{
			_level = value;
			if(_spriteCombos != null)
			{
				_spriteCombos.height = 159 + (value * 91);
				_spriteCombos.v = 0.88377f - (0.06652f * value);
			}
		}
	}

	/// <summary>
	/// Format "{0000:0}" reads index 0000 as argument 0 with format "0", so 75 prints as "75"
	/// without padding. Zero or a negative value shows "MAX" instead.
	/// </summary>
	public int pointsToNextLevel
	{
		get 
		{
			return _pointsToNextLevel;
		}
		set 
		{
			_pointsToNextLevel = value;
			if(value > 0)
				_textPointsToNextLevel.text = string.Format("{0000:0}", value);
			else
				_textPointsToNextLevel.text = "MAX";
		}
	}

	/// <summary>
	/// Plain flag with no side effects. In this class it is set false in the constructor and by the
	/// close button, and Show does not set it.
	/// </summary>
	public bool isShowing
	{
		get 
		{
			return _isShowing;
		}
		set 
		{
			_isShowing = value;
		}
	}

	/// <summary>
	/// Setting width and height first runs the overridden setters, which centre the two
	/// pivot-centred backgrounds at 450, 250. Everything else hangs off _backgroundTras, so its
	/// coordinates are relative to that sprite.
	/// </summary>
	private void Initialize()
	{
		width = 900f;
		height = 500f; 
 
		// Scaled by the stage's width and height and kept transparent until Show fades it to 0.8.
		_spriteBlack.scale = new Vector2(GUIStage.stage.width, GUIStage.stage.height);
		_spriteBlack.mouseEnabled = false;
		_spriteBlack.alpha = 0f;
		_backgroundTras.relativePivot = new Vector2(0.5f, 0.5f); 
		AddChild(_backgroundTras);	 	

		_textPointsToNextLevel.position = new Vector2(422f, 89f);
		_backgroundTras.AddChild(_textPointsToNextLevel);

		_buttonArrowDown.position = new Vector2(504f, 314f);
		_buttonArrowDown.transitionTime = 0.12f;
		// Merely hovering the down arrow scrolls one step, as long as the index is below the last
		// entry.
		_buttonArrowDown.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) =>   
		{	if(_currentShowingLevel < painelLevelsPosition.Length - 1)
			{
				_currentShowingLevel++;
				ByteTween.Add<float>(_childMaskContainer, "y", painelLevelsPosition[_currentShowingLevel], 0.4f * Time.timeScale, 0, CubicEase.Out);
				// The slider y is computed from the scroll offset as arrowUp.y + 40 - offset /
				// 1180 * 160. At index 1 (offset -166) this gives 72 + 40 + 22.5 = 134.5. At index
				// 13 (offset -1240) it gives about 280.1.
				ByteTween.Add<float>(_circleSlider, "y", (_buttonArrowUp.y + 40) - ((painelLevelsPosition[_currentShowingLevel]) / 1180f * 160f), 0.3f * Time.timeScale, 0, CubicEase.Out);
			}
		});
		_buttonArrowDown.AddListener(GUIMouseEventType.MOUSE_DOWN, (ev) =>  
		{	
			// Dividing deltaTime by Time.timeScale undoes the 0.0001 slowdown set in Show. With
			// the button held, the panel then steps once per 0.45 s of this accumulated time.
			_buttonHoldTime += GUIStage.stage.deltaTime / Time.timeScale;
			if(_currentShowingLevel < painelLevelsPosition.Length - 1 && _buttonHoldTime > 0.45f)
			{
				_buttonHoldTime = 0f;
				_currentShowingLevel++;
				ByteTween.Add<float>(_childMaskContainer, "y", painelLevelsPosition[_currentShowingLevel], 0.4f * Time.timeScale, 0, CubicEase.Out);
				ByteTween.Add<float>(_circleSlider, "y", (_buttonArrowUp.y + 40) - ((painelLevelsPosition[_currentShowingLevel]) / 1180f * 160f), 0.3f * Time.timeScale, 0, CubicEase.Out);
			}
		});
		_buttonArrowDown.AddListener(GUIMouseEventType.MOUSE_UP, (ev) => 
		{	_buttonHoldTime = 0f;
		});
		_backgroundTras.AddChild(_buttonArrowDown);

		_buttonArrowUp.position = new Vector2(504f, 72f);
		_buttonArrowUp.transitionTime = 0.12f;
		_buttonArrowUp.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) =>   
		{	if(_currentShowingLevel > 0)
			{
				_currentShowingLevel--;
				ByteTween.Add<float>(_childMaskContainer, "y", painelLevelsPosition[_currentShowingLevel], 0.4f * Time.timeScale, 0, CubicEase.Out);
				ByteTween.Add<float>(_circleSlider, "y", (_buttonArrowUp.y + 40) - ((painelLevelsPosition[_currentShowingLevel]) / 1180f * 160f), 0.3f * Time.timeScale, 0, CubicEase.Out);
			}
		});
		_buttonArrowUp.AddListener(GUIMouseEventType.MOUSE_DOWN, (ev) =>    
		{	
			_buttonHoldTime += GUIStage.stage.deltaTime / Time.timeScale;
			if(_currentShowingLevel > 0 && _buttonHoldTime > 0.45f)
			{
				_buttonHoldTime = 0f;
				_currentShowingLevel--;
				ByteTween.Add<float>(_childMaskContainer, "y", painelLevelsPosition[_currentShowingLevel], 0.4f * Time.timeScale, 0, CubicEase.Out);
				ByteTween.Add<float>(_circleSlider, "y", (_buttonArrowUp.y + 40) - ((painelLevelsPosition[_currentShowingLevel]) / 1180f * 160f), 0.3f * Time.timeScale, 0, CubicEase.Out);
			}
		});
		_buttonArrowUp.AddListener(GUIMouseEventType.MOUSE_UP, (ev) => 
		{	_buttonHoldTime = 0f;
		});
		_backgroundTras.AddChild(_buttonArrowUp);

		_buttonFechar.position = new Vector2(231f, 306f);
		_buttonFechar.transitionTime = 0.12f;
		// The close button acts on hover. It runs Hide only when isShowing is true, then notifies
		// the shared ButtonInterrogation instance.
		_buttonFechar.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) => 
		{	if(isShowing == true)
			{
				Hide();	
				isShowing = false;
				ButtonInterrogation.buttonInterrogation.NewLevel(false);
			}
		});
		
		// Placed 13 right and 40 below the up arrow. The 40 matches the constant in the slider
		// formula.
		_circleSlider.position = _buttonArrowUp.position + new Vector2(13f, 40);	
		_backgroundTras.AddChild(_circleSlider);

		_buttonInstructions.position = new Vector2(66f, 84f);
		_buttonInstructions.transitionTime = 0.12f;
		// Hovering the instructions tab fades the combo list out at once and the instructions
		// image in after a 0.4 delay. It also fades the scroll arrows and slider to -0.1. Tweens
		// already running on the two content layers are cancelled first so the new fades replace
		// them.
		_buttonInstructions.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) =>
		{	
			ByteTween.Cancel(_maskContainer);
			ByteTween.Cancel(_instructionsImage);
			ByteTween.Add(_maskContainer, "alpha", 0f, 0.5f * Time.timeScale, 0f, CubicEase.Out);
			ByteTween.Add(_instructionsImage, "alpha", 1f, 0.5f * Time.timeScale, 0.4f * Time.timeScale, CubicEase.Out);
			ByteTween.Add(_buttonArrowDown, "alpha", -0.1f, 0.5f * Time.timeScale, 0f, CubicEase.Out);
			ByteTween.Add(_buttonArrowUp, "alpha", -0.1f, 0.5f * Time.timeScale, 0f, CubicEase.Out);
			ByteTween.Add(_circleSlider, "alpha", -0.1f, 0.5f * Time.timeScale, 0f, CubicEase.Out);
			// The tab textures swap so that only the hovered tab shows its selected look.
			_buttonInstructions.normalTexture = _texturInstructionsSelected;
			_buttonMovesList.normalTexture = _texturComboListNormal;
		});
		_backgroundTras.AddChild(_buttonInstructions);

		_buttonMovesList.position = new Vector2(175f, 84f);
		_buttonMovesList.transitionTime = 0.12f;
		// This is the mirror of the instructions tab. The image fades out, the list fades back in
		// after 0.4, and the arrows and slider return to full alpha.
		_buttonMovesList.AddListener(GUIMouseEventType.MOUSE_OVER, (ev) =>
		{	
			ByteTween.Cancel(_maskContainer);
			ByteTween.Cancel(_instructionsImage);
			ByteTween.Add(_instructionsImage, "alpha", 0f, 0.5f * Time.timeScale, 0f, CubicEase.Out);
			ByteTween.Add(_maskContainer, "alpha", 1f, 0.5f * Time.timeScale, 0.4f * Time.timeScale, CubicEase.Out);
			ByteTween.Add(_buttonArrowDown, "alpha", 1f, 0.5f * Time.timeScale, 0f, CubicEase.Out);
			ByteTween.Add(_buttonArrowUp, "alpha", 1f, 0.5f * Time.timeScale, 0f, CubicEase.Out);
			ByteTween.Add(_circleSlider, "alpha", 1f, 0.5f * Time.timeScale, 0f, CubicEase.Out);
			_buttonMovesList.normalTexture = _texturComboListOver;
			_buttonInstructions.normalTexture = _texturInstructionsNormal;
		});
		_backgroundTras.AddChild(_buttonMovesList);

		_textNextLevel.position = new Vector2(325f, 97f);
		_backgroundTras.AddChild(_textNextLevel);

		// The list hierarchy has three levels. _maskContainer is the layer faded by the tabs.
		// _mask clips its content to 458 by 200. _childMaskContainer is the layer the arrows move
		// vertically through painelLevelsPosition.
		_backgroundTras.AddChild(_maskContainer);
		_childMaskContainer.AddChild(_spriteComboInativo);
		_childMaskContainer.AddChild(_spriteCombos);
		_maskContainer.position = new Vector2(30, 130);
		_maskContainer.AddChild(_mask);
		_mask.hasMask = true;
		_mask.maskSize = new Vector2(458, 200);
		_mask.AddChild(_childMaskContainer);

		_instructionsImage.position = new Vector2(30, 125);
		_instructionsImage.alpha = 0f;
		_instructionsImage.mouseEnabled = false;
		_backgroundTras.AddChild(_instructionsImage);

		_backgroundTras.AddChild(_buttonFechar);

		// Each window half sits in a masked container. Show slides the inner sprites 330 outward,
		// so the right sprite leaves its 278-wide mask completely, and the left one keeps only 40
		// of its 370 width inside.
		_janelaContainerDireita.position = new Vector2(290f, 58f);
		_janelaContainerDireita.mouseEnabled = false;
		_backgroundTras.AddChild(_janelaContainerDireita);  

		_janelaMascaraDireita.hasMask = true;
		_janelaMascaraDireita.maskSize = new Vector2(278f, 313f);
		_janelaContainerDireita.AddChild(_janelaMascaraDireita);
		_janelaMascaraDireita.AddChild(_janelaDinamicaDireita);

		_janelaContainerEsquerda.position = new Vector2(23f, 58f);
		_janelaContainerEsquerda.mouseEnabled = false; 
		_backgroundTras.AddChild(_janelaContainerEsquerda);
		
		_janelaMascaraEsquerda.hasMask = true;
		_janelaMascaraEsquerda.maskSize = new Vector2(370f, 313f);
		_janelaContainerEsquerda.AddChild(_janelaMascaraEsquerda);
		_janelaMascaraEsquerda.AddChild(_janelaDinamicaEsquerda);

		_janelaDinamicaDireita.mouseEnabled = false;

		_background.relativePivot = new Vector2(0.5f, 0.5f); 
		_background.mouseEnabled = false;
		AddChild(_background);

		// The spheres are children of the left window sprite. They share one centre point and move
		// with that sprite.
		_esferaCentral.position = new Vector2(272f, 158f);
		_esferaCentral.relativePivot = new Vector2(0.5f, 0.5f); 
		_janelaDinamicaEsquerda.AddChild(_esferaCentral);

		_esferaCentralPontosBrilho.position = new Vector2(272f, 158f);
		_esferaCentralPontosBrilho.relativePivot = new Vector2(0.5f, 0.5f); 
		_esferaCentral.rotation = 36f;
		_janelaDinamicaEsquerda.AddChild(_esferaCentralPontosBrilho);

		_esferaCentraGlow.position = new Vector2(272f, 158f);
		_esferaCentraGlow.relativePivot = new Vector2(0.5f, 0.5f); 
		_esferaCentraGlow.rotation = 36f;
		_esferaCentraGlow.alpha = 0f;
		_janelaDinamicaEsquerda.AddChild(_esferaCentraGlow);
	}

	/// <summary>
	/// Show forces Time.timeScale to 0.0001 and multiplies every duration and delay by it. In
	/// stated seconds, the overlay fades over 0.7 and the panel fades in after 0.6. The spheres
	/// turn to 126 after 0.75, the windows slide apart after 1.2, and the glow appears at 1.6. The
	/// scroll position and slider snap to the current level without animation.
	/// </summary>
	public void Show()
	{		
		// Zero rather than a negative value lets Draw run, while the visible fade-in is delayed by
		// the tween below.
		alpha = 0f;
		_currentShowingLevel = _level;
		_childMaskContainer.y = painelLevelsPosition[_currentShowingLevel];
		_circleSlider.y = (_buttonArrowUp.y + 40) - ((painelLevelsPosition[_currentShowingLevel]) / 1180f * 160f);
		Time.timeScale = 0.0001f;
		float persistScale = Time.timeScale;
		ByteTween.Add(_spriteBlack, "alpha", 0.8f, 0.7f * persistScale, 0f, LinearEase.Ease);
		ByteTween.Add(this, "alpha", 1f, 0.1f * persistScale, 0.6f * persistScale, LinearEase.Ease);

		ByteTween.Add(_esferaCentral, "rotation", 126f, 0.1f * persistScale, 0.75f * persistScale, LinearEase.Ease);
		ByteTween.Add(_esferaCentraGlow, "rotation", 126f, 0.1f * persistScale, 0.75f * persistScale, LinearEase.Ease);
		Timer.TimedAttrib(1.6f * persistScale, _esferaCentraGlow, "alpha", 1);

		ByteTween.Add(_janelaDinamicaEsquerda, "x", -330f, 0.3f * persistScale, 1.2f * persistScale, LinearEase.Ease);
		ByteTween.Add(_janelaDinamicaDireita, "x", 330f, 0.3f * persistScale, 1.2f * persistScale, LinearEase.Ease);

		// The text is refreshed from the stored value in case it changed since the setter last
		// ran.
		if(pointsToNextLevel > 0)
			_textPointsToNextLevel.text = string.Format("{0000:0}", pointsToNextLevel);
		else
			_textPointsToNextLevel.text = "MAX";
	}
 
	/// <summary>
	/// Durations come from whatever Time.timeScale is at call time, which is 0.0001 after Show.
	/// Finishing the x tweens first completes any pending opening slide before the windows close
	/// back to 0. The spheres turn back to 36, the glow drops to -0.1 at 0.8, and the panel fades
	/// to 0 after 0.9.
	/// </summary>
	public void Hide()
	{   
		float persistScale = Time.timeScale;
		ByteTween.Finish(_janelaDinamicaEsquerda, "x");
		ByteTween.Finish(_janelaDinamicaDireita, "x");
		ByteTween.Add(_janelaDinamicaEsquerda, "x", 0f, 0.2f * persistScale, 0f * persistScale, LinearEase.Ease);
		ByteTween.Add(_janelaDinamicaDireita, "x", 0f, 0.2f * persistScale, 0f * persistScale, LinearEase.Ease);

		ByteTween.Add(_esferaCentral, "rotation", 36f, 0.1f * persistScale, 0.5f * persistScale, LinearEase.Ease);
		ByteTween.Add(_esferaCentraGlow, "rotation", 36f, 0.1f * persistScale, 0.5f * persistScale, LinearEase.Ease);
		Timer.TimedAttrib(0.8f * persistScale, _esferaCentraGlow, "alpha", -0.1f);

		// At 1.3 this restores normal game speed and sets alpha negative so Draw stops drawing the
		// panel.
		Timer.TimedFunction(1.3f * persistScale, delegate {Time.timeScale = 1f; this.alpha = -0.1f;});
		ByteTween.Add(this, "alpha", 0f, 0.1f * persistScale, 0.9f * persistScale, LinearEase.Ease);

	}

	/// <summary>
	/// Negative alpha is the hidden marker. An alpha of exactly 0 still draws, which Show relies on
	/// while its fade-in is delayed.
	/// </summary>
	protected override void Draw() 
	{  
		if(alpha < 0)
			return;

		base.Draw();
	}
}
