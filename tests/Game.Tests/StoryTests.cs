/*
 * Drives the game through a Play host and asserts on the text lines that its State and Screen
 * calls return, where each line starts with a kind such as "hero ", "enemy TROLL " or "camera ".
 * Each test starts a session, then advances it by waiting, fighting or steering with axis input.
 * Per-poll callbacks gather what the test sees into local sets or flags, and the test quits before
 * asserting on that history. Until and Fight both stop at a deadline or a done predicate, so a
 * test checks the returned state rather than assuming the condition was met.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The later levels, the cut-scenes, pick-ups, cameras and effects, and the demo scene,
/// each played through the host; the tests react to what the state shows, as a player would.
/// </summary>
public class StoryTests
{
	static string Intention(string p_enemy)
	{
		// The third space-separated word of an enemy line, e.g. "enemy TROLL FALL_A ..." gives
		// "FALL_A"; a null line or one with fewer than three words throws.
		return p_enemy.Split(' ')[2];
	}

	static float Energy(List<string> p_state)
	{
		return Play.Value(Play.Line(p_state, "hero "), "energy");
	}

	static bool AtLevel(List<string> p_state, int p_level)
	{
		// Uses at-or-beyond rather than equality, so a test still passes if play has already moved
		// past p_level.
		return Play.Value(Play.Line(p_state, "level "), "level") >= p_level;
	}

	/// <summary>
	/// Polls the state every p_step seconds until p_done or p_seconds have passed.
	/// </summary>
	static List<string> Until(Play p_play, float p_seconds, Func<List<string>, bool> p_done, Action<List<string>> p_each = null, float p_step = 0.25f)
	{
		List<string> state = p_play.State();
		// The done check comes before each wait, so an already-met condition returns at once with
		// no time passed; 30 seconds at a 0.1 step allows about 300 waits.
		for (float t = 0f; t < p_seconds && !p_done(state); t += p_step)
		{
			p_play.Do("wait " + p_step);
			state = p_play.State();
			// The callback sees each new state after a wait, but not the initial one.
			if (p_each != null)
				p_each(state);
		}
		return state;
	}

	[Fact]
	public void TrollsFallInChasePunchAndDie()
	{
		Play play = new Play().Do(Play.Menu());
		List<string> state = play.Fight(300, s => s.Any(l => l.StartsWith("enemy TROLL ")));
		string troll = Play.Line(state, "enemy TROLL ");
		Assert.Equal("FALL_A", Intention(troll));
		// The troll must first appear falling in, within 1.5 units of (-10, 0, -10).
		Assert.True(Play.Distance(Play.Position(troll), new[] { -10f, 0f, -10f }) < 1.5f);
		HashSet<string> seen = new HashSet<string>();
		float energy = Energy(state);
		// smashing holds whether the previous poll showed a SMASH_ intention, so a hit whose
		// energy loss shows one poll later still counts.
		bool smashing = false, smashed = false;
		Action<List<string>> note = s =>
		{
			foreach (string l in s.Where(l => l.StartsWith("enemy TROLL ")))
				seen.Add(Intention(l));
			// A smash lands when the hero loses energy while the troll is smashing, or just was.
			bool now = (Play.Line(s, "enemy TROLL ") ?? "").Contains(" SMASH_");
			// E.g. energy 1.0 on the last poll while smashing, then 0.9 now with the troll in
			// CHASE: the drop still marks a smash.
			smashed |= Energy(s) < energy && (now || smashing);
			smashing = now;
			// Energy is updated only after the comparison, so each poll compares against the one
			// just before it.
			energy = Energy(s);
		};
		// The hero waits for the troll, which falls in, comes and strikes, from afar with a smash.
		state = Until(play, 30, s => smashed, note, 0.1f);
		Assert.True(smashed);
		// Done needs DEAD to have been seen and the troll line to be gone, so the removal after
		// death is checked too.
		state = play.Fight(120, s => seen.Contains("DEAD") && Play.Line(s, "enemy TROLL ") == null, "TROLL", note);
		play.Quit();
		Assert.Subset(seen, new HashSet<string> { "FALL_B", "CHASE", "HIT", "DEAD" });
		Assert.Null(Play.Line(state, "enemy TROLL "));
	}

	[Fact]
	public void BossEntersChargesFallsLeavesThroughTheDoorAndReturnsByScore()
	{
		Play play = new Play().Do(Play.Menu());
		HashSet<string> scene = new HashSet<string>();
		// The first state line carries the pause flag; camera and door lines are collected only
		// while paused, which covers the boss's entry scene.
		List<string> state = play.Fight(300, s => Play.Line(s, "enemy AGREGOR ") != null && !s[0].Contains("paused"), null, s =>
		{
			if (s[0].Contains("paused"))
				scene.UnionWith(s.Where(l => l.StartsWith("cameras ") || l.StartsWith("door BossDoor ")));
		});
		Assert.Contains(scene, l => l.Contains(" BossDoorCamera"));
		Assert.Contains("door BossDoor open", scene);

		HashSet<string> seen = new HashSet<string>(), heroSeen = new HashSet<string>();
		// score holds the previous poll's score, and outScore stays -1 until the boss first shows
		// GO_OUT; jump is the score gained on that one poll.
		int score = 0, outScore = -1, jump = 0;
		float outBar = 0f;
		bool doorOpened = false, gone = false;
		Action<List<string>> note = s =>
		{
			string boss = Play.Line(s, "enemy AGREGOR ");
			int now = (int)Play.Value(Play.Line(s, "score "), "score");
			// Records the fourth word of the hero line, the hero's own intention.
			heroSeen.Add(Play.Line(s, "hero ").Split(' ')[3]);
			if (boss != null)
				seen.Add(Intention(boss));
			// The outScore < 0 test makes this capture happen only once, on the first GO_OUT poll.
			if (boss != null && Intention(boss) == "GO_OUT" && outScore < 0)
			{
				outScore = now;
				jump = now - score;
				outBar = Play.Value(boss, "lifebar");
			}
			// Door and disappearance are counted only after the boss has started leaving.
			doorOpened |= outScore >= 0 && s.Contains("door BossDoor open");
			gone |= outScore >= 0 && boss == null;
			score = now;
		};
		// The hero fights the robots while the boss charges, into the hero or a wall, and taunts;
		// then the boss until it leaves; then the robots until the score brings it back.
		state = play.Fight(300, s => seen.Contains("TAUNT") && seen.Contains("STUN"), "ROBOT1", note);
		// Second phase: fight the boss itself until it starts leaving.
		state = play.Fight(300, s => outScore >= 0, "AGREGOR", note);
		// Third phase: fight robots until the boss has gone and then reappeared.
		state = play.Fight(600, s => gone && Play.Line(s, "enemy AGREGOR ") != null, "ROBOT1", note);
		play.Quit();
		Assert.Subset(seen, new HashSet<string> { "CHASE", "CHARGER", "STUN", "CHARGER_HIT", "TAUNT", "FOOT_STOMP", "SLAP" });
		Assert.Contains("HIT_CHARGER", heroSeen);
		// The boss leaves with more than 0.15 of its lifebar, and it returns with 10 energy after
		// the score has risen by over 1700.
		Assert.True(outBar > 0.15f);
		Assert.True(jump >= 300);
		Assert.True(doorOpened && gone);
		Assert.Equal(10f, Play.Value(Play.Line(state, "enemy AGREGOR "), "energy"));
		Assert.True(score > outScore + 1700);
	}

	[Fact]
	public void KillQuotaMovesToTheNextLevelAndTheHeroLevelsUp()
	{
		Play play = new Play().Do(Play.Menu());
		List<string> levels = new List<string>();
		// Every poll's level line is recorded, so the index check below proves that the level 1
		// quota was shown before the level 2 quota.
		List<string> state = play.Fight(300, s => Play.Value(Play.Line(s, "hero "), "level") >= 2f, null,
			s => levels.Add(Play.Line(s, "level ")));
		List<string> screen = play.Screen();
		play.Quit();
		Assert.Contains("level 1 kills left 3", levels);
		Assert.Contains("level 2 kills left 3", levels);
		Assert.True(levels.IndexOf("level 1 kills left 3") < levels.IndexOf("level 2 kills left 3"));
		Assert.NotNull(Play.Line(screen, "label \"LEVEL 02\""));
		Assert.True(Play.Value(Play.Line(screen, "texture newcombo_texto "), "alpha") > 0f);
		// play.lines is the host's output log, which is checked here for achievement stats.
		Assert.Contains("Achievement stat 202 = 2", play.lines);
		Assert.Contains("Achievement stat 205 = 2", play.lines);
	}

	[Fact]
	public void LabCutScenePausesOpensTheLabAndResumesAndYPlaysTheEntrance()
	{
		Play play = new Play().Do(Play.Menu());
		// Fights until the game pauses, which must happen at level 2 or later.
		List<string> state = play.Fight(300, s => s[0].Contains("paused"));
		Assert.True(AtLevel(state, 2));
		HashSet<string> seen = new HashSet<string>();
		// Every line seen during the pause is kept, so cameras that were active only briefly are
		// still found.
		state = Until(play, 30, s => !s[0].Contains("paused"), s => seen.UnionWith(s));
		Assert.Contains(seen, l => l.StartsWith("cameras LockCamera"));
		Assert.Contains(seen, l => l.Contains(" CapsuleCamera"));
		Assert.Contains("door LabDoor open", state);
		Assert.All(state.Where(l => l.StartsWith("capsule ")), l => Assert.True(Play.Position(l)[1] > 3f));
		Assert.StartsWith("cameras gamePlayCamera", Play.Line(state, "cameras "));

		// Tapping Y in play starts the entrance: its camera and door appear within 0.5 s, and 8 s
		// later the hero stands at the entrance point.
		play.Do("tap Y", "wait 0.5");
		state = play.State();
		Assert.Contains(" EntranceCamera", Play.Line(state, "cameras "));
		Assert.Contains("door EntranceDoor open", state);
		play.Do("wait 8");
		state = play.State();
		play.Quit();
		float[] hero = Play.Position(Play.Line(state, "hero "));
		Assert.True(Play.Distance(hero, new[] { -0.45f, 0f, 9.62f }) < 0.5f);
		Assert.DoesNotContain(" EntranceCamera", Play.Line(state, "cameras "));
	}

	[Fact]
	public void RobotDropsAPotionWhenTheHeroIsLowAndItHealsAndRespawns()
	{
		Play play = new Play().Do(Play.Menu());
		// Waits without fighting until the hero's energy is below 0.4, the low state the drop
		// depends on.
		List<string> state = Until(play, 120, s => Energy(s) < 0.4f, null, 1f);
		// A dropped potion is told apart from the placed pickup at (-12, 0, -12) by a height above
		// 0.5.
		Func<List<string>, string> dropped = s => s.FirstOrDefault(l => l.StartsWith("pickup ") && Play.Position(l)[1] > 0.5f);
		state = play.Fight(200, s => dropped(s) != null);
		float before = Energy(state);
		// Counts placed pickups at that spot now, so the respawn can be shown as exactly one more.
		int placed = state.Count(l => l.StartsWith("pickup (-12.0, 0.0, -12.0)"));
		bool glow = false;
		// Steers straight at the potion for up to 100 tenth-second steps until it is gone; the
		// 0.01 floor on d avoids dividing by zero when the hero is on top of it.
		for (int i = 0; i < 100 && dropped(state) != null; i++)
		{
			float[] hero = Play.Position(Play.Line(state, "hero ")), potion = Play.Position(dropped(state));
			float dx = potion[0] - hero[0], dz = potion[2] - hero[2], d = Math.Max(0.01f, Play.Distance(hero, potion));
			play.Do(Play.Axes(dx / d, dz / d)).Do("wait 0.1");
			state = play.State();
			glow |= state.Contains("glow on");
		}
		// Releases the stick so the hero stops before energy is compared.
		play.Do(Play.Axes(0f, 0f));
		Assert.True(Energy(state) > before);
		Assert.True(glow);
		Assert.Contains("Achievement stat " + con.aquiris.achievement.PotionFan + " = 1", play.lines);
		// Waits up to 12 s for the placed pickup to respawn.
		state = Until(play, 12, s => s.Count(l => l.StartsWith("pickup (-12.0, 0.0, -12.0)")) > placed, null, 1f);
		play.Quit();
		Assert.Equal(placed + 1, state.Count(l => l.StartsWith("pickup (-12.0, 0.0, -12.0)")));
	}

	[Fact]
	public void ArenaCameraFollowsIsPulledByTheForceFieldAndShakes()
	{
		Play play = new Play().Do(Play.Menu()).Do("wait 1");
		float[] start = Play.Position(Play.Line(play.State(), "camera "));
		// Holding right for 1.5 s must carry the hero past x 5, with the camera staying within 1.5
		// of the hero's x while rising over 2 and moving back over 1 in z.
		play.Do("down Horizontal 1", "wait 1.5", "up Horizontal", "wait 1");
		List<string> state = play.State();
		float[] hero = Play.Position(Play.Line(state, "hero ")), moved = Play.Position(Play.Line(state, "camera "));
		Assert.True(hero[0] > 5f);
		Assert.True(Math.Abs(moved[0] - hero[0]) < 1.5f);
		Assert.True(moved[1] > start[1] + 2f && moved[2] < start[2] - 1f);
		// A non-zero camera roll during a fight is taken as the shake.
		state = play.Fight(30, s => Play.Value(Play.Line(s, "camera "), "roll") != 0f);
		play.Quit();
		Assert.NotEqual(0f, Play.Value(Play.Line(state, "camera "), "roll"));
	}

	[Fact]
	public void EffectsRunWithoutErrors()
	{
		Play play = new Play().Do("wait 0.05");
		// Read 0.05 s after start, the flare alpha must lie strictly between 0 and 1, and it must
		// reach 1 by the end.
		float firstFlare = Play.Value(Play.Line(play.State(), "flare "), "alpha");
		play.Do(Play.Menu());
		List<string> state = play.State();
		// Steers toward (12, -12) for up to 60 steps until the hole light turns on; it must then
		// be off 2.5 s later.
		for (int i = 0; i < 60 && Play.Line(state, "hole light on") == null; i++)
		{
			float[] hero = Play.Position(Play.Line(state, "hero "));
			float dx = 12f - hero[0], dz = -12f - hero[2], d = Math.Max(0.01f, (float)Math.Sqrt(dx * dx + dz * dz));
			play.Do(Play.Axes(dx / d, dz / d)).Do("wait 0.1");
			state = play.State();
		}
		play.Do(Play.Axes(0f, 0f));
		Assert.NotNull(Play.Line(state, "hole light on"));
		play.Do("wait 2.5");
		Assert.NotNull(Play.Line(play.State(), "hole light off"));

		int mostEffects = 0;
		bool ended = false;
		// A done predicate that is always false runs the full 8 seconds, checking every poll.
		state = play.Fight(8, s => false, null, s =>
		{
			int effects = (int)Play.Value(Play.Line(s, "effects "), "effects");
			// ended becomes true once the effect count drops below its running peak, meaning some
			// effect finished.
			ended |= mostEffects > 0 && effects < mostEffects;
			mostEffects = Math.Max(mostEffects, effects);
			Assert.True(Play.Value(Play.Line(s, "billboard "), "camera") < 1f);
			float[] hero = Play.Position(Play.Line(s, "hero ")), shadow = Play.Position(Play.Line(s, "shadow "));
			// The shadow must stay within 0.15 of the hero and below a height of 0.2.
			Assert.True(Play.Distance(hero, shadow) < 0.15f && shadow[1] < 0.2f);
		});
		play.Quit();
		Assert.True(firstFlare > 0f && firstFlare < 1f);
		Assert.Equal(1f, Play.Value(Play.Line(state, "flare "), "alpha"));
		Assert.True(mostEffects > 0 && ended);
		Assert.DoesNotContain(play.lines, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void DemoSceneMovesTheDollyTurnsTheCubeWalksThePathsAndLogsTheKey()
	{
		Play play = new Play("demo").Do("wait 0.5");
		List<string> start = play.State();
		// Holds both axes for 2 s, then holds Space for 0.1 s so the down, hold and up logs all
		// appear.
		play.Do("down Vertical 1", "down Horizontal 1", "wait 2", "up Vertical", "up Horizontal",
			"down Space", "wait 0.1", "up Space", "wait 0.05");
		List<string> state = play.State();
		List<string> screen = play.Screen();
		// On past the second node and back to the first.
		play.Do("down Horizontal 1", "wait 6", "down Horizontal -1", "wait 8", "up Horizontal");
		List<string> back = play.State();
		play.Quit();
		Assert.True(Play.Position(Play.Line(back, "path LINEAR "))[2] < 1f);
		// The dolly must have moved 10 in z, compared to one decimal place.
		Assert.Equal(10f, Play.Position(Play.Line(state, "dolly "))[2] - Play.Position(Play.Line(start, "dolly "))[2], 1);
		Assert.NotEqual(Play.Line(start, "cube "), Play.Line(state, "cube "));
		Assert.True(Play.Distance(Play.Position(Play.Line(state, "path CATMULL_ROM ")), Play.Position(Play.Line(start, "path CATMULL_ROM "))) > 1f);
		Assert.True(Play.Position(Play.Line(state, "path LINEAR "))[2] > 1f);
		Assert.Contains(play.lines, l => l.StartsWith("Log: inputDown Key[Space]> "));
		Assert.Contains(play.lines, l => l.StartsWith("Log: inputHold Key[Space]> "));
		Assert.Contains(play.lines, l => l.StartsWith("Log: inputUp Key[Space]> "));
		Assert.NotNull(Play.Line(screen, "label \"Use the WASD keys  to move\""));
		Assert.NotNull(Play.Line(screen, "texture (unnamed) "));
	}
}
