/*
 * Draws a named bar: a text label over a background bar holding a horizontally scaled fill bitmap,
 * whose width SetValue eases toward a fraction of the fill texture's width.
 */
using UnityEngine;
using com.branevia.gui;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;


public class ItemStats : GUIContainer {

	GUITextField _tfieldName;
	GUISprite _spBackgroundBar;
	GUIBitmap _spBar;
	
	public ItemStats(string p_name){
		_tfieldName = new GUITextField(string.Empty, p_name);
		_tfieldName.font = GUIManager.GetFont("AlwynBold_11");
		_tfieldName.autoSize = TextFieldAutoSize.VERTICAL;
		AddChild(_tfieldName);
		
		_spBackgroundBar = new GUISprite(string.Empty, GUIManager.GetTexture("barra_fundo"));
		_spBackgroundBar.position = new Vector2(-1, 17);	
		AddChild(_spBackgroundBar);
		
		_spBar = new GUIBitmap(string.Empty, GUIManager.GetTexture("barra_preenchimento"));
		_spBar.position = new Vector2(3, 2);
		_spBar.scaleMode = BitmapScaleMode.HORIZONTAL;	
		_spBackgroundBar.AddChild(_spBar);
	}
	
	public void SetValue(float p_value, float p_timeAnimation){
		// A 0.5 value on a 200-pixel fill texture eases the width to 100; out-of-range values are
		// clamped to 0–1 first.
		p_value = Mathf.Clamp01(p_value);
		ByteTween.Add(_spBar, "width", p_value*_spBar.texture.width, p_timeAnimation, 0, CubicEase.Out);
	}
	
}
