using UnityEngine;
using com.branevia.math;

namespace com.branevia.gui
{
	/// <summary>
	/// A texture, as big as the texture unless a size is set (then stretched), tinted by color. It can
	/// hold children, placed from its top-left corner and drawn over it.
	/// </summary>
	public class GUISprite : GUIContainer
	{
		private Texture2D _texture;
		private XColor _color = XColor.white;

		public GUISprite(Texture2D p_texture)
		{
			_texture = p_texture;
		}

		/// <summary>
		/// The name is not kept.
		/// </summary>
		public GUISprite(string p_name, Texture2D p_texture) : this(p_texture)
		{
		}

		public override Texture2D texture { get { return _texture; } set { _texture = value; } }

		public XColor color { set { _color = value; } }

		public override Vector2 contentSize
		{
			get { return _texture == null ? Vector2.zero : new Vector2(_texture.width, _texture.height); }
		}

		public override bool hitsSelf { get { return true; } }

		protected override void Draw()
		{
			DrawImage(_texture, _color, texCoords);
			base.Draw();
		}

		/// <summary>
		/// The part of the texture drawn: all of it.
		/// </summary>
		public virtual Rect texCoords { get { return new Rect(0f, 0f, 1f, 1f); } }
	}
}
