using System;
using UnityEngine;
using com.branevia.events;
using com.branevia.system;
using com.branevia.motion.tween.transition;

namespace com.branevia.motion.tween
{
	/// <summary>
	/// One running tween, as ByteTween.Add returns it. It fires COMPLETE and then UPDATE_END once,
	/// when it ends.
	/// </summary>
	public class Tween : EventDispatcher<TweenEventType, TweenEventHandler>
	{
		public object target;
		public string memberName;
		private Member _member;
		private object _from;
		private object _to;
		private float _duration;
		private float _delay;
		private float _elapsed;
		private bool _started;
		private TransitionHandler _ease;

		public Tween(object p_target, string p_member, object p_value, float p_duration, float p_delay, TransitionHandler p_ease)
		{
			target = p_target;
			memberName = p_member;
			_member = Member.Find(p_target, p_member);
			_to = _member.Convert(p_value);
			_duration = p_duration;
			_delay = p_delay;
			_ease = p_ease;
		}

		/// <summary>
		/// The start value is read when the delay is over, so tweens queued one after another on the
		/// same member each start where the one before ended. True once the end is reached.
		/// </summary>
		public bool Advance(float p_deltaTime)
		{
			if (!_started)
			{
				_delay -= p_deltaTime;
				if (_delay > 0f)
					return false;
				_started = true;
				_from = _member.Get();
				_elapsed = -_delay;
			}
			else
				_elapsed += p_deltaTime;
			float ratio = _duration > 0f ? Math.Min(_elapsed / _duration, 1f) : 1f;
			_member.Set(ratio >= 1f ? _to : Interpolate(_from, _to, _ease(ratio)));
			return ratio >= 1f;
		}

		public void Finish()
		{
			_member.Set(_to);
			End();
		}

		public void End()
		{
			Dispatch(new TweenEvent(TweenEventType.COMPLETE));
			Dispatch(new TweenEvent(TweenEventType.UPDATE_END));
		}

		/// <summary>
		/// Not clamped, so an ease that overshoots carries the value past the end.
		/// </summary>
		private static object Interpolate(object p_from, object p_to, float p_ratio)
		{
			if (p_from is float)
				return (float)p_from + ((float)p_to - (float)p_from) * p_ratio;
			if (p_from is Vector2)
				return (Vector2)p_from + ((Vector2)p_to - (Vector2)p_from) * p_ratio;
			if (p_from is Vector3)
				return (Vector3)p_from + ((Vector3)p_to - (Vector3)p_from) * p_ratio;
			if (p_from is Quaternion)
				return Quaternion.Slerp((Quaternion)p_from, (Quaternion)p_to, p_ratio);
			if (p_from is Color)
			{
				Color a = (Color)p_from, b = (Color)p_to;
				return new Color(a.r + (b.r - a.r) * p_ratio, a.g + (b.g - a.g) * p_ratio, a.b + (b.b - a.b) * p_ratio, a.a + (b.a - a.a) * p_ratio);
			}
			throw new NotSupportedException("Cannot tween a " + p_from.GetType().Name);
		}
	}
}
