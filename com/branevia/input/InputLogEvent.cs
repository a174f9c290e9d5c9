using com.branevia.events;

namespace com.branevia.input
{
	/// <summary>
	/// What an InputLog dispatches; the case of the names is kept as the log writes them.
	/// </summary>
	public enum InputLogEventType
	{
		IDLE,
		inputDown,
		inputHold,
		inputUp
	}

	/// <summary>
	/// One event of an InputLog, whose target is the log.
	/// </summary>
	public class InputLogEvent<T> : BaseEvent<InputLogEventType>
	{
		public InputLogEvent(InputLogEventType p_type, object[] p_args) : base(p_type, p_args)
		{
		}
	}

	public delegate void InputLogEventHandler<T>(InputLogEvent<T> p_event);
}
