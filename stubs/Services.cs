// Stand-in for UnityEngine's static services: Time, Input and KeyCode, Screen, Application, Debug,
// Gizmos (draws nothing) and the immediate-mode GUI, which keeps the last frame's draw calls so the
// host can print what is on screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float _deltaTime;
		static float _timeScale = 1f;
		internal static bool inFixedStep;
		internal static float unscaledDeltaTime;

		/// <summary>
		/// Scaled by timeScale; inside FixedUpdate it is the fixed step.
		/// </summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : _deltaTime; } }
		/// <summary>
		/// The fixed step, a project setting (0.02 unless set).
		/// </summary>
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Scaled time at which the latest fixed step began.
		/// </summary>
		public static float fixedTime { get; internal set; }
		public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }
		/// <summary>
		/// Scaled seconds since the start.
		/// </summary>
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void BeginFrame(float p_unscaled)
		{
			frameCount++;
			unscaledDeltaTime = p_unscaled;
			_deltaTime = p_unscaled * _timeScale;
			time += _deltaTime;
		}
	}

	/// <summary>
	/// Buttons, keys, axes and mouse set by the host; the Down and Up forms are true for one frame.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<object> keys = new HashSet<object>();
		internal static readonly HashSet<object> buttons = new HashSet<object>();
		internal static readonly HashSet<object> mouseButtons = new HashSet<object>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<object> _held = new HashSet<object>();
		static readonly HashSet<object> _heldBefore = new HashSet<object>();

		public static Vector3 mousePosition { get; internal set; }

		internal static void Set(HashSet<object> p_set, object p_input, bool p_down)
		{
			if (p_down)
				p_set.Add(p_input);
			else
				p_set.Remove(p_input);
		}

		internal static void NextFrame()
		{
			_heldBefore.Clear();
			_heldBefore.UnionWith(_held);
			_held.Clear();
			foreach (object k in keys) _held.Add(k);
			foreach (object b in buttons) _held.Add("button:" + b);
			foreach (object m in mouseButtons) _held.Add("mouse:" + m);
		}

		static bool Held(object p_input) { return _held.Contains(p_input); }
		static bool Down(object p_input) { return _held.Contains(p_input) && !_heldBefore.Contains(p_input); }
		static bool Up(object p_input) { return !_held.Contains(p_input) && _heldBefore.Contains(p_input); }

		public static float GetAxisRaw(string p_axis) { float v; return axes.TryGetValue(p_axis, out v) ? v : 0f; }
		public static float GetAxis(string p_axis) { return GetAxisRaw(p_axis); }
		public static bool GetButtonDown(string p_button) { return Down("button:" + p_button); }
		public static bool GetButtonUp(string p_button) { return Up("button:" + p_button); }
		public static bool GetKeyDown(KeyCode p_key) { return Down(p_key); }
		public static bool GetKeyUp(KeyCode p_key) { return Up(p_key); }
		public static bool GetMouseButton(int p_button) { return Held("mouse:" + p_button); }
		public static bool GetMouseButtonDown(int p_button) { return Down("mouse:" + p_button); }
		public static bool GetMouseButtonUp(int p_button) { return Up("mouse:" + p_button); }
	}

	public enum KeyCode
	{
		Space = 32,
		Y = 121,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	/// <summary>
	/// 900 by 500 until SetResolution.
	/// </summary>
	public static class Screen
	{
		public static int width { get; private set; } = 900;
		public static int height { get; private set; } = 500;

		public static Resolution currentResolution
		{
			get { Resolution r; r.width = 1920; r.height = 1080; return r; }
		}

		public static void SetResolution(int p_width, int p_height, bool p_fullscreen)
		{
			width = p_width;
			height = p_height;
		}
	}

	public static class Application
	{
		/// <summary>
		/// At the end of the frame, destroys the scene's objects and builds scene p_index again.
		/// </summary>
		public static void LoadLevel(int p_index) { Engine.LoadLevelAtEndOfFrame(p_index); }

		/// <summary>
		/// There is no web page around the player, so the call is printed.
		/// </summary>
		public static void ExternalCall(string p_functionName, params object[] p_args)
		{
			Engine.Log("ExternalCall " + p_functionName + "(" + string.Join(", ", p_args) + ")");
		}
	}

	public static class Debug
	{
		public static void Log(object p_message) { Engine.Log("Log: " + p_message); }
		public static void LogError(object p_message) { Engine.Log("Error: " + p_message); }
		public static void DrawRay(Vector3 p_start, Vector3 p_direction, Color p_color) { }
		public static void DrawLine(Vector3 p_start, Vector3 p_end) { }
		public static void DrawLine(Vector3 p_start, Vector3 p_end, Color p_color) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawLine(Vector3 p_from, Vector3 p_to) { }
		public static void DrawWireCube(Vector3 p_center, Vector3 p_size) { }
		public static void DrawWireSphere(Vector3 p_center, float p_radius) { }
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperRight
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string p_text) { text = p_text; }
	}

	/// <summary>
	/// Plain text metrics: a character is 0.55 of the font size wide and a line 1.2 of it high.
	/// </summary>
	public class GUIStyle
	{
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap;

		float size { get { return font != null ? font.size : 12f; } }

		public Vector2 CalcSize(GUIContent p_content)
		{
			string[] lines = (p_content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, line.Length);
			return new Vector2(longest * size * 0.55f, lines.Length * size * 1.2f);
		}

		public float CalcHeight(GUIContent p_content, float p_width)
		{
			int perLine = Math.Max(1, (int)(p_width / (size * 0.55f)));
			int rows = 0;
			foreach (string line in (p_content.text ?? "").Split('\n'))
				rows += Math.Max(1, (line.Length + perLine - 1) / perLine);
			return rows * size * 1.2f;
		}
	}

	/// <summary>
	/// Draws nothing: it keeps the calls of the last OnGUI pass, each as the screen rectangle it
	/// covers (after GUI.matrix and the groups' clipping), its alpha and its texture or text.
	/// </summary>
	public static class GUI
	{
		public class Drawn
		{
			public string texture;
			public string text;
			public Rect rect;
			public float alpha;
		}

		internal static List<Drawn> drawn = new List<Drawn>();
		static readonly Stack<Rect> _clips = new Stack<Rect>();

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;

		internal static void BeginFrame()
		{
			drawn = new List<Drawn>();
			_clips.Clear();
			matrix = Matrix4x4.identity;
			color = backgroundColor = contentColor = Color.white;
		}

		/// <summary>
		/// The axis-aligned screen rectangle that the matrix makes of a GUI rectangle.
		/// </summary>
		static Rect ToScreen(Rect p_rect)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = matrix.MultiplyPoint3x4(new Vector3(i % 2 == 0 ? p_rect.x : p_rect.xMax, i < 2 ? p_rect.y : p_rect.yMax, 0f));
				minX = Math.Min(minX, p.x); minY = Math.Min(minY, p.y);
				maxX = Math.Max(maxX, p.x); maxY = Math.Max(maxY, p.y);
			}
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		static void Record(Rect p_rect, string p_texture, string p_text)
		{
			Rect r = ToScreen(p_rect);
			if (float.IsNaN(r.x) || float.IsNaN(r.width))
				return;
			foreach (Rect clip in _clips)
			{
				float x0 = Math.Max(r.x, clip.x), y0 = Math.Max(r.y, clip.y);
				float x1 = Math.Min(r.xMax, clip.xMax), y1 = Math.Min(r.yMax, clip.yMax);
				if (x1 <= x0 || y1 <= y0)
					return;
				r = new Rect(x0, y0, x1 - x0, y1 - y0);
			}
			drawn.Add(new Drawn { texture = p_texture, text = p_text, rect = r, alpha = color.a });
		}

		public static void DrawTexture(Rect p_position, Texture p_image, ScaleMode p_scaleMode, bool p_alphaBlend)
		{
			Record(p_position, p_image != null ? p_image.name : null, null);
		}

		public static void DrawTextureWithTexCoords(Rect p_position, Texture p_image, Rect p_texCoords)
		{
			Record(p_position, p_image != null ? p_image.name : null, null);
		}

		public static void Label(Rect p_position, string p_text) { Record(p_position, null, p_text); }
		public static void Label(Rect p_position, string p_text, GUIStyle p_style) { Record(p_position, null, p_text); }

		/// <summary>
		/// Clips what is drawn until EndGroup to the group's screen rectangle.
		/// </summary>
		public static void BeginGroup(Rect p_position) { _clips.Push(ToScreen(p_position)); }
		public static void EndGroup() { _clips.Pop(); }
	}
}
