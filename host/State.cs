/*
 * Builds the text that the state command prints for the arena: one labelled line per fact, ending
 * with "end state". Print reads the ActionEngine singleton for the game state, hero, score, hits
 * and game camera, and LevelManager for the current level. It lists enemies, cameras, doors and
 * pick-ups from the engine's FindAll results, then hands the camera's transform to Effects for the
 * effect lines. Only scoreManager is checked for null; the other references are used directly.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// What the state command prints of the arena: the game state, the hero, the score and hits, the
/// level and its kills left, each live enemy, then the cameras, doors, pick-ups and effects.
/// </summary>
static class State
{
	static string Position(Component p_component)
	{
		return p_component.transform.position.ToString();
	}

	public static string Print()
	{
		StringBuilder s = new StringBuilder();
		ActionEngine engine = ActionEngine.instance;
		// "0.####" prints up to four decimals with no trailing zeros, so 0.5 prints "0.5" and 1
		// prints "1".
		s.Append("state " + engine.gameState + (engine.isPaused ? " paused" : "") + " timeScale " + Time.timeScale.ToString("0.####") + "\n");
		Hero hero = engine.hero;
		s.Append("hero " + hero.name + " action " + hero.currentAction + " energy " + hero.energy.ToString("F2")
			+ " special " + hero.specialBar.ToString("F2") + " level " + hero.level + " position " + Position(hero) + "\n");
		s.Append("score " + (engine.scoreManager != null ? engine.scoreManager.score : 0) + " hits " + engine.comboManager.count + "\n");
		LevelManager levels = LevelManager.instance;
		// currentLevel is a zero-based index into levels and is printed one-based, so index 0
		// prints "level 1".
		s.Append("level " + (levels.currentLevel + 1) + " kills left " + levels.levels[levels.currentLevel].enemiesToKill + "\n");
		// An enemy is listed only while its object is active and its script enabled, so the boss,
		// which starts disabled behind its door, is skipped until it is enabled.
		foreach (BasicEnemy enemy in Engine.FindAll<BasicEnemy>())
			if (((Component)enemy).gameObject.active && enemy.enabled)
				s.Append("enemy " + enemy.type + " " + enemy.intention + " energy " + enemy.energy.ToString("F2") + " position " + Position(enemy)
					+ (enemy is Agregor ? " lifebar " + ((Agregor)enemy).lifeBar.lifeTextureTransform.localScale.x.ToString("F3") : "") + "\n");
		Component gameCamera = engine.gamePlayCamera;
		float roll = gameCamera.transform.eulerAngles.z;
		// eulerAngles.z lies between 0 and 360; values above 180 are printed as negative, so 350
		// prints -10.0.
		s.Append("camera " + Position(gameCamera) + " roll " + (roll > 180f ? roll - 360f : roll).ToString("F1") + "\n");
		List<string> cameras = new List<string>();
		// A camera counts only if it is enabled and its object is active, so the cut-scene
		// cameras, which are added disabled, are not listed.
		foreach (Camera cam in Engine.FindAll<Camera>())
			if (cam.enabled && cam.gameObject.active)
				cameras.Add(cam.name);
		s.Append("cameras " + string.Join(" ", cameras) + "\n");
		foreach (Doors door in Engine.FindAll<Doors>())
			s.Append("door " + door.name + (door.isOpened ? " open" : " closed") + "\n");
		foreach (LifePowerUp pickup in Engine.FindAll<LifePowerUp>())
			s.Append("pickup " + Position(pickup) + "\n");
		s.Append("glow " + (gameCamera.GetComponent<GlowEffect>().enabled ? "on" : "off") + "\n");
		s.Append("sound " + (AudioListener.volume > 0f ? "on" : "off") + "\n");
		Effects(s, gameCamera.transform);
		s.Append("end state");
		return s.ToString();
	}

	/// <summary>
	/// How far the billboard turns from the camera (degrees), where each blob shadow lies, the
	/// flare's and the hole light's fade, and how many self-destroying effects are alive.
	/// </summary>
	static void Effects(StringBuilder p_text, Transform p_camera)
	{
		foreach (Billboard board in Engine.FindAll<Billboard>())
			p_text.Append("billboard off camera " + Vector3.Angle(board.transform.forward, p_camera.position - board.transform.position).ToString("F1") + "\n");
		foreach (BlobShadow shadow in Engine.FindAll<BlobShadow>())
			if (shadow.gameObject.active && shadow.transform.root.gameObject.active)
				p_text.Append("shadow " + Position(shadow) + "\n");
		foreach (Flare3D flare in Engine.FindAll<Flare3D>())
			p_text.Append("flare alpha " + flare.GetComponent<Renderer>().material.GetColor("_MainColor").a.ToString("F2") + "\n");
		foreach (HoleLight hole in Engine.FindAll<HoleLight>())
			p_text.Append("hole light " + (hole.objectLight.enabled ? "on" : "off") + " intensity " + hole.objectLight.intensity.ToString("F2") + "\n");
		// Self-destroying effects that have not yet removed themselves.
		p_text.Append("effects " + Engine.FindAll<AutoDestroy>().Count + "\n");
		foreach (Capsule capsule in Engine.FindAll<Capsule>())
			p_text.Append("capsule " + Position(capsule.capsuleTransform) + "\n");
	}
}
