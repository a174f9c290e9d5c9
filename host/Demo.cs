using com.branevia.events;
using com.branevia.gui;
using com.branevia.input;
using UnityEngine;
using static Build;

/// <summary>
/// Scene 1, the demo: the three small demo scripts (SimpleDolly on a camera, SimpleRotate on a
/// cube, GuiText), and DemoLibrary, which shows the library parts no game object reaches.
/// </summary>
static class Demo
{
	public static void Load()
	{
		Obj("FrameworkManager").Add<FrameworkManager>();
		GameObject dolly = Obj("Dolly", null, 0f, 2f, -10f);
		dolly.tag = "MainCamera";
		dolly.Add<Camera>();
		dolly.Add<SimpleDolly>().speed = 5f;
		Obj("Cube", null, 0f, 1f, 0f).Add<SimpleRotate>();
		Obj("Help").Add<GuiText>();
		Obj("Floor", null, 0f, -0.5f, 0f).Box(40f, 1f, 40f);

		// PathPlayer is a BasePlayer, which listens to the arena's pause bus when it starts; the demo
		// has no arena, so an ActionEngine that never wakes (its object is inactive) carries the bus.
		GameObject busObject = Obj("PauseBus");
		busObject.active = false;
		ActionEngine bus = busObject.Add<ActionEngine>();
		bus.OnPauseGame = new EventDispatcher();
		bus.OnUnpauseGame = new EventDispatcher();
		ActionEngine.instance = bus;

		DemoLibrary library = Obj("DemoLibrary").Add<DemoLibrary>();
		library.curve = Walker("CurveWalker", PathType.CATMULL_ROM, -5f);
		library.line = Walker("LineWalker", PathType.LINEAR, 5f);
	}

	/// <summary>
	/// A PathPlayer on the first of its five path nodes, which zigzag away from it along z.
	/// </summary>
	static PathPlayer Walker(string p_name, PathType p_type, float p_x)
	{
		GameObject nodes = Obj(p_name + "Nodes");
		for (int i = 0; i < 5; i++)
			Obj("Node" + i, nodes, p_x + (i % 2 == 0 ? 0f : 2f), 0f, i * 3f);
		GameObject walker = Obj(p_name, null, p_x, 0f, 0f);
		walker.Add<Rigidbody>().useGravity = false;
		PathPlayer player = walker.Add<PathPlayer>();
		player.pathType = p_type;
		player.nodesFather = nodes.transform;
		return player;
	}

	public static string Print()
	{
		DemoLibrary library = Engine.FindAll<DemoLibrary>()[0];
		return "dolly " + GameObject.Find("Dolly").transform.position + "\n"
			+ "cube rotation " + GameObject.Find("Cube").transform.localEulerAngles + "\n"
			+ "path " + library.curve.pathType + " position " + ((Component)library.curve).transform.position + "\n"
			+ "path " + library.line.pathType + " position " + ((Component)library.line).transform.position + "\n"
			+ "input log " + library.log + "\n"
			+ "end state";
	}
}

/// <summary>
/// Shows the library parts that no game object reaches: the two PathPlayers walk along their
/// splines on the Horizontal axis, an InputLog on the Space key prints its events, and a line is
/// drawn with GUIGraphics.
/// </summary>
public class DemoLibrary : MonoBehaviour
{
	public PathPlayer curve;
	public PathPlayer line;
	public InputLog<KeyCode> log;
	private GUIGraphics _graphics;

	void Start()
	{
		log = new InputLog<KeyCode>(KeyCode.Space);
		foreach (InputLogEventType type in new[] { InputLogEventType.inputDown, InputLogEventType.inputHold, InputLogEventType.inputUp })
			log.AddListener(type, ev => Debug.Log(ev.type + " " + ev.target));
		_graphics = new GUIGraphics();
	}

	void Update()
	{
		curve.Move(Input.GetAxisRaw("Horizontal"));
		line.Move(Input.GetAxisRaw("Horizontal"));
	}

	void OnGUI()
	{
		_graphics.DrawLine(new Vector2(100f, 400f), new Vector2(300f, 350f), 3f, Color.green, 1f);
	}
}
