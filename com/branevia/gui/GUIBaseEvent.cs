using com.branevia.events;

namespace com.branevia.gui
{
	/// <summary>
	/// Per-frame events of the stage. The three GUI event enums use numbers of their own, so one
	/// object can hear all of them.
	/// </summary>
	public enum GUIEventType
	{
		ENTER_FRAME = 0,
		UPDATE = 1,
		VIDEO_AD_COMPLETE = 2,
		VIDEO_AD_VIEW = 3
	}

	public enum GUIStageEventType
	{
		RESIZE = 10,
		STAGE_RESIZED = RESIZE
	}

	/// <summary>
	/// PRESS, RELEASE, MOUSE_DOWN, MOUSE_UP and CLICK go from the object under the mouse up through
	/// its parents; MOUSE_OVER and MOUSE_OUT reach that object only.
	/// </summary>
	public enum GUIMouseEventType
	{
		CLICK = 20,
		PRESS = 21,
		RELEASE = 22,
		MOUSE_DOWN = 23,
		MOUSE_UP = 24,
		MOUSE_OVER = 25,
		MOUSE_OUT = 26
	}

	public class GUIBaseEvent : BaseEvent<int>
	{
		public GUIBaseEvent(int p_type, object p_target) : base(p_type, null)
		{
			target = p_target;
		}
	}

	public delegate void GUIEventHandler(GUIBaseEvent p_event);
}
