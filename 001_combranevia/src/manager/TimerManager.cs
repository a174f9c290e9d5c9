using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace com.branevia.manager
{
	/// <summary>
	/// Holds the pending Timer calls and fires them on scaled time, so a paused or slowed game also
	/// slows its timers.
	/// </summary>
	public static class TimerManager
	{
		private class Entry
		{
			public float remaining;
			public Action callback;
		}

		private static List<Entry> _timers = new List<Entry>();

		internal static void Add(float p_delay, Action p_callback)
		{
			_timers.Add(new Entry { remaining = p_delay, callback = p_callback });
		}

		/// <summary>
		/// Timers added by a callback wait at least until the next Update. Every due callback runs even
		/// when an earlier one throws; the first exception is thrown again at the end.
		/// </summary>
		public static void Update()
		{
			float dt = Time.deltaTime;
			List<Entry> due = new List<Entry>();
			foreach (Entry entry in _timers)
			{
				entry.remaining -= dt;
				if (entry.remaining <= 0f)
					due.Add(entry);
			}
			_timers.RemoveAll(due.Contains);
			ExceptionDispatchInfo first = null;
			foreach (Entry entry in due)
			{
				try
				{
					entry.callback();
				}
				catch (Exception e)
				{
					if (first == null)
						first = ExceptionDispatchInfo.Capture(e);
				}
			}
			if (first != null)
				first.Throw();
		}
	}
}
