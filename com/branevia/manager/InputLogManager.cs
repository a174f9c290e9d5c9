using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.branevia.manager
{
	/// <summary>
	/// Ticks every InputLog once a frame with Time.deltaTime; each log hands itself over when it is
	/// made.
	/// </summary>
	public static class InputLogManager
	{
		private static List<Action<float>> _logs = new List<Action<float>>();

		public static void Add(Action<float> p_update)
		{
			_logs.Add(p_update);
		}

		public static void Update()
		{
			foreach (Action<float> update in _logs.ToArray())
				update(Time.deltaTime);
		}
	}
}
