using UnityEngine;
using com.branevia.math;

namespace com.branevia.gui
{
	/// <summary>
	/// How a text field's box follows its text. The wrapping kinds (WIDTH, VERTICAL, VERTICAL_FIXED)
	/// keep a width that is set and grow in height; the others take the size of the text.
	/// </summary>
	public enum TextFieldAutoSize
	{
		NONE,
		LEFT,
		CENTER,
		WIDTH,
		VERTICAL,
		VERTICAL_FIXED,
		SCALE_HEIGHT,
		WIDTH_AND_HEIGHT
	}

	/// <summary>
	/// RIGHT aligns each line to the right edge; MULTILINE wraps the text in the width.
	/// </summary>
	public enum TextFieldAligment
	{
		LEFT,
		RIGHT,
		MULTILINE
	}

	/// <summary>
	/// A line or block of text in a font, tinted by color.
	/// </summary>
	public class GUITextField : GUIInteractiveObject
	{
		private GUIStyle _style = new GUIStyle();
		private string _text;
		private XColor _color = XColor.white;
		private TextFieldAligment _aligment;
		private TextFieldAutoSize _autoSize;

		public TextFieldAutoSize autoSize { get { return _autoSize; } set { _autoSize = value; } }

		/// <summary>
		/// The name is not kept.
		/// </summary>
		public GUITextField(string p_name, string p_text)
		{
			_text = p_text;
		}

		public string text { get { return _text; } set { _text = value; } }
		public Font font { set { _style.font = value; } }
		public XColor color { set { _color = value; } }

		public TextFieldAligment aligment
		{
			set
			{
				_aligment = value;
				_style.alignment = value == TextFieldAligment.RIGHT ? TextAnchor.UpperRight : TextAnchor.UpperLeft;
			}
		}

		private bool wraps
		{
			get
			{
				return widthSet && (_aligment == TextFieldAligment.MULTILINE || autoSize == TextFieldAutoSize.WIDTH
					|| autoSize == TextFieldAutoSize.VERTICAL || autoSize == TextFieldAutoSize.VERTICAL_FIXED);
			}
		}

		public override float width
		{
			get { return autoSize == TextFieldAutoSize.NONE || wraps ? base.width : contentSize.x; }
			set { base.width = value; }
		}

		public override float height
		{
			get { return autoSize == TextFieldAutoSize.NONE ? base.height : contentSize.y; }
			set { base.height = value; }
		}

		public override Vector2 contentSize
		{
			get
			{
				GUIContent content = new GUIContent(_text);
				if (wraps)
					return new Vector2(base.width, _style.CalcHeight(content, base.width));
				return _style.CalcSize(content);
			}
		}

		protected override void Draw()
		{
			_style.wordWrap = wraps;
			GUI.matrix = drawMatrix;
			GUI.color = new Color(_color.r, _color.g, _color.b, _color.a * drawAlpha);
			GUI.Label(new Rect(0f, 0f, width, height), _text, _style);
		}
	}
}
