using UnityEngine;

namespace com.branevia.gui
{
	public enum BitmapScaleMode
	{
		SCALE,
		HORIZONTAL
	}

	/// <summary>
	/// A sprite that draws part of its texture: from the lower V bound v up to the top. SCALE stretches
	/// that part over the size; HORIZONTAL keeps it at one texel a pixel across, so a narrower width
	/// shows less of it, as a fill bar does.
	/// </summary>
	public class GUIBitmap : GUISprite
	{
		private float _v;
		private BitmapScaleMode _scaleMode;

		public BitmapScaleMode scaleMode { get { return _scaleMode; } set { _scaleMode = value; } }
		public float v { set { _v = value; } }

		public GUIBitmap(Texture2D p_texture) : base(p_texture)
		{
		}

		public GUIBitmap(string p_name, Texture2D p_texture) : base(p_texture)
		{
		}

		public override Rect texCoords
		{
			get
			{
				float u = scaleMode == BitmapScaleMode.HORIZONTAL && texture != null && texture.width > 0 ? width / texture.width : 1f;
				return new Rect(0f, _v, u, 1f - _v);
			}
		}
	}
}
