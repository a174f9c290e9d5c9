using System;
using System.Reflection;
using com.branevia.manager;

namespace com.branevia.system
{
	/// <summary>
	/// Delayed calls, counted in scaled time by TimerManager.
	/// </summary>
	public static class Timer
	{
		public static void TimedFunction(float p_delay, Action p_callback)
		{
			TimerManager.Add(p_delay, p_callback);
		}

		/// <summary>
		/// Calls a parameterless method of the target by name, private ones included.
		/// </summary>
		public static void TimedFunction(float p_delay, object p_target, string p_method)
		{
			MethodInfo method = null;
			for (Type t = p_target.GetType(); t != null && method == null; t = t.BaseType)
				method = t.GetMethod(p_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			TimerManager.Add(p_delay, delegate { method.Invoke(p_target, null); });
		}

		/// <summary>
		/// Sets a field or property of the target once the delay is over.
		/// </summary>
		public static void TimedAttrib(float p_delay, object p_target, string p_member, object p_value)
		{
			Member member = Member.Find(p_target, p_member);
			object value = member.Convert(p_value);
			TimerManager.Add(p_delay, delegate { member.Set(value); });
		}
	}
}
