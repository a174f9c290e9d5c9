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

	Process _process;

	/// <summary>
	/// Starts the host; commands are then sent one by one with Do, State and Screen.
	/// </summary>
	public Play(params string[] p_arguments)
	{
		ProcessStartInfo start = new ProcessStartInfo(System.Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
		foreach (string argument in p_arguments)
			start.ArgumentList.Add(argument);
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.UseShellExecute = false;
		_process = Process.Start(start);
	}

	public Play Do(IEnumerable<string> p_commands)
	{
		foreach (string command in p_commands)
			_process.StandardInput.WriteLine(command);
		return this;
	}

	public Play Do(params string[] p_commands) { return Do((IEnumerable<string>)p_commands); }

	/// <summary>
	/// Sends the command and reads what it prints up to the line that ends it, keeping every line.
	/// </summary>
	List<string> Read(string p_command, string p_end)
	{
		_process.StandardInput.WriteLine(p_command);
		_process.StandardInput.Flush();
		List<string> block = new List<string>();
		string line;
		while ((line = _process.StandardOutput.ReadLine()) != null && line != p_end)
		{
			lines.Add(line);
			block.Add(line);
		}
		lines.Add(p_end);
		return block;
	}

	/// <summary>
	/// The state now, from its "state" line on.
	/// </summary>
	public List<string> State()
	{
		List<string> block = Read("state", "end state");
		return block.Skip(block.FindIndex(l => l.StartsWith("state "))).ToList();
	}

	public List<string> Screen()
	{
		return Read("screen", "end screen").Where(l => l.StartsWith("texture ") || l.StartsWith("label ")).ToList();
	}

	/// <summary>
	/// Fights as a player would: each step runs toward the nearest enemy (of the type, if given)
	/// and attacks, until the state satisfies p_done or p_seconds of play have passed. The last
	/// state is returned; p_each sees every state on the way.
	/// </summary>
	public List<string> Fight(float p_seconds, Func<List<string>, bool> p_done, string p_type = null, Action<List<string>> p_each = null)
	{
		List<string> state = State();
		for (float t = 0f; t < p_seconds && !p_done(state); t += 0.3f)
		{
			float[] hero = Position(Line(state, "hero "));
			// Enemies outside the arena's walls (behind the boss's door) are left alone.
			string target = state.Where(l => l.StartsWith("enemy " + (p_type ?? "")) && Math.Abs(Position(l)[0]) < 14.5f && Math.Abs(Position(l)[2]) < 14.5f)
				.OrderBy(l => Distance(Position(l), hero)).FirstOrDefault();
			if (target != null)
			{
				float[] enemy = Position(target);
				float dx = enemy[0] - hero[0], dz = enemy[2] - hero[2], d = Math.Max(0.01f, (float)Math.Sqrt(dx * dx + dz * dz));
				Do(Axes(dx / d, dz / d));
			}
			Do("tap attack_1", "wait 0.28");
			state = State();
			if (p_each != null)
				p_each(state);
		}
		Do(Axes(0f, 0f));
		return state;
	}

	public static string[] Axes(float p_x, float p_z)
	{
		return new[] { "down Horizontal " + p_x.ToString("F2", CultureInfo.InvariantCulture), "down Vertical " + p_z.ToString("F2", CultureInfo.InvariantCulture) };
	}

	public static float Distance(float[] p_a, float[] p_b)
	{
		float dx = p_a[0] - p_b[0], dz = p_a[2] - p_b[2];
		return (float)Math.Sqrt(dx * dx + dz * dz);
	}

	/// <summary>
	/// Quits and keeps the rest of what was printed.
	/// </summary>
	public Play Quit()
	{
		_process.StandardInput.WriteLine("quit");
		_process.StandardInput.Close();
		string line;
		while ((line = _process.StandardOutput.ReadLine()) != null)
			lines.Add(line);
		_process.WaitForExit();
		return this;
	}

	/// <summary>
	/// Runs a whole script and quits.
	/// </summary>
	public static Play Run(IEnumerable<string> p_commands, params string[] p_arguments)
	{
		return new Play(p_arguments).Do(p_commands).Quit();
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
	/// The position printed on a line, as in "position (1.0, 0.0, -5.0)" or "shadow (1.0, 0.1, 2.0)".
	/// </summary>
	public static float[] Position(string p_line)
	{
		Match m = Regex.Match(p_line, @"\((-?[0-9.]+), (-?[0-9.]+), (-?[0-9.]+)\)");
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
