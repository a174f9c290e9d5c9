namespace com.branevia.events
{
	public enum BaseEventType
	{
		PERFORM
	}

	/// <summary>
	/// An event and what it carries. The type is a plain number so that every dispatcher can use it.
	/// </summary>
	public class BaseEvent
	{
		public int type;
		public object target;
		public object[] args;

		public BaseEvent()
		{
		}

		public BaseEvent(int p_type)
		{
			type = p_type;
		}

		public BaseEvent(BaseEventType p_type)
		{
			type = (int)p_type;
		}
	}

	/// <summary>
	/// An event keyed by the dispatcher's own type of event names.
	/// </summary>
	public class BaseEvent<TType> : BaseEvent
	{
		public new TType type;

		public BaseEvent(TType p_type, object[] p_args)
		{
			type = p_type;
			args = p_args;
		}
	}

	public delegate void BaseEventHandler(BaseEvent p_event);

	public delegate void EmptyHandler();
}
