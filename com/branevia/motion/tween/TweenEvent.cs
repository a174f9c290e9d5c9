/*
 * A TweenEvent carries COMPLETE or UPDATE_END to TweenEventHandler listeners, with null as
 * BaseEvent's second argument.
 */
using com.branevia.events;

namespace com.branevia.motion.tween
{
	public enum TweenEventType
	{
		COMPLETE,
		UPDATE_END
	}

	public class TweenEvent : BaseEvent<TweenEventType>
	{
		public TweenEvent(TweenEventType p_type) : base(p_type, null)
		{
		}
	}

	public delegate void TweenEventHandler(TweenEvent p_event);
}
