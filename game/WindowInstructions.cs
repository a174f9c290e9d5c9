/*
 * Builds an instructions panel whose layout depends on its type and section. In the HELP section
 * it adds a switch button (controls or combos) and a close button, and each raises its event
 * before playing a sound. The COMBOS type builds a masked, scrolling list of six combo rows with
 * up and down arrows, a slider track and a draggable knob. Any other type shows a static controls
 * image instead. Show refills the rows for the current hero and resets the scroll. All scroll
 * handlers share _currentUpItem (0 to 2) and the knob y (18 to 186), and they tween _ctnrItens y
 * to -_currentUpItem * (row height + 7).
 */
using UnityEngine;
using System;
using com.branevia.events;
using com.branevia.gui;
using com.branevia.math;
using com.branevia.system;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;

public class WindowInstructions : GUIContainer
{
	/// <summary>
	/// These events are raised only by the HELP-section buttons, so outside that section they never
	/// fire.
	/// </summary>
	public event EmptyHandler OnButtonControls;
	public event EmptyHandler OnButtonCombos;
	public event EmptyHandler OnButtonExit;

	private GUISprite _spBackground;
	private GUISprite _spTitle;
	public GUISprite _spFaceHero;

	private GUIButton _btControls;
	private GUIButton _btCombos;
	private GUIButton _btExit;

	private GUITextField _tfieldCombos;
	private GUISprite _spConteudoControls;

	private GUIContainer _ctnrMask;
	private GUIContainer _mask;
	private GUIContainer _ctnrItens;
	private ItemCombo[] _itens;
	private GUIButton _spFlechaUp;
	private GUIButton _spFlechaDown;
	private GUISprite _spBarraSlider;
	private GUIButton _spBolinhaSlider;
	private GUISprite _spBarraCollider;

	/// <summary>
	/// Index of the combo row shown at the top. Every handler keeps it within 0..2.
	/// </summary>
	private int _currentUpItem;

	/// <summary>
	/// Set by a press on the knob or the track, and cleared by any release on the stage. While it
	/// is set, the stage update moves the knob.
	/// </summary>
	private bool _dragBolinha;
	/// <summary>
	/// Screen-space mouse y at the last drag step, used to move the knob by the difference.
	/// </summary>
	private float _oldMouseY;

	public WindowInstructions(WindowType p_type, WindowSection p_section)
	{
		_spBackground = new GUISprite(string.Empty, GUIManager.GetTexture("window_fundo"));
		AddChild(_spBackground);
		_spTitle = new GUISprite(string.Empty, GUIManager.GetTexture("instructions_title"));
		_spTitle.position = new Vector2(147, 77);
		_spBackground.AddChild(_spTitle);
		_spFaceHero = new GUISprite(string.Empty, GUIManager.GetTexture(ActionEngine.instance.heroChoosed == HeroChoosed.SUPERBOY ? "superboy_face_small" : "aqualad_face_small"));
		_spFaceHero.position = new Vector2(94, 57);
		_spBackground.AddChild(_spFaceHero);

		// Outside HELP no buttons are created, and the window only shows its title, face and
		// content.
		if(p_section == WindowSection.HELP)
		{
			// The combos page offers a switch to controls, and every other type offers a switch to
			// combos, both at (604, 91).
			if(p_type == WindowType.COMBOS)
			{
				_btControls = new GUIButton
						   (
								new GUISprite(string.Empty, GUIManager.GetTexture("botao_controls_none")), 
								new GUISprite(string.Empty, GUIManager.GetTexture("botao_controls_over")), 
								null, 
								null
						   );
				_btControls.position = new Vector2(604, 91);
				_btControls.AddListener(GUIMouseEventType.PRESS, delegate(GUIBaseEvent ev){
					if(OnButtonControls != null)
						OnButtonControls();

					GUIUpdate.PlayAudio(MenuAudios.BUTTON);
					});
				_spBackground.AddChild(_btControls);
			}
			else
			{
				_btCombos = new GUIButton
						   (
								new GUISprite(string.Empty, GUIManager.GetTexture("botao_combos_none")), 
								new GUISprite(string.Empty, GUIManager.GetTexture("botao_combos_over")), 
								null, 
								null
						   );
				_btCombos.position = new Vector2(604, 91);
				_btCombos.AddListener(GUIMouseEventType.PRESS, delegate(GUIBaseEvent ev){
					if(OnButtonCombos != null)
						OnButtonCombos();

					GUIUpdate.PlayAudio(MenuAudios.BUTTON);
					});
				_spBackground.AddChild(_btCombos);
			}
			_btExit = new GUIButton
						   (
								new GUISprite(string.Empty, GUIManager.GetTexture("close1_none")), 
								new GUISprite(string.Empty, GUIManager.GetTexture("close1_over")),
								null, 
								null
						   );
			_btExit.position = new Vector2(685, 51);
			_btExit.AddListener(GUIMouseEventType.PRESS, delegate(GUIBaseEvent ev){
				// The unpause event is dispatched with the PAUSE code before OnButtonExit is
				// raised.
				ActionEngine.instance.OnUnpauseGame.Dispatch(new BaseEvent((int)AutoGameTypes.PAUSE));
				if(OnButtonExit != null)
					OnButtonExit();
				GUIUpdate.PlayAudio(MenuAudios.PAUSE_GAME);
				});
			_spBackground.AddChild(_btExit);
		}

		_tfieldCombos = new GUITextField(string.Empty, string.Empty);
		_tfieldCombos.position = new Vector2(179, 141);
		_tfieldCombos.autoSize = TextFieldAutoSize.LEFT;
		_tfieldCombos.font = GUIManager.GetFont("AlwynRegular_20");
		_spBackground.AddChild(_tfieldCombos);

		// Only this branch creates _ctnrItens and the slider parts. Show tests _ctnrItens for null
		// so that the list code runs only for COMBOS windows.
		if(p_type == WindowType.COMBOS)
		{
			_tfieldCombos.text = "COMBOS";

			_ctnrMask = new GUIContainer();
			_ctnrMask.position = new Vector2(122, 178);
			_spBackground.AddChild(_ctnrMask);

			// The mask clips to a 535x225 area, and scrolling moves _ctnrItens inside it.
			_mask = new GUIContainer();
			_mask.hasMask = true;
			_mask.maskSize = new Vector2(535, 225);
			_ctnrMask.AddChild(_mask);
			_ctnrItens = new GUIContainer();
			_mask.AddChild(_ctnrItens);

			// The six slots stay null until Show fills them.
			_itens = new ItemCombo[6];
			_currentUpItem = 0;

			_spFlechaUp = new GUIButton
						   (
								new GUISprite(string.Empty, GUIManager.GetTexture("slider_seta_up_none")), 
								new GUISprite(string.Empty, GUIManager.GetTexture("slider_seta_up_over")), 
								null, 
								null
						   );
			_spFlechaUp.position = new Vector2(551, 0);
			// Bound to PRESS even though the handler's name says Release.
			_spFlechaUp.AddListener(GUIMouseEventType.PRESS, OnSpFlechaUpRelease);
			_ctnrMask.AddChild(_spFlechaUp);
			_spFlechaDown = new GUIButton
						   (
								new GUISprite(string.Empty, GUIManager.GetTexture("slider_seta_down_none")), 
								new GUISprite(string.Empty, GUIManager.GetTexture("slider_seta_down_over")), 
								null, 
								null
						   );
			_spFlechaDown.position = new Vector2(551, 209);
			_spFlechaDown.AddListener(GUIMouseEventType.PRESS, OnSpFlechaDownRelease);
			_ctnrMask.AddChild(_spFlechaDown);
			_spBarraSlider = new GUISprite(string.Empty, GUIManager.GetTexture("slider_linha"));
			_spBarraSlider.position = new Vector2(559, 23);
			_ctnrMask.AddChild(_spBarraSlider);
			_spBarraCollider = new GUISprite(string.Empty, GUIManager.GetTexture("slider_linha_collider"));
			_spBarraCollider.position = new Vector2(550, 23);
			// The collider is nearly transparent, so only the line shows while the collider takes
			// presses on the track.
			_spBarraCollider.alpha = 0.001f;
			_spBarraCollider.AddListener(GUIMouseEventType.PRESS, SpBarraColliderPress);
			_ctnrMask.AddChild(_spBarraCollider);
			_spBolinhaSlider = new GUIButton
						   (
								new GUISprite(string.Empty, GUIManager.GetTexture("slider_bullet_none")), 
								new GUISprite(string.Empty, GUIManager.GetTexture("slider_bullet")), 
								null, 
								null
						   );
			_spBolinhaSlider.position = new Vector2(550, 19);
			_spBolinhaSlider.AddListener(GUIMouseEventType.PRESS, OnSpBolinhaSliderPress);
			// Release and update are heard on the stage rather than on the knob, so a drag keeps
			// tracking and ends even when the pointer leaves the knob.
			stage.AddListener(GUIMouseEventType.RELEASE, OnSpBolinhaSliderRelease);
			stage.AddListener(GUIEventType.UPDATE, OnSpBolinhaSliderDrag);
			_ctnrMask.AddChild(_spBolinhaSlider);

		}
		else
		{
			_tfieldCombos.text = DictionaryHelper.GetExpression("controls");
			_spConteudoControls = new GUISprite(string.Empty, GUIManager.GetTexture("conteudo"));
			_spConteudoControls.position = new Vector2(81, 192);
			_spBackground.AddChild(_spConteudoControls);
		}
	}

	/// <summary>
	/// Both width and height report the background's size. The setters pass values to the base
	/// without resizing the background.
	/// </summary>
	public override float width
	{
		get
		{
			return _spBackground.width;
		}
		
		set
		{
			base.width = value;
		}
	}
	
	public override float height
	{
		get
		{
			return _spBackground.height;
		}
		
		set
		{
			base.height = value;
		}
	}

	public void Show()
	{
		// Refreshes the face in case the chosen hero changed since construction.
		_spFaceHero.texture = GUIManager.GetTexture(ActionEngine.instance.heroChoosed == HeroChoosed.SUPERBOY ? "superboy_face_small" : "aqualad_face_small");

		if(_ctnrItens != null)
		{
			// Each Show replaces the items of the previous one. A hero other than the two listed
			// leaves _itens unset.
			for(int i = 0; i < _itens.Length; ++i)
			{
				if(_itens[i] != null)
					_ctnrItens.RemoveChild(_itens[i]);
			}
			switch(ActionEngine.instance.heroChoosed)
			{
				case HeroChoosed.SUPERBOY:
				{
					//STRIKE Z Z Z
					_itens[0] = new ItemCombo(DictionaryHelper.GetExpression("strike").ToUpper(), DictionaryHelper.GetExpression("available"), LetrasCombo.Z, LetrasCombo.Z, LetrasCombo.Z, LetrasCombo.NULL);
					_ctnrItens.AddChild(_itens[0]);
					//STOMP Z Z X
					_itens[1] = new ItemCombo(DictionaryHelper.GetExpression("stomp").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 2", LetrasCombo.Z, LetrasCombo.Z, LetrasCombo.X, LetrasCombo.NULL);
					_ctnrItens.AddChild(_itens[1]);
					//STEEL Z X Z
					_itens[2] = new ItemCombo(DictionaryHelper.GetExpression("steel").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 4", LetrasCombo.Z, LetrasCombo.X, LetrasCombo.Z, LetrasCombo.NULL);
					_ctnrItens.AddChild(_itens[2]);
					//PUNCH X Z Z
					_itens[3] = new ItemCombo(DictionaryHelper.GetExpression("punch").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 6", LetrasCombo.X, LetrasCombo.Z, LetrasCombo.Z, LetrasCombo.NULL);
					_ctnrItens.AddChild(_itens[3]);
					//SHOCKWAVE Z X X X
					_itens[4] = new ItemCombo(DictionaryHelper.GetExpression("shockwave").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 8", LetrasCombo.Z, LetrasCombo.X, LetrasCombo.X, LetrasCombo.X);
					_ctnrItens.AddChild(_itens[4]);
					//LIVING WEAPON X X X X
					_itens[5] = new ItemCombo(DictionaryHelper.GetExpression("livingWeapon").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 10", LetrasCombo.X, LetrasCombo.X, LetrasCombo.X, LetrasCombo.X);
					_ctnrItens.AddChild(_itens[5]);
				}
				break;
				case HeroChoosed.AQUALAD:
				{
					//TSUNAMI Z Z Z
					_itens[0] = new ItemCombo(DictionaryHelper.GetExpression("tsunami").ToUpper(), DictionaryHelper.GetExpression("available"), LetrasCombo.Z, LetrasCombo.Z, LetrasCombo.Z, LetrasCombo.NULL);
					_ctnrItens.AddChild(_itens[0]);
					//BLOWFISH Z Z X
					_itens[1] = new ItemCombo(DictionaryHelper.GetExpression("blowfish").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 2", LetrasCombo.Z, LetrasCombo.Z, LetrasCombo.X, LetrasCombo.NULL);
					_ctnrItens.AddChild(_itens[1]);
					//EEL SHOCK Z X Z
					_itens[2] = new ItemCombo(DictionaryHelper.GetExpression("eelShock").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 4", LetrasCombo.Z, LetrasCombo.X, LetrasCombo.Z, LetrasCombo.NULL);
					_ctnrItens.AddChild(_itens[2]);
					//SLAM X Z Z
					_itens[3] = new ItemCombo(DictionaryHelper.GetExpression("slam").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 6", LetrasCombo.X, LetrasCombo.Z, LetrasCombo.Z, LetrasCombo.NULL);
					_ctnrItens.AddChild(_itens[3]);
					//TORTURE Z X X X
					_itens[4] = new ItemCombo(DictionaryHelper.GetExpression("torture").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 8", LetrasCombo.Z, LetrasCombo.X, LetrasCombo.X, LetrasCombo.X);
					_ctnrItens.AddChild(_itens[4]);
					//MACE X X X X
					_itens[5] = new ItemCombo(DictionaryHelper.GetExpression("mace").ToUpper(), DictionaryHelper.GetExpression("availAt") + " 10", LetrasCombo.X, LetrasCombo.X, LetrasCombo.X, LetrasCombo.X);
					_ctnrItens.AddChild(_itens[5]);
				}
				break;
			}

			//posiciona os itens
			for(int i = 0; i < _itens.Length; ++i)
			{
				// Rows are stacked with a 7 px gap. For example, 40 px rows sit at y 0, 47, 94 and
				// so on.
				_itens[i].y = i * (_itens[0].height + 7);
			}
			//aponta para o primeiro item
			_currentUpItem = 0;
			// Jumps back to the first row and puts the knob at its top limit of 18 without a
			// tween.
			_ctnrItens.y = -_currentUpItem * (_itens[0].height + 7);
			_spBolinhaSlider.y = 18;
		}
	}

	void OnSpFlechaUpRelease(GUIBaseEvent ev)
	{
		// The up arrow steps back one row, stopping at 0. The knob target is 18 + index*84, which
		// gives 18, 102 or 186, matching the drag clamp limits.
		_currentUpItem = Mathf.Max(_currentUpItem - 1, 0);

		ByteTween.Add(_spBolinhaSlider, "y", 18 + _currentUpItem * 84, 0.6f, 0, CubicEase.Out);
		ByteTween.Add(_ctnrItens, "y", -_currentUpItem * (_itens[0].height + 7), 0.6f, 0, CubicEase.Out);
	}

	void OnSpFlechaDownRelease(GUIBaseEvent ev)
	{
		// The down arrow steps forward one row and caps the index at 2.
		_currentUpItem = Mathf.Min(_currentUpItem + 1, 2);

		ByteTween.Add(_spBolinhaSlider, "y", 18 + _currentUpItem * 84, 0.6f, 0, CubicEase.Out);
		ByteTween.Add(_ctnrItens, "y", -_currentUpItem * (_itens[0].height + 7), 0.6f, 0, CubicEase.Out);
	}

	void SpBarraColliderPress(GUIBaseEvent ev)
	{
		// Maps the press to a row by dividing the mouse y in _ctnrMask space, less 18, by 56. For
		// example, y 130 gives (130-18)/56 = 2.
		float widthDiv = 56;

		// The comparison uses the unclamped quotient, and the clamp to 0..2 is applied only when
		// the index is stored. The list tweens only when the row changes.
		if(_currentUpItem != (int)((_ctnrMask.mouseY - 18) / widthDiv))
		{
			_currentUpItem = Mathf.Clamp((int)((_ctnrMask.mouseY - 18) / widthDiv), 0, 2);
			
			ByteTween.Add(_ctnrItens, "y", -_currentUpItem * (_itens[0].height + 7), 0.6f, 0, CubicEase.Out);
		}
		
		// The knob jumps straight to the pointer within 18..186, with no tween.
		_spBolinhaSlider.y = Mathf.Clamp(_ctnrMask.mouseY, 18, 186);

		_dragBolinha = true;
		// The press also starts a drag, so moving the mouse afterwards keeps sliding the knob from
		// this point.
		_oldMouseY = Input.mousePosition.y;
	}

	void OnSpBolinhaSliderPress(GUIBaseEvent ev)
	{
		_dragBolinha = true;

		_oldMouseY = Input.mousePosition.y;
	}

	void OnSpBolinhaSliderRelease(GUIBaseEvent ev)
	{
		_dragBolinha = false;
	}

	void OnSpBolinhaSliderDrag(GUIBaseEvent ev)
	{
		if(_dragBolinha)
		{
			// Unity screen y grows upward, so old minus new is positive when the pointer moves
			// down, which pushes the knob down the track.
			_spBolinhaSlider.y += (_oldMouseY - Input.mousePosition.y);
			_spBolinhaSlider.y = Mathf.Clamp(_spBolinhaSlider.y, 18, 186);
			
			_oldMouseY = Input.mousePosition.y;

			float widthDiv = 56;
			
			// The list is re-tweened only when the row index changes, not on every frame of the
			// drag. For example, a knob at y 130 maps to row 2, and at y 60 it maps to row 0.
			if(_currentUpItem != (int)((_spBolinhaSlider.y - 18) / widthDiv))
			{
				_currentUpItem = Mathf.Clamp((int)((_spBolinhaSlider.y - 18) / widthDiv), 0, 2);
				
				ByteTween.Add(_ctnrItens, "y", -_currentUpItem * (_itens[0].height + 7), 0.6f, 0, CubicEase.Out);
			}
		}
	}
}
