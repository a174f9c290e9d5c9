using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A scene holding the game's FrameworkManager (timers, input logs), GUIManager (tweens) and
/// GUIUpdate (the GUI stage), stepped frame by frame by the engine loop.
/// </summary>
static class Frames
{
	public static void Load()
	{
		Engine.RegisterScene(100, () =>
		{
			GameObject go = new GameObject("framework");
			go.AddComponent<FrameworkManager>();
			GUIManager assets = go.AddComponent<GUIManager>();
			assets.textures = new Texture2D[0];
			GUIUpdate gui = go.AddComponent<GUIUpdate>();
			gui.audios = new MenuAudioGroup[0];
			gui.drawGUI = true;
		});
		Engine.LoadScene(100);
		Time.timeScale = 1f;
		com.branevia.motion.tween.ByteTween.CancelAll();
	}

	public static void Step(int p_frames = 1)
	{
		for (int i = 0; i < p_frames; i++)
			Engine.Step();
	}
}
