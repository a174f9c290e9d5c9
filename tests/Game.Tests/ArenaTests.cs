/*
 * Drives the host game process through Play with typed command scripts that start from the title
 * screen via Play.Menu, then asserts on the printed state and screen blocks. Most tests run a
 * whole script with Play.Run and afterwards read States() and Screens(). The indices into those
 * lists follow the order of the "state" and "screen" commands in the script. When the next command
 * depends on what the game shows, a test keeps a live Play instead. It sends commands with Do,
 * reads State or Screen directly and calls Quit itself.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The arena's play: the menu, the hero's moves, attacks and special, the robots' blows, the help
/// and sound buttons, and death and playing again, each played from the title screen through the host.
/// </summary>
public class ArenaTests
{
	/// <summary>
	/// Appends the test's own commands after a prefix, usually the menu sequence, without
	/// enumerating either.
	/// </summary>
	static IEnumerable<string> Script(IEnumerable<string> p_first, params string[] p_then)
	{
		return p_first.Concat(p_then);
	}

	[Fact]
	public void MenuLeadsToPlayWithTheChosenHero()
	{
		// States()[0] is read right after the menu's last wait, and States()[1] one second later,
		// by which time exactly two ROBOT1 enemies are listed.
		Play play = Play.Run(Script(Play.Menu(), "state", "screen", "wait 1", "state"));
		List<string> state = play.States()[0];
		Assert.StartsWith("state IN_GAME", state[0]);
		// Play.Menu() defaults to p_superboy true, so the hero line must name HeroSuperBoy.
		Assert.StartsWith("hero HeroSuperBoy ", Play.Line(state, "hero "));
		// The last screen must show the HUD's lifebar and face textures and no longer the
		// tela_inicial texture.
		List<string> hud = play.Screens().Last();
		Assert.NotNull(Play.Line(hud, "texture lifebar "));
		Assert.NotNull(Play.Line(hud, "texture superboy_face "));
		Assert.Null(Play.Line(hud, "texture tela_inicial "));
		Assert.Equal(2, play.States()[1].Count(l => l.StartsWith("enemy ROBOT1 ")));
	}

	[Fact]
	public void HeroRunsOnTheAxesAndEvadesOnADoubleTap()
	{
		// Holding Horizontal at 1 for half a second runs, and releasing it idles. Two LeftArrow
		// taps 0.05 s apart make the double tap that starts the evade, and 0.6 s later the hero is
		// idle again.
		Play play = Play.Run(Script(Play.Menu(),
			"down Horizontal 1", "wait 0.5", "state", "up Horizontal", "wait 0.3", "state",
			"tap LeftArrow", "wait 0.05", "tap LeftArrow", "state", "wait 0.6", "state"));
		List<List<string>> states = play.States();
		string run = Play.Line(states[0], "hero "), idle = Play.Line(states[1], "hero ");
		string evade = Play.Line(states[2], "hero "), after = Play.Line(states[3], "hero ");
		Assert.Contains("action RUN", run);
		// Index 0 of Position is x; half a second of running must carry the hero past x 1.
		Assert.True(Play.Position(run)[0] > 1f);
		Assert.Contains("action IDLE", idle);
		Assert.Contains("action EVADE", evade);
		Assert.Contains("action IDLE", after);
		// Between the evade read and the idle read the hero must have moved more than 2 units
		// toward larger x.
		Assert.True(Play.Position(after)[0] > Play.Position(evade)[0] + 2f);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AttacksHitRobotsAndKillsScore(bool p_superboy)
	{
		// Script order: wait 3 for robots to arrive, attack_2 then state (states[0]), fire_attack
		// then state (states[1]), twenty reads 0.05 s apart (states[2] to states[21]), twelve
		// attack_1 taps each followed by a state, then one screen.
		Play play = Play.Run(Script(Play.Menu(p_superboy), "wait 3",
			"tap attack_2", "state", "wait 0.6", "tap fire_attack", "state")
			.Concat(Play.Repeat(20, "wait 0.05", "state")).Concat(Play.Repeat(12, "tap attack_1", "wait 0.45", "state")).Concat(new[] { "screen" }));
		List<List<string>> states = play.States();
		Assert.Contains("action ATTACK", Play.Line(states[0], "hero "));
		Assert.Contains("action ATTACK", Play.Line(states[1], "hero "));
		// The fireball reaches a robot that nothing else has touched, and leaves one hit effect and
		// one effect of its own destruction.
		Assert.All(states[1].Where(l => l.StartsWith("enemy ")), l => Assert.Equal(1f, Play.Value(l, "energy")));
		// Only the twenty quick reads after the fireball are searched, for the first state where
		// any enemy has lost energy.
		List<string> hit = states.Skip(2).Take(20).FirstOrDefault(s => s.Any(l => l.StartsWith("enemy ") && Play.Value(l, "energy") < 1f));
		Assert.NotNull(hit);
		Assert.Equal(2f, Play.Value(Play.Line(hit, "effects "), "effects"));
		// Somewhere in the run a robot must be hurt but still alive, with energy strictly between
		// 0 and 1.
		Assert.Contains(states, s => s.Any(l => l.StartsWith("enemy ") && Play.Value(l, "energy") < 1f && Play.Value(l, "energy") > 0f));
		List<string> last = states.Last();
		int score = (int)Play.Value(Play.Line(last, "score "), "score");
		// Score rises in steps of ten per factor, as ScoreManager gives 30 for 3, so any kill
		// leaves a nonzero multiple of 10.
		Assert.True(score >= 10 && score % 10 == 0);
		// The number after "left" on the level line must have dropped below 5 by the end.
		Assert.True(Play.Value(Play.Line(last, "level "), "left") < 5);
		Assert.True(Play.Value(Play.Line(last, "hero "), "special") >= 0.05f);
		List<string> hud = play.Screens().Last();
		// The HUD label pads the score to six digits, so a score of 30 must appear as "000030".
		Assert.NotNull(Play.Line(hud, "label \"" + score.ToString("000000") + "\""));
	}

	[Fact]
	public void SpaceWithAFullBarRunsTheSpecial()
	{
		// A live Play is kept because the fight loop has to read the state between its steps.
		Play play = new Play().Do(Play.Menu());
		// Fight runs toward the nearest robot and taps attack_1 about every 0.3 s of play, for up
		// to 300 s, until the bar reads at least 0.99.
		List<string> full = play.Fight(300, s => Play.Value(Play.Line(s, "hero "), "special") >= 0.99f);
		// The special starts from standing or running, so the last attack is let finish first.
		for (int i = 0; i < 20 && !Play.Line(play.State(), "hero ").Contains("action IDLE"); i++)
			play.Do("wait 0.1");
		play.Do("tap Space");
		List<string> special = play.State();
		play.Do("wait 0.5");
		List<string> slow = play.State();
		play.Quit();
		// Although the loop stops at 0.99, the bar must print as exactly 1.
		Assert.Equal(1f, Play.Value(Play.Line(full, "hero "), "special"));
		Assert.Contains("action SPECIAL", Play.Line(special, "hero "));
		// Starting the special empties the bar to 0, and half a second later the first state line
		// shows a timeScale below 1.
		Assert.Equal(0f, Play.Value(Play.Line(special, "hero "), "special"));
		Assert.True(Play.Value(slow[0], "timeScale") < 1f);
	}

	[Fact]
	public void RobotsReachAndHitTheHero()
	{
		// Twelve seconds without input gives the robots time to reach and hit the hero.
		Play play = Play.Run(Script(Play.Menu(), "wait 12", "state", "screen"));
		float energy = Play.Value(Play.Line(play.States()[0], "hero "), "energy");
		Assert.True(energy < 1f && energy > 0f);
		// The full lifebar is 32 wide. With energy 0.75 the bar must be at least 0.75 × 32 − 0.5 =
		// 23.5 and below 32, and the 0.5 allows for rounding.
		float bar = Play.Width(play.Screens().Last(), "lifebar");
		Assert.True(bar < 32f && bar >= energy * 32f - 0.5f);
	}

	[Fact]
	public void HelpWindowPausesAndClosingResumes()
	{
		// The click at 815,30 opens the help window and the one at 1135,301 closes it. States[0]
		// and states[1] are two seconds apart while it is open, and states[2] is one second after
		// closing.
		Play play = Play.Run(Script(Play.Menu(), "wait 2", "click 815 30", "state", "wait 2", "state", "screen",
			"click 1135 301", "wait 1", "state", "screen"));
		List<List<string>> states = play.States();
		Assert.Contains(" paused", states[0][0]);
		// While paused the enemy lines stay identical over two seconds, so nothing moved.
		Assert.Equal(states[0].Where(l => l.StartsWith("enemy ")), states[1].Where(l => l.StartsWith("enemy ")));
		Assert.NotNull(Play.Line(play.Screens()[0], "texture window_fundo "));
		Assert.DoesNotContain(" paused", states[2][0]);
		Assert.NotEqual(states[1].Where(l => l.StartsWith("enemy ")), states[2].Where(l => l.StartsWith("enemy ")));
		Assert.Null(Play.Line(play.Screens()[1], "texture window_fundo "));
	}

	[Fact]
	public void QuestionButtonOpensAndClosesThePanelAndSoundButtonMutes()
	{
		// Each click at 30,30 toggles the question panel, and each click at 75,30 toggles the
		// sound.
		Play play = Play.Run(Script(Play.Menu(), "click 30 30", "wait 1", "state", "screen",
			"click 30 30", "wait 2", "state", "screen", "click 75 30", "state", "click 75 30", "state"));
		List<List<string>> states = play.States();
		// While the panel is open, time is slowed to 0.0001 rather than stopped. It returns to 1
		// once the panel is closed.
		Assert.Contains("timeScale 0.0001", states[0][0]);
		Assert.NotNull(Play.Line(play.Screens()[0], "texture janela_dinamica_background "));
		Assert.Contains("timeScale 1", states[1][0]);
		Assert.Null(Play.Line(play.Screens()[1], "texture janela_dinamica_background "));
		// The first sound click turns the sound line to "sound off" and the second back to "sound
		// on".
		Assert.Equal("sound off", Play.Line(states[2], "sound "));
		Assert.Equal("sound on", Play.Line(states[3], "sound "));
	}

	[Fact]
	public void DeathEndsTheGameAndPlayAgainRestartsWithTheSameHero()
	{
		// A live Play is kept because the loop must watch for the end state.
		Play play = new Play().Do(Play.Menu());
		List<string> dead = play.State();
		// Up to 60 reads, two seconds apart, give about two minutes of idle play for the robots to
		// kill the hero.
		for (int i = 0; i < 60 && !dead[0].StartsWith("state END"); i++)
		{
			play.Do("wait 2");
			dead = play.State();
		}
		// The end screen is read three seconds after death, then the play-again click is followed
		// by one second before the next state.
		play.Do("wait 3");
		List<string> screen = play.Screen();
		play.Do("click 798 597", "wait 1");
		List<string> again = play.State();
		play.Quit();
		Assert.StartsWith("state END", dead[0]);
		Assert.Contains("action DEAD", Play.Line(dead, "hero "));
		int score = (int)Play.Value(Play.Line(dead, "score "), "score");
		// play.lines holds every printed line, including those collected by Quit. The achievement
		// line must carry the same score as the dead state.
		Assert.Contains("Achievement stat " + con.aquiris.achievement.ArenaChampion + " = " + score, play.lines);
		Assert.NotNull(Play.Line(screen, "label \"SCORE     " + score.ToString("000000") + "\""));
		Assert.StartsWith("state IN_GAME", again[0]);
		// Playing again keeps the hero chosen before, here HeroSuperBoy, and starts it at full
		// energy.
		Assert.StartsWith("hero HeroSuperBoy ", Play.Line(again, "hero "));
		Assert.Equal(1f, Play.Value(Play.Line(again, "hero "), "energy"));
	}
}
