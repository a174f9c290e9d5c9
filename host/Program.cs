using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: builds scene 0, the arena (or scene 1, the demo, given "demo"), then reads one command
/// a line from standard input and steps the frames at 60 a second.
/// </summary>
static class Program
{
	static int Main(string[] p_args)
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Arena.Settings();
		Engine.RegisterScene(0, Arena.Load);
		Engine.RegisterScene(1, Demo.Load);
		Engine.LoadScene(p_args.Length > 0 && p_args[0] == "demo" ? 1 : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Commands.Run(line))
				break;
		return 0;
	}
}
