using System.Text;
using UnityEngine;

/// <summary>
/// What the state command prints of the arena: the game state, the hero, the score and hits, the
/// level and its kills left, each live enemy, and the achievement stats sent so far.
/// </summary>
static class State
{
	public static string Print()
	{
		StringBuilder s = new StringBuilder();
		ActionEngine engine = ActionEngine.instance;
		s.Append("state " + engine.gameState + (engine.isPaused ? " paused" : "") + " timeScale " + Time.timeScale.ToString("0.####") + "\n");
		Hero hero = engine.hero;
		s.Append("hero " + hero.name + " action " + hero.currentAction + " energy " + hero.energy.ToString("F2")
			+ " special " + hero.specialBar.ToString("F2") + " level " + hero.level + " position " + ((Component)hero).transform.position + "\n");
		s.Append("score " + (engine.scoreManager != null ? engine.scoreManager.score : 0) + " hits " + engine.comboManager.count + "\n");
		LevelManager levels = LevelManager.instance;
		s.Append("level " + (levels.currentLevel + 1) + " kills left " + levels.levels[levels.currentLevel].enemiesToKill + "\n");
		foreach (BasicEnemy enemy in Engine.FindAll<BasicEnemy>())
			if (((Component)enemy).gameObject.active)
				s.Append("enemy " + enemy.type + " " + enemy.intention + " energy " + enemy.energy.ToString("F2") + " position " + ((Component)enemy).transform.position + "\n");
		s.Append("sound " + (AudioListener.volume > 0f ? "on" : "off") + "\n");
		s.Append("end state");
		return s.ToString();
	}
}
