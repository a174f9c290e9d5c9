using System;
using System.Collections.Generic;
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

		public static void Add(float p_delay, Action p_callback)
		{
			_timers.Add(new Entry { remaining = p_delay, callback = p_callback });
		}

		/// <summary>
		/// Timers added by a callback wait at least until the next Update.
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
			foreach (Entry entry in due)
				entry.callback();
		}
	}
}
