using UnityEngine;

namespace com.branevia.math
{
	/// <summary>
	/// Colour with components 0 to 1, made the way the GUI code writes colours: 0xAARRGGBB or 0-255
	/// components. It has the arithmetic splines need and becomes a UnityEngine.Color for drawing.
	/// </summary>
	public struct XColor
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public XColor(uint p_argb)
		{
			a = ((p_argb >> 24) & 0xFF) / 255f;
			r = ((p_argb >> 16) & 0xFF) / 255f;
			g = ((p_argb >> 8) & 0xFF) / 255f;
			b = (p_argb & 0xFF) / 255f;
		}

		/// <summary>
		/// Opaque, from components 0 to 255.
		/// </summary>
		public XColor(int p_r, int p_g, int p_b)
		{
			r = p_r / 255f;
			g = p_g / 255f;
			b = p_b / 255f;
			a = 1f;
		}

		private XColor(float p_r, float p_g, float p_b, float p_a)
		{
			r = p_r;
			g = p_g;
			b = p_b;
			a = p_a;
		}

		public static XColor black { get { return new XColor(0xFF000000); } }
		public static XColor white { get { return new XColor(0xFFFFFFFF); } }

		public static XColor operator +(XColor p_a, XColor p_b) { return new XColor(p_a.r + p_b.r, p_a.g + p_b.g, p_a.b + p_b.b, p_a.a + p_b.a); }
		public static XColor operator -(XColor p_a, XColor p_b) { return new XColor(p_a.r - p_b.r, p_a.g - p_b.g, p_a.b - p_b.b, p_a.a - p_b.a); }
		public static XColor operator -(XColor p_a) { return new XColor(-p_a.r, -p_a.g, -p_a.b, -p_a.a); }
		public static XColor operator *(float p_d, XColor p_a) { return new XColor(p_a.r * p_d, p_a.g * p_d, p_a.b * p_d, p_a.a * p_d); }
		public static XColor operator *(XColor p_a, float p_d) { return p_d * p_a; }

		public static implicit operator Color(XColor p_color) { return new Color(p_color.r, p_color.g, p_color.b, p_color.a); }
		public static implicit operator XColor(Color p_color) { return new XColor(p_color.r, p_color.g, p_color.b, p_color.a); }
	}
}
