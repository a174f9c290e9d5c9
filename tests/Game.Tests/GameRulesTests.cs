/*
 * Tests game components directly in the in-process engine rather than through the host. Each test
 * calls Frames.Load first to rebuild the framework scene, reset the time scale and cancel tweens.
 * It then builds its objects by hand and either steps frames or calls methods directly before
 * asserting. Engine's static hooks such as log and frameTime are shared by all tests, so a test
 * that changes one restores it in finally. Test parallelization is switched off for the assembly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the game's own code that play rests on: the evade's double tap, the enemies' path
/// finding, the force fields, the lab door, root motion, the music's fades, and what the text and
/// asset lookups answer when a name is missing.
/// </summary>
public class GameRulesTests
{
	[Fact]
	public void DoubleTapCountsOnlyWithinTheDelay()
	{
		Frames.Load();
		// A combo of two LeftArrow presses that must fall within 0.2 s of each other.
		KeyCombo combo = new KeyCombo(KeyCode.LeftArrow, 2, 0.2f);
		// Sets the key for the given number of frames, stepping one frame at a time, and reports
		// whether Update fired on any of them.
		Func<bool, int, bool> press = (p_down, p_frames) =>
		{
			bool fired = false;
			Engine.SetKey(KeyCode.LeftArrow, p_down);
			for (int i = 0; i < p_frames; i++)
			{
				Frames.Step();
				fired |= combo.Update();
			}
			return fired;
		};
		// At 1/60 s a frame, the second press comes 5 frames (about 0.08 s) after the first and
		// fires. A third press right after only starts a new pair. A press after 20 released
		// frames (about 0.33 s) is past the delay and does not fire.
		Assert.False(press(true, 1));
		Assert.False(press(false, 5));
		Assert.True(press(true, 1));
		Assert.False(press(false, 5));
		Assert.False(press(true, 1));
		Assert.False(press(false, 20));
		Assert.False(press(true, 1));
		// Leaves LeftArrow released when the test ends.
		press(false, 1);
	}

	/// <summary>
	/// Connections are one-way lists, so a test adds both directions where the path must go back.
	/// </summary>
	static NavArea Area(float p_x, float p_z = 0f)
	{
		GameObject go = new GameObject("Area");
		go.transform.position = new Vector3(p_x, 0f, p_z);
		NavArea area = go.AddComponent<NavArea>();
		area.connections = new List<NavArea>();
		return area;
	}

	[Fact]
	public void PathRunsFromTheGoalBackToTheStartOrIsNull()
	{
		Frames.Load();
		NavArea a = Area(0f), b = Area(10f), c = Area(20f), island = Area(40f);
		a.connections.Add(b);
		b.connections.Add(a);
		b.connections.Add(c);
		c.connections.Add(b);
		PathFinding finder = new PathFinding();
		// Find lists the path from the goal back to the start. When start equals goal the path is
		// that one area, and an unreachable goal or a null start gives null.
		Assert.Equal(new[] { c, b, a }, finder.Find(a, c));
		Assert.Equal(new[] { a }, finder.Find(a, a));
		Assert.Null(finder.Find(a, island));
		Assert.Null(finder.Find(null, a));
		// Of two routes the shorter wins, though its middle area lies farther from the goal.
		NavArea start = Area(0f), nearGoal = Area(10f, 5f), shortCut = Area(3f, -4f), goal = Area(10f);
		// Via nearGoal the route is about 11.18 + 5 = 16.18, and via shortCut it is 5 + 8.06 =
		// 13.06. This holds even though shortCut lies 8.06 from the goal against nearGoal's 5.
		start.connections.AddRange(new[] { nearGoal, shortCut });
		nearGoal.connections.Add(goal);
		shortCut.connections.Add(goal);
		Assert.Equal(new[] { goal, shortCut, start }, finder.Find(start, goal));
		// (-3,0,4) lies before the segment's start, so the distance is to the origin, √(9+16) = 5.
		// (3,0,4) falls within the segment, so the distance is the perpendicular 4.
		Assert.Equal(5f, XMath.PointSegmentDistance(new Vector3(-3f, 0f, 4f), Vector3.zero, new Vector3(10f, 0f, 0f)));
		Assert.Equal(4f, XMath.PointSegmentDistance(new Vector3(3f, 0f, 4f), Vector3.zero, new Vector3(10f, 0f, 0f)), 4);
	}

	[Fact]
	public void MissingTextsAndAssetsAnswerWithoutAValue()
	{
		Frames.Load();
		// One frame is stepped before any lookup, and the null entry in expressions must not stop
		// the valid one from being found.
		DictionaryHelper dictionary = new GameObject("Dictionary").AddComponent<DictionaryHelper>();
		dictionary.expressions = new[] { new DictionaryHelper.Expression { identifier = "level", expression = "Level" }, null };
		Frames.Step();
		Assert.Equal("Level", DictionaryHelper.GetExpression("level"));
		// A missing identifier comes back as a message quoting it in brackets, and an empty one as
		// "INVALID IDENTIFIER".
		Assert.Equal("IDENTIFIER [help] WAS NOT FOUND", DictionaryHelper.GetExpression("help"));
		Assert.Equal("INVALID IDENTIFIER", DictionaryHelper.GetExpression(""));

		// Engine.log is redirected to capture the missing-texture message, which names the texture
		// in upper case. It is restored even if the assert fails.
		List<string> logged = new List<string>();
		Action<string> log = Engine.log;
		Engine.log = logged.Add;
		try
		{
			Assert.Null(GUIManager.GetTexture("nothing"));
		}
		finally
		{
			Engine.log = log;
		}
		Assert.Contains(logged, l => l.Contains("NOTHING"));
		// Unlike GetTexture, a missing font throws instead of returning null.
		Assert.Throws<Exception>(() => GUIManager.GetFont("nothing"));
	}

	[Fact]
	public void ForceFieldsWeighTheirScaledDepthAndReenterAStructureOnce()
	{
		Frames.Load();
		GameObject go = new GameObject("Field");
		// With localScale z 2 the depth of 10 becomes 20, half of it 10, so linear influence at z
		// 6 is 1 − 6/10 = 0.4. Unscaled, z 6 would lie past the half depth of 5.
		go.transform.localScale = new Vector3(1f, 1f, 2f);
		CubeField field = go.AddComponent<CubeField>();
		field.transform = go.transform;
		field.dimensions = new Vector3(10f, 4f, 10f);
		field.linearInfluence = true;
		Assert.Equal(0.4f, field.CalculateInfluence(new Vector3(0f, 0f, 6f)), 4);

		// When a structure leaves, another field that holds two of its own structures takes it in
		// once.
		AtractableNode leaving = new AtractableNode { iAtractables = new IAtractable[0] };
		CubeField other = new GameObject("Other").AddComponent<CubeField>();
		other.structures = new[] { new AtractableNode(), new AtractableNode() };
		// inside starts as the field's own two structures, so the check below only sees whether
		// leaving was added, and added once.
		other.inside = new List<AtractableNode>(other.structures);
		field.otherForceField = new ForceField[] { other };
		field.Exit(leaving);
		Assert.Single(other.inside, leaving);
	}

	[Fact]
	public void LabDoorPlaysItsOpeningOnceWhileSomethingStaysInItsTrigger()
	{
		Frames.Load();
		GameObject doorObject = new GameObject("LabDoor");
		// The 3-unit trigger at the origin already contains the visitor created below, so it
		// counts as inside from the first frame.
		BoxCollider trigger = doorObject.AddComponent<BoxCollider>();
		trigger.size = new Vector3(3f, 3f, 3f);
		trigger.isTrigger = true;
		DoorLaboratory door = doorObject.AddComponent<DoorLaboratory>();
		door.doorA = new DoorData { transform = new GameObject("A").transform };
		door.doorB = new DoorData { transform = new GameObject("B").transform };
		door.duration = 1f;
		door.parentTop = new GameObject("Top").transform;
		door.parentBottom = new GameObject("Bottom").transform;
		door.centerBars = new GameObject("Bars").transform;
		door.faixaGlowTop = new GameObject("GlowTop").AddComponent<Renderer>();
		// Three materials are needed because index 2 is checked, and the bottom glow shares the
		// same array.
		door.faixaGlowTop.materials = new[] { new Material(door.faixaGlowTop.material), new Material(door.faixaGlowTop.material), new Material(door.faixaGlowTop.material) };
		door.faixaGlowBottom = new GameObject("GlowBottom").AddComponent<Renderer>();
		door.faixaGlowBottom.materials = door.faixaGlowTop.materials;
		door.centerGlow = new GameObject("GlowCenter").AddComponent<Renderer>();
		doorObject.AddComponent<DoorsEnemys>().door = door;
		GameObject visitor = new GameObject("Robot");
		visitor.AddComponent<SphereCollider>();
		visitor.AddComponent<Rigidbody>().isKinematic = true;

		// 150 frames is about 2.5 s at 1/60 s a frame, well past the one-second duration. After it
		// the door is open and the third glow material's green channel reads 253/255.
		Frames.Step(150);
		Assert.True(door.isOpened);
		Assert.Equal(253 / 255f, door.faixaGlowTop.materials[2].GetColor("_Color").g, 4);
	}

	/// <summary>
	/// Moves the bone forward 0.01 each frame, as a clip with root motion would.
	/// </summary>
	class RootMotion : MonoBehaviour
	{
		public Transform bone;

		void Update() { bone.localPosition += new Vector3(0f, 0f, 0.01f); }
	}

	[Fact]
	public void RootMotionMovesACharacterControllerByThisFramesDelta()
	{
		Frames.Load();
		// At 1/120 s a frame, the bone's 0.01 step each frame is a speed of 1.2 per second, which
		// the controller's movement must match. frameTime is restored in finally because it is
		// shared.
		Engine.frameTime = 1f / 120f;
		try
		{
			GameObject root = new GameObject("Player");
			CCBasePlayer player = root.AddComponent<CCBasePlayer>();
			player.isKinematic = true;
			GameObject model = new GameObject("Model");
			model.transform.parent = root.transform;
			Animation animation = model.AddComponent<Animation>();
			AnimationClip clip = new AnimationClip();
			clip.name = "walk";
			animation.AddClip(clip, "walk");
			CharacterBehavior walk = model.AddComponent<CharacterBehavior>();
			walk.animationClip = clip;
			walk.referenceAnimation = animation;
			walk.referenceTransform = model.transform;
			walk.useAnimationTranslate = true;
			model.AddComponent<RootMotion>().bone = model.transform;
			for (int i = 0; i < 8; i++)
			{
				Frames.Step();
				// The first frame is not checked; from the second on, each frame's 0.01 delta must
				// give the same movement.
				if (i > 0)
					Assert.Equal(1.2f, player.movement.z, 3);
			}
		}
		finally
		{
			Engine.frameTime = 1f / 60f;
		}
	}

	[Fact]
	public void FadingAPlayingSoundKeepsItsPlace()
	{
		Frames.Load();
		GameObject music = new GameObject("Music");
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = new AudioClip();
		source.loop = true;
		SoundNode node = music.AddComponent<SoundNode>();
		source.Play();
		Frames.Step(20);
		// Fade starts after 20 frames of playback. Another 20 frames later, about 0.67 s in total,
		// the clip's time must be past 0.6, so fading did not restart it, and its volume must
		// already be below 1.
		node.Fade(0f, 1f);
		Frames.Step(20);
		Assert.True(source.time > 0.6f);
		Assert.True(source.volume < 1f);
	}
}
