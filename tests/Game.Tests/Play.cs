using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the host program on a script of typed commands, as a player drives it, and reads back what
/// it prints.
/// </summary>
class Play
{
	/// <summary>
	/// Title, story, hero select (the arrow switches to Superboy unless Aqualad is wanted),
	/// instructions, play.
	/// </summary>
	public static IEnumerable<string> Menu(bool p_superboy = true)
	{
		yield return "click 450 449";
		yield return "wait 1";
		yield return "click 726 440";
		yield return "wait 1";
		if (p_superboy)
		{
			yield return "click 380 234";
			yield return "wait 1";
		}
		yield return "click 668 452";
		yield return "wait 1";
		yield return "click 719 467";
		yield return "wait 1";
	}

	public static IEnumerable<string> Repeat(int p_times, params string[] p_commands)
	{
		for (int i = 0; i < p_times; i++)
			foreach (string command in p_commands)
				yield return command;
	}

	public readonly List<string> lines = new List<string>();

	public static Play Run(IEnumerable<string> p_commands, params string[] p_arguments)
	{
		ProcessStartInfo start = new ProcessStartInfo(System.Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
		foreach (string argument in p_arguments)
			start.ArgumentList.Add(argument);
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.UseShellExecute = false;
		Play play = new Play();
		using (Process process = Process.Start(start))
		{
			process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (play.lines) play.lines.Add(e.Data); };
			process.BeginOutputReadLine();
			foreach (string command in p_commands)
				process.StandardInput.WriteLine(command);
			process.StandardInput.WriteLine("quit");
			process.StandardInput.Close();
			process.WaitForExit();
		}
		return play;
	}

	/// <summary>
	/// Each state the script printed, as its lines.
	/// </summary>
	public List<List<string>> States()
	{
		return Blocks("state ", "end state");
	}

	/// <summary>
	/// Each screen the script printed, as its lines.
	/// </summary>
	public List<List<string>> Screens()
	{
		return Blocks(null, "end screen");
	}

	List<List<string>> Blocks(string p_start, string p_end)
	{
		List<List<string>> blocks = new List<List<string>>();
		List<string> block = null;
		foreach (string line in lines)
		{
			if (p_start != null ? line.StartsWith(p_start) : block == null && (line.StartsWith("texture ") || line.StartsWith("label ")))
				block = new List<string>();
			if (block == null)
				continue;
			if (line == p_end)
			{
				blocks.Add(block);
				block = null;
			}
			else
				block.Add(line);
		}
		return blocks;
	}

	public static string Line(List<string> p_block, string p_start)
	{
		return p_block.FirstOrDefault(l => l.StartsWith(p_start));
	}

	/// <summary>
	/// The number after a word on a line, as in "energy 0.80".
	/// </summary>
	public static float Value(string p_line, string p_word)
	{
		Match m = Regex.Match(p_line, @"\b" + Regex.Escape(p_word) + @" (-?[0-9.]+)");
		return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The position printed on a line, as in "position (1.0, 0.0, -5.0)".
	/// </summary>
	public static float[] Position(string p_line)
	{
		Match m = Regex.Match(p_line, @"position \((-?[0-9.]+), (-?[0-9.]+), (-?[0-9.]+)\)");
		return new[] { 1, 2, 3 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>
	/// The width of a drawn texture, as in "texture lifebar (x:105, y:46, width:13, height:32)".
	/// </summary>
	public static float Width(List<string> p_screen, string p_texture)
	{
		string line = Line(p_screen, "texture " + p_texture + " ");
		return float.Parse(Regex.Match(line, @"width:(-?[0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}
}
