/*
 * Runs the character-select screen: a background, title and Next button, two hero sprites each
 * carrying a black mask child, an info box of text fields and stat bars, and two arrow buttons.
 * The current pick lives in heroChoosed. The arrows flip it through ChangeHero, which tweens the
 * sprites and masks and calls ChangeValues to refill the box from the HeroData records that
 * StartDataHeroes fills. Next copies the pick to ActionEngine.instance.heroChoosed before raising
 * OnButtonNext. The constructor must call StartDataHeroes before its first ChangeHero, because
 * ChangeValues reads those records.
 */
using System;
using com.branevia.gui;
using com.branevia.math;
using UnityEngine;
using com.branevia.events;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;

public class SelectCharacterGUI : GUIContainer
{
	//Events
	public event EmptyHandler OnButtonNext;
	
	private GUISprite _spBackground = null;
	private GUISprite _spTitle = null;
	private GUIButton _btNext = null;
	
	//Personagens
	private GUISprite _spSuperboy = null;
	private GUISprite _spAquaman = null;
	/// <summary>
	/// Each mask is a black child of its hero sprite, so it moves and scales with it; ChangeHero
	/// fades its alpha to hide or darken the hero.
	/// </summary>
	private GUISprite _spMaskSuperBoy = null;
	private GUISprite _spMaskAquaman = null;
	private GUISprite _spComingoSoonAquaman = null;
	
	/// <summary>
	/// Defaults to SUPERBOY, but the constructor ends with ChangeHero(AQUALAD), so that is the pick
	/// once construction finishes.
	/// </summary>
	private HeroChoosed heroChoosed = HeroChoosed.SUPERBOY;
	
	//Datas
		private HeroData heroDataSuperboy = new HeroData();
		private HeroData heroDataAquaman = new HeroData();
	
	//Box
	private GUISprite _spBackBox = null;
	private GUITextField _tfieldNameHero = null;
	private GUITextField _tfieldRealName = null;
	private GUITextField _tfieldAge = null;
	private GUITextField _tfieldHeroAge = null;
	private GUITextField _tfieldHeroName = null;
	private GUITextField _tfieldPowerAbilities = null;
	private GUITextField _tfieldPowerText = null;
	private GUITextField _tfieldPower0 = null;
	private GUITextField _tfieldPower1 = null;
	private GUITextField _tfieldPower2 = null;
	private GUITextField _tfieldStats = null;
	private GUIButton _btSetaRight = null;
	private GUIButton _btSetaLeft = null;
		
	private ItemStats _itemStrenght = null;
	private ItemStats _itemSpeed = null;
	private ItemStats _itemAgitility = null;
	
	/// <summary>
	/// Duration in seconds shared by every hero tween in ChangeHero and also passed to
	/// ItemStats.SetValue.
	/// </summary>
	float animationChangeTime = 0.6f;
	
	public SelectCharacterGUI () :base ()
	{
		// Re-runs Resize whenever the stage size changes, so the Next button follows the stage's
		// lower-right corner.
		stage.AddListener(GUIStageEventType.STAGE_RESIZED, delegate(GUIBaseEvent ev){ 
			this.Resize();
		});
		
		//All
		this._spBackground = new GUISprite (string.Empty, GUIManager.GetTexture ("background_menu_YJ"));
		this.AddChild(this._spBackground);
		
		//Titulo
		_spTitle = new GUISprite(string.Empty, GUIManager.GetTexture("character_selec"));
		_spTitle.position = new Vector2(25f,25f);
		AddChild(_spTitle);
	
		//Botão Next
		this._btNext = new GUIButton(
			new GUISprite(string.Empty, GUIManager.GetTexture("botao_next0_none")),
			new GUISprite(string.Empty, GUIManager.GetTexture("botao_next0_over"))
		);
		this._btNext.relativePivotY = 0.5f;
		// The choice is written before the event fires, so a handler of OnButtonNext can already
		// read it from ActionEngine.instance.
		this._btNext.AddListener(GUIMouseEventType.MOUSE_UP, delegate(GUIBaseEvent ev){
			ActionEngine.instance.heroChoosed = heroChoosed;
			if (OnButtonNext != null)
				OnButtonNext();
			GUIUpdate.PlayAudio(MenuAudios.CHARACTER_SELECTION);
			});
		this.AddChild(this._btNext);
		
		//Personagens
		_spSuperboy = new GUISprite(string.Empty, GUIManager.GetTexture("superboy_sc"));
		AddChild(_spSuperboy);
		_spMaskSuperBoy = new GUISprite(String.Empty, GUIManager.GetTexture("mascara_superboy"));
		_spMaskSuperBoy.color = XColor.black;
		_spSuperboy.AddChild(_spMaskSuperBoy);
		_spAquaman = new GUISprite(string.Empty, GUIManager.GetTexture("aqualad_sc"));
		// Starting scale only; the first ChangeHero tweens both hero scales to 1 or 0.8.
		_spAquaman.scale = new Vector2(0.86f,0.86f);
		AddChild(_spAquaman);
		_spMaskAquaman = new GUISprite(String.Empty, GUIManager.GetTexture("mascara_aqualad"));
		_spMaskAquaman.color = XColor.black;
		_spAquaman.AddChild(_spMaskAquaman);
		
		//AquaLad Coming Soon
		_spComingoSoonAquaman = new GUISprite(String.Empty, GUIManager.GetTexture("coming_soon"));
		_spComingoSoonAquaman.relativePivot = new Vector2(0.5f,0.5f);
		_spComingoSoonAquaman.position = new Vector2(311f, 209f);

		
		//Box
		this._spBackBox = new GUISprite (GUIManager.GetTexture("fundo_box"));
		this._spBackBox.position = new Vector2(500f,23f);
		this.AddChild(this._spBackBox);
		
		// The texts in these fields are placeholders; ChangeValues overwrites the name, real name,
		// age and power lines from the selected HeroData.
		_tfieldNameHero = new GUITextField(string.Empty, "SUPER BOY");
		_tfieldNameHero.relativePivot = new Vector2(0.5f,0.5f);
		_tfieldNameHero.position = new Vector2(142,70);
		_tfieldNameHero.font = GUIManager.GetFont("AlwynBold_26");
		_tfieldNameHero.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		_spBackBox.AddChild(_tfieldNameHero);
		
		_tfieldRealName = new GUITextField(string.Empty, DictionaryHelper.GetExpression("identity"));
		_tfieldRealName.relativePivotY = 0.5f;
		_tfieldRealName.position = new Vector2(51,107);
		_tfieldRealName.color = new XColor(0xFF16CDFF);
		_tfieldRealName.font = GUIManager.GetFont("AlwynBold_11");
		_tfieldRealName.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		_spBackBox.AddChild(_tfieldRealName);
		
		_tfieldAge = new GUITextField(string.Empty, DictionaryHelper.GetExpression("age"));
		_tfieldAge.relativePivot = new Vector2(0.5f,0.5f);
		_tfieldAge.position = new Vector2(218,107);
			_tfieldAge.color = new XColor(0xFF16CDFF);
		_tfieldAge.font = GUIManager.GetFont("AlwynBold_11");
		_tfieldAge.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		_spBackBox.AddChild(_tfieldAge);
		
		_tfieldHeroAge = new GUITextField(string.Empty, "14");
		_tfieldHeroAge.position = new Vector2(213,120);
		_tfieldHeroAge.font = GUIManager.GetFont("AlwynBold_11");
		_tfieldHeroAge.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		_spBackBox.AddChild(_tfieldHeroAge);
		
		_tfieldHeroName = new GUITextField(string.Empty, "KON-EL (CONNER KENT)");
		_tfieldHeroName.position = new Vector2(65,120);
		_tfieldHeroName.font = GUIManager.GetFont("AlwynBold_11");
		_tfieldHeroName.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		_spBackBox.AddChild(_tfieldHeroName);
		
		_tfieldPowerAbilities = new GUITextField(string.Empty, DictionaryHelper.GetExpression("notes"));
		_tfieldPowerAbilities.position = new Vector2(51,170);
		_tfieldPowerAbilities.color = new XColor(0xFF16CDFF);
		_tfieldPowerAbilities.font = GUIManager.GetFont("AlwynBold_11");
		_tfieldPowerAbilities.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		_spBackBox.AddChild(_tfieldPowerAbilities);
		
		_tfieldPowerText = new GUITextField(string.Empty, string.Empty);
		_tfieldPowerText.position = new Vector2(65,189);
		_tfieldPowerText.font = GUIManager.GetFont("AlwynBold_11");
		// Unlike the other fields, it uses WIDTH auto-size with an explicit width of 170 for the
		// longer description text.
		_tfieldPowerText.autoSize = TextFieldAutoSize.WIDTH;
		_tfieldPowerText.width = 170f;
		_spBackBox.AddChild(_tfieldPowerText);
		
		this._tfieldPower0 = new GUITextField(string.Empty, "SUPERHUMAN STRENGTH");
		this._tfieldPower0.position = new Vector2(65,169);
		this._tfieldPower0.font = GUIManager.GetFont("AlwynBold_11");
		this._tfieldPower0.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		
		this._tfieldPower1 = new GUITextField(string.Empty, "INVULNERABILITY");
		this._tfieldPower1.position = new Vector2(65,184);
		this._tfieldPower1.font = GUIManager.GetFont("AlwynBold_11");
		this._tfieldPower1.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		
		this._tfieldPower2 = new GUITextField(string.Empty, "SUPER HEARING");
		this._tfieldPower2.position = new Vector2(65,199);
		this._tfieldPower2.font = GUIManager.GetFont("AlwynBold_11");
		this._tfieldPower2.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		
		
		this._tfieldStats = new GUITextField(string.Empty, "STATS");
		this._tfieldStats.position = new Vector2(51,225);
		this._tfieldStats.color = new XColor(0xFF16CDFF);
		this._tfieldStats.font = GUIManager.GetFont("AlwynBold_11");
		this._tfieldStats.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		
		// Each bar receives its value through SetValue in ChangeValues.
		_itemStrenght = new ItemStats("STRENGHT");
		_itemStrenght.position = new Vector2(65f,244f);
		
		
		_itemSpeed = new ItemStats("SPEED");
		_itemSpeed.position = new Vector2(65f,280f);
		
		_itemAgitility = new ItemStats("AGILITY");
		_itemAgitility.position = new Vector2(65f,316f);
		
		_btSetaRight = new GUIButton(
			new GUISprite(string.Empty, GUIManager.GetTexture("botao_seta_none")),
			new GUISprite(string.Empty, GUIManager.GetTexture("botao_seta_over"))
		);
		_btSetaRight.relativePivot = new Vector2(0.5f, 0.5f);
		_btSetaRight.position = new Vector2(380f,234f);
		_btSetaRight.AddListener(GUIMouseEventType.MOUSE_DOWN, delegate(GUIBaseEvent ev) {} );
		_btSetaRight.AddListener(GUIMouseEventType.MOUSE_OUT, delegate(GUIBaseEvent ev) {} );
		// With only two heroes, each click toggles to the other one. The choice is also written to
		// ActionEngine.globalHeroChoosed right away, separately from the copy the Next button
		// makes.
		_btSetaRight.AddListener(GUIMouseEventType.MOUSE_UP, delegate(GUIBaseEvent ev) {
			if(heroChoosed == HeroChoosed.AQUALAD)
				{
				ChangeHero(HeroChoosed.SUPERBOY);
				ActionEngine.globalHeroChoosed = HeroChoosed.SUPERBOY;
				}
				else
				{
				ChangeHero(HeroChoosed.AQUALAD);
				ActionEngine.globalHeroChoosed = HeroChoosed.AQUALAD;
				}
			GUIUpdate.PlayAudio(MenuAudios.ARROWS);
			} );
		AddChild(_btSetaRight);
		
		_btSetaLeft = new GUIButton(
			new GUISprite(string.Empty, GUIManager.GetTexture("botao_seta_none")),
			new GUISprite(string.Empty, GUIManager.GetTexture("botao_seta_over"))
		);
		_btSetaLeft.relativePivot = new Vector2(0.5f, 0.5f);
		_btSetaLeft.position = new Vector2(105f,234f);
		// Negative x scale mirrors the same arrow textures; with the pivot at the centre, the flip
		// happens in place around 105,234.
		_btSetaLeft.scale = new Vector2(-1f,1f);
		_btSetaLeft.AddListener(GUIMouseEventType.MOUSE_DOWN, delegate(GUIBaseEvent ev) {} );
		_btSetaLeft.AddListener(GUIMouseEventType.MOUSE_OUT, delegate(GUIBaseEvent ev) {} );
		// Same toggle as the right arrow, so both arrows behave identically.
		_btSetaLeft.AddListener(GUIMouseEventType.MOUSE_UP, delegate(GUIBaseEvent ev) {
			if(heroChoosed == HeroChoosed.AQUALAD)
				{
				ChangeHero(HeroChoosed.SUPERBOY);
				ActionEngine.globalHeroChoosed = HeroChoosed.SUPERBOY;
				}
				else
				{
				ChangeHero(HeroChoosed.AQUALAD);
				ActionEngine.globalHeroChoosed = HeroChoosed.AQUALAD;
				}
			GUIUpdate.PlayAudio(MenuAudios.ARROWS);
			} );
		AddChild(_btSetaLeft);
		
		// Data must be filled first, because ChangeHero ends in ChangeValues, which reads both
		// HeroData records.
		StartDataHeroes();
		ChangeHero(HeroChoosed.AQUALAD);
		this.Resize();
	}
	
	private void Resize()
	{
		// Because the pivot is at half height, adding half the button height puts its top edge 64
		// px above the stage bottom. Example: a stage 1024x768 and a 60 px button give a centre of
		// 776,734 and a top edge at 704.
		_btNext.position = new Vector2(stage.width - 248, stage.height - 64 + (_btNext.height*0.5f));
	}
	
	/// <summary>
	/// Stores the pick, then animates it: the chosen hero moves to x 81 at scale 1 with its mask
	/// faded to 0, and the other shrinks to 0.8 with its mask at 0.94, so it shows as a near-black
	/// silhouette.
	/// </summary>
	private void ChangeHero(HeroChoosed p_hero)
	{
		heroChoosed = p_hero;
		switch(heroChoosed)
		{
			case HeroChoosed.SUPERBOY:
				ByteTween.Add(_spSuperboy, "x", 81f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spSuperboy, "y", 70f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spSuperboy, "scale", new Vector2(1,1), animationChangeTime,0f, CubicEase.Out);
				ByteTween.Add(_spAquaman, "x", 0f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spAquaman, "y", 93f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spAquaman, "scale", new Vector2(0.8f,0.8f), animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spMaskSuperBoy, "alpha", 0f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spMaskAquaman, "alpha", 0.94f, animationChangeTime, 0f, CubicEase.Out);
				
				// Cancelling first stops an earlier coming-soon tween from running against the new
				// one when the arrows are clicked quickly.
				ByteTween.Cancel(_spComingoSoonAquaman);		
				ByteTween.Add(_spComingoSoonAquaman,"alpha",0f,0.3f,0f,LinearEase.Ease);
				
				this._btNext.normalObject.texture = GUIManager.GetTexture("botao_next0_none");
				this._btNext.overObject.texture = GUIManager.GetTexture("botao_next0_over");
				this._btNext.enabled = true;
			
				ChangeValues(heroDataSuperboy);
				
				break;
				
			case HeroChoosed.AQUALAD:
				ByteTween.Add(_spAquaman, "x", 81f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spAquaman, "y", 62f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spAquaman, "scale", new Vector2(1,1), animationChangeTime,0f, CubicEase.Out);
				ByteTween.Add(_spSuperboy, "x", 8f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spSuperboy, "y", 109f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spSuperboy, "scale", new Vector2(0.8f,0.8f), animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spMaskAquaman, "alpha", 0f, animationChangeTime, 0f, CubicEase.Out);
				ByteTween.Add(_spMaskSuperBoy, "alpha", 0.94f, animationChangeTime, 0f, CubicEase.Out);
				
				ByteTween.Cancel(_spComingoSoonAquaman);
				// Resets to scale 4 and alpha 0 so the badge restarts each time, then shrinks to
				// scale 1 and fades in over 0.3 s, with 0.3 in the argument the other tweens leave
				// at 0.
				_spComingoSoonAquaman.scale = new Vector2(4,4);
				_spComingoSoonAquaman.alpha = 0;
				ByteTween.Add(_spComingoSoonAquaman,"scale",Vector2.one,0.3f,0.3f,LinearEase.Ease);
				ByteTween.Add(_spComingoSoonAquaman, "alpha", 1f, 0.3f, 0.3f, LinearEase.Ease);
			
				// Both branches restore the same Next textures and re-enable the button, so the
				// button looks and acts the same whichever hero is picked.
				this._btNext.normalObject.texture = GUIManager.GetTexture("botao_next0_none");
				this._btNext.overObject.texture = GUIManager.GetTexture("botao_next0_over");
				this._btNext.enabled = true;
				
				ChangeValues(heroDataAquaman);
				break;
		}
		
		
		
	}
	/// <summary>
	/// Fills both records once; the second hero's power names are empty, so its three power lines
	/// show blank, and both description texts are looked up by key and upper-cased.
	/// </summary>
	private void StartDataHeroes()
	{
		heroDataSuperboy.name = "SUPERBOY";
		heroDataSuperboy.realName = "CONNER KENT";
		heroDataSuperboy.age = 16;
		
		heroDataSuperboy.namePower0 = "SUPERHUMAN STRENGTH";
		heroDataSuperboy.namePower1 = "INVULNERABILITY";
		heroDataSuperboy.namePower2 = "SUPER HEARING";
		
		heroDataSuperboy.valueStrength = 1f;
		heroDataSuperboy.valueSpeed = 0.7f;
		heroDataSuperboy.valueAgility = 0.8f;
		heroDataSuperboy.textForces = DictionaryHelper.GetExpression("superboyDesc").ToUpper();
		
		heroDataAquaman.name = "AQUALAD";
		heroDataAquaman.realName = "KALDUR' AHM";
		heroDataAquaman.age = 16;
		
		heroDataAquaman.namePower0 = "";
		heroDataAquaman.namePower1 = "";
		heroDataAquaman.namePower2 = "";
		
		heroDataAquaman.valueStrength = 0.6f;
		heroDataAquaman.valueSpeed = 1f;
		heroDataAquaman.valueAgility = 0.9f;
		heroDataAquaman.textForces = DictionaryHelper.GetExpression("aqualadDesc").ToUpper();
	}
	/// <summary>
	/// Copies one record into the box; age is an int turned to text, so 16 gives "16" and replaces
	/// the "14" placeholder. Each stat bar gets its 0 to 1 value with the same duration as the
	/// sprite tweens.
	/// </summary>
	private void ChangeValues(HeroData p_data)
	{
	
		_tfieldNameHero.text = p_data.name;
		_tfieldHeroName.text = p_data.realName;
		_tfieldHeroAge.text = p_data.age.ToString();
		_tfieldPower0.text = p_data.namePower0;
		_tfieldPower1.text = p_data.namePower1;
		_tfieldPower2.text = p_data.namePower2;
		_itemStrenght.SetValue(p_data.valueStrength,animationChangeTime);
		_itemSpeed.SetValue(p_data.valueSpeed,animationChangeTime);
		_itemAgitility.SetValue(p_data.valueAgility,animationChangeTime);
		
		_tfieldPowerText.text = p_data.textForces;
	}
}
