using System.Collections.Generic;
using UnityEngine;
using com.branevia.motion.tween.transition;

namespace com.branevia.motion.tween
{
	/// <summary>
	/// Tweens fields and properties by name (float, Vector2, Vector3, Quaternion and Color) on scaled
	/// time. A new tween does not replace one already running on the same member.
	/// </summary>
	public static class ByteTween
	{
		private static List<Tween> _tweens = new List<Tween>();
		private static int _lastFrame = -1;

		/// <summary>
		/// The value is converted to the member's type, so an int can go to a float member.
		/// </summary>
		public static Tween Add<T>(object p_target, string p_member, T p_value, float p_duration, float p_delay, TransitionHandler p_ease)
		{
			Tween tween = new Tween(p_target, p_member, p_value, p_duration, p_delay, p_ease);
			_tweens.Add(tween);
			return tween;
		}

		/// <summary>
		/// Advances every tween once a frame, however many callers there are. Tweens added on the way
		/// start on the next frame.
		/// </summary>
		public static void Update()
		{
			if (Time.frameCount == _lastFrame)
				return;
			_lastFrame = Time.frameCount;
			float dt = Time.deltaTime;
			foreach (Tween tween in _tweens.ToArray())
			{
				if (!_tweens.Contains(tween))
					continue;
				if (tween.Advance(dt))
				{
					_tweens.Remove(tween);
					tween.End();
				}
			}
		}

		/// <summary>
		/// Stops every tween of the target where it is.
		/// </summary>
		public static void Cancel(object p_target)
		{
			_tweens.RemoveAll(t => ReferenceEquals(t.target, p_target));
		}

		public static void Cancel(object p_target, string p_member)
		{
			_tweens.RemoveAll(t => ReferenceEquals(t.target, p_target) && t.memberName == p_member);
		}

		/// <summary>
		/// Jumps the member's tweens to their end values, those still waiting out a delay included.
		/// </summary>
		public static void Finish(object p_target, string p_member)
		{
			foreach (Tween tween in _tweens.ToArray())
				if (ReferenceEquals(tween.target, p_target) && tween.memberName == p_member)
				{
					_tweens.Remove(tween);
					tween.Finish();
				}
		}

		public static void CancelAll()
		{
			_tweens.Clear();
		}
	}
}
