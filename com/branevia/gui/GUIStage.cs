using UnityEngine;

namespace com.branevia.gui
{
	/// <summary>
	/// The root of the GUI, as big as the screen, made on first use and kept across level loads.
	/// Display runs its frame once however many times it is called: RESIZE when the screen size has
	/// changed, ENTER_FRAME and UPDATE, the mouse events, then the drawing.
	/// </summary>
	public class GUIStage : GUIContainer
	{
		private static GUIStage _stage;
		private int _lastFrame = -1;
		private Vector2 _screenSize;
		private GUIInteractiveObject _over;
		private GUIInteractiveObject _pressed;

		private GUIStage()
		{
			_screenSize = new Vector2(Screen.width, Screen.height);
		}

		public static new GUIStage stage
		{
			get
			{
				if (_stage == null)
					_stage = new GUIStage();
				return _stage;
			}
		}

		/// <summary>
		/// The mouse in GUI coordinates, y down from the top of the screen.
		/// </summary>
		public static Vector2 mouse { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		public override float width { get { return Screen.width; } set { } }
		public override float height { get { return Screen.height; } set { } }

		/// <summary>
		/// The frame's scaled time, as the game's own.
		/// </summary>
		public float deltaTime { get { return Time.deltaTime; } }

		public static void Display()
		{
			stage.Frame();
			stage.Render(Matrix4x4.identity, 1f);
			GUI.matrix = Matrix4x4.identity;
			GUI.color = Color.white;
		}

		private void Frame()
		{
			if (Time.frameCount == _lastFrame)
				return;
			_lastFrame = Time.frameCount;

			Vector2 screenSize = new Vector2(Screen.width, Screen.height);
			if (screenSize != _screenSize)
			{
				_screenSize = screenSize;
				Dispatch((int)GUIStageEventType.RESIZE);
			}
			Dispatch((int)GUIEventType.ENTER_FRAME);
			Dispatch((int)GUIEventType.UPDATE);

			// The stage itself is under the mouse when no child is.
			GUIInteractiveObject hit = HitTest(mouse, Matrix4x4.identity) ?? this;
			if (hit != _over)
			{
				GUIInteractiveObject old = _over;
				_over = hit;
				if (old != null)
					old.Dispatch((int)GUIMouseEventType.MOUSE_OUT);
				hit.Dispatch((int)GUIMouseEventType.MOUSE_OVER);
			}
			if (Input.GetMouseButtonDown(0))
			{
				_pressed = hit;
				hit.Bubble(GUIMouseEventType.PRESS);
				hit.Bubble(GUIMouseEventType.MOUSE_DOWN);
			}
			else if (Input.GetMouseButton(0))
				hit.Bubble(GUIMouseEventType.MOUSE_DOWN);
			if (Input.GetMouseButtonUp(0))
			{
				hit.Bubble(GUIMouseEventType.MOUSE_UP);
				if (hit == _pressed)
					hit.Bubble(GUIMouseEventType.CLICK);
				hit.Bubble(GUIMouseEventType.RELEASE);
				_pressed = null;
			}
		}
	}
}
