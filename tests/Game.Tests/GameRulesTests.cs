using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the game's own code that the jobs rest on: the evade's double tap, the enemies' path
/// finding, and what the text and asset lookups answer when a name is missing.
/// </summary>
public class GameRulesTests
{
	[Fact]
	public void DoubleTapCountsOnlyWithinTheDelay()
	{
		Frames.Load();
		KeyCombo combo = new KeyCombo(KeyCode.LeftArrow, 2, 0.2f);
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
		Assert.False(press(true, 1));
		Assert.False(press(false, 5));
		Assert.True(press(true, 1));
		Assert.False(press(false, 5));
		Assert.False(press(true, 1));
		Assert.False(press(false, 20));
		Assert.False(press(true, 1));
		press(false, 1);
	}

	static NavArea Area(float p_x)
	{
		GameObject go = new GameObject("Area");
		go.transform.position = new Vector3(p_x, 0f, 0f);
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
		Assert.Equal(new[] { c, b, a }, finder.Find(a, c));
		Assert.Equal(new[] { a }, finder.Find(a, a));
		Assert.Null(finder.Find(a, island));
		Assert.Null(finder.Find(null, a));
		Assert.Equal(5f, XMath.PointSegmentDistance(new Vector3(-3f, 0f, 4f), Vector3.zero, new Vector3(10f, 0f, 0f)));
		Assert.Equal(4f, XMath.PointSegmentDistance(new Vector3(3f, 0f, 4f), Vector3.zero, new Vector3(10f, 0f, 0f)), 4);
	}

	[Fact]
	public void MissingTextsAndAssetsAnswerWithoutAValue()
	{
		Frames.Load();
		DictionaryHelper dictionary = new GameObject("Dictionary").AddComponent<DictionaryHelper>();
		dictionary.expressions = new[] { new DictionaryHelper.Expression { identifier = "level", expression = "Level" }, null };
		Frames.Step();
		Assert.Equal("Level", DictionaryHelper.GetExpression("level"));
		Assert.Equal("IDENTIFIER [help] WAS NOT FOUND", DictionaryHelper.GetExpression("help"));
		Assert.Equal("INVALID IDENTIFIER", DictionaryHelper.GetExpression(""));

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
		Assert.Throws<Exception>(() => GUIManager.GetFont("nothing"));
	}
}
