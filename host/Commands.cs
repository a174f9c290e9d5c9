using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The typed commands: wait SECONDS, down NAME [VALUE], up NAME, tap NAME, mouse X Y, click X Y,
/// state, screen and quit. A NAME is a mouse button (Mouse0 to Mouse2), a key (a KeyCode such as
/// Space or LeftArrow), an axis (Horizontal, Vertical) or else a button (attack_1).
/// </summary>
static class Commands
{
	static readonly HashSet<string> Axes = new HashSet<string> { "Horizontal", "Vertical" };

	/// <summary>
	/// False on quit.
	/// </summary>
	public static bool Run(string p_line)
	{
		string[] words = p_line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		switch (words[0])
		{
			case "wait":
				Wait(Number(words[1]));
				break;
			case "down":
				Set(words[1], true, words.Length > 2 ? Number(words[2]) : 1f);
				break;
			case "up":
				Set(words[1], false, 0f);
				break;
			case "tap":
				Set(words[1], true, 1f);
				Engine.Step();
				Set(words[1], false, 0f);
				Engine.Step();
				break;
			case "mouse":
				Engine.SetMousePosition(Number(words[1]), Number(words[2]));
				break;
			case "click":
				Engine.SetMousePosition(Number(words[1]), Number(words[2]));
				Engine.SetMouseButton(0, true);
				Engine.Step();
				Engine.SetMouseButton(0, false);
				Engine.Step();
				break;
			case "state":
				Console.WriteLine(Engine.loadedLevel == 1 ? Demo.Print() : State.Print());
				break;
			case "screen":
				foreach (GUI.Drawn drawn in Engine.screen)
					Console.WriteLine(drawn.text == null
						? "texture " + (drawn.texture ?? "(unnamed)") + " " + drawn.rect + " alpha " + drawn.alpha.ToString("F2")
						: "label \"" + drawn.text + "\" " + drawn.rect + " alpha " + drawn.alpha.ToString("F2"));
				Console.WriteLine("end screen");
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
		return true;
	}

	static float Number(string p_word)
	{
		return float.Parse(p_word, CultureInfo.InvariantCulture);
	}

	public static void Wait(float p_seconds)
	{
		int frames = (int)Math.Round(p_seconds / Engine.frameTime);
		for (int i = 0; i < frames; i++)
			Engine.Step();
	}

	static void Set(string p_name, bool p_down, float p_value)
	{
		KeyCode key;
		if (Enum.TryParse(p_name, false, out key) && !int.TryParse(p_name, out _))
		{
			if (key >= KeyCode.Mouse0)
				Engine.SetMouseButton(key - KeyCode.Mouse0, p_down);
			else
				Engine.SetKey(key, p_down);
		}
		else if (Axes.Contains(p_name))
			Engine.SetAxis(p_name, p_down ? p_value : 0f);
		else
			Engine.SetButton(p_name, p_down);
	}
}
