/*
 * Builds one row of a combo list: a striped background, the combo name and description, a button
 * strip showing four letter-key icons, and an overlay that covers that strip. All children are
 * created and positioned once in the constructor, and each LetrasCombo argument is turned into an
 * icon texture by GetTexture. After construction, the only changes the row supports are its height
 * getter and toggling the overlay through the enabled property.
 */
using System;
using UnityEngine;
using com.branevia.gui;
using com.branevia.math;
using com.branevia.events;

public class ItemCombo : GUIContainer
{
	//Background GUISprite
	private GUISprite _spBackground = null;
	/// <summary>
	/// The name and description auto-size to their text and start at x 52, leaving the left part of
	/// the background free.
	/// </summary>
	private GUITextField _tfieldName = null;
	private GUITextField _tfieldDescription = null;
	
	/// <summary>
	/// Button-strip background; the overlay below uses the same position so it lines up over it.
	/// </summary>
	private GUISprite _spFundoBotoes = null;
	private GUISprite _spDisableBotoes = null;
	private GUISprite _spLetra0 = null;
	private GUISprite _spLetra1 = null;
	private GUISprite _spLetra2 = null;
	private GUISprite _spLetra3 = null;
	
	public ItemCombo (String p_comboName, String p_comboDescription, LetrasCombo p_letra0, LetrasCombo p_letra1, LetrasCombo p_letra2,LetrasCombo p_letra3) :base()
	{
		//Background GUISprite
		_spBackground = new GUISprite (String.Empty, GUIManager.GetTexture("fundo_combos_listras"));
		AddChild(_spBackground);
		
		_tfieldName = new GUITextField(String.Empty,p_comboName);
		_tfieldName.position = new Vector2(52f,6f);
		_tfieldName.font = GUIManager.GetFont("AlwynMOb_22");
		_tfieldName.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		AddChild(_tfieldName);

		_tfieldDescription = new GUITextField(String.Empty,p_comboDescription);
		_tfieldDescription.position = new Vector2(52f,30f);
		_tfieldDescription.font = GUIManager.GetFont("AlwynMOb_12");
		_tfieldDescription.autoSize = TextFieldAutoSize.WIDTH_AND_HEIGHT;
		_tfieldDescription.color = new XColor(0xFF25AEE2);
		AddChild(_tfieldDescription);
		
		_spFundoBotoes = new GUISprite (String.Empty, GUIManager.GetTexture("fundo_combos_botoes"));
		_spFundoBotoes.position = new Vector2(283f,3f);
		AddChild(_spFundoBotoes);
	
		// Icons sit 12 px right of and 10 px below the strip origin (283,3 to 295,13), then step
		// right by 57, 57 and 55 px.
		_spLetra0 = new GUISprite (String.Empty, GetTexture(p_letra0));
		_spLetra0.position = new Vector2(295f,13f);
		AddChild(_spLetra0);
		
		_spLetra1 = new GUISprite (String.Empty, GetTexture(p_letra1));
		_spLetra1.position = new Vector2(352f,13f);
		AddChild(_spLetra1);
		
		_spLetra2 = new GUISprite (String.Empty, GetTexture(p_letra2));
		_spLetra2.position = new Vector2(409f,13f);
		AddChild(_spLetra2);
		
		_spLetra3 = new GUISprite (String.Empty, GetTexture(p_letra3));
		_spLetra3.position = new Vector2(464f,13f);
		AddChild(_spLetra3);
		
		// Added last, after the icons it sits over, at the strip's own position.
		_spDisableBotoes = new GUISprite (String.Empty, GUIManager.GetTexture("disable_combos_botoes"));
		_spDisableBotoes.position = new Vector2(283f,3f);
		_spDisableBotoes.visible = false;
		AddChild(_spDisableBotoes);
	}
	
	/// <summary>
	/// The reported height comes from the background sprite alone, so text past its edge does not
	/// change it; assigning a height goes to the base and does not change what the getter returns.
	/// </summary>
	public override float height 
	{
		get{ return _spBackground.height;}
		set{base.height = value;}
	}
	
	/// <summary>
	/// Mirrors the overlay's visibility directly: assigning true shows the overlay, false hides it.
	/// </summary>
	public bool enabled
	{
		get{return _spDisableBotoes.visible;}
		set{_spDisableBotoes.visible = value;}
	}
	
	/// <summary>
	/// Maps each letter to a texture key; NULL uses the "alpha" texture, and any other value falls
	/// through to the empty key.
	/// </summary>
	private Texture2D GetTexture(LetrasCombo p_letra)
	{
		switch (p_letra) {
		case LetrasCombo.Z:
			return GUIManager.GetTexture("z");
		case LetrasCombo.X:
			return GUIManager.GetTexture("x");
		case LetrasCombo.C:
			return GUIManager.GetTexture("c");
		case LetrasCombo.NULL:
			return GUIManager.GetTexture("alpha");
		}
		return GUIManager.GetTexture(string.Empty);
	}
}
