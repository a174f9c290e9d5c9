// Stand-in only, no Unity counterpart: the frame loop that does the Unity player's part. The host
// registers scene builders by index, loads a scene, sets the input and steps one frame at a time;
// the loop sends the scripts' messages in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Scene objects in creation order; prefabs are left out.
		/// </summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
		static readonly List<Object> _pendingDestroy = new List<Object>();
		static readonly List<GameObject> _built = new List<GameObject>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool _loading;
		static int _pendingLevel = -1;
		static float _fixedAccumulator;
		static GameObject _mouseOver;

		/// <summary>
		/// Unscaled length of one frame; the host steps at 60 frames a second.
		/// </summary>
		public static float frameTime = 1f / 60f;

		/// <summary>
		/// Layer names of the project settings, by index.
		/// </summary>
		public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		/// <summary>
		/// Where Debug.Log and the other log lines go as they happen.
		/// </summary>
		public static Action<string> log = Console.WriteLine;

		public static int loadedLevel { get; private set; }

		public static void RegisterScene(int p_index, Action p_builder) { _scenes[p_index] = p_builder; }

		internal static void Log(string p_line) { log(p_line); }

		/// <summary>
		/// Unity logs a script's exception and goes on, and so does the loop.
		/// </summary>
		internal static void LogException(Exception p_exception)
		{
			Log("Exception: " + p_exception);
		}

		internal static void Register(GameObject p_object)
		{
			p_object.inScene = true;
			objects.Add(p_object);
			if (_loading)
				_built.Add(p_object);
		}

		/// <summary>
		/// Takes the object and its children out of the scene, as a prefab asset the scripts can
		/// Instantiate.
		/// </summary>
		public static GameObject MakePrefab(GameObject p_object)
		{
			p_object.inScene = false;
			objects.Remove(p_object);
			foreach (Transform child in p_object.transform.children)
				MakePrefab(child.gameObject);
			return p_object;
		}

		/// <summary>
		/// Destroys the scene's objects, builds scene p_index and wakes its objects: every Awake and
		/// OnEnable run before any Start.
		/// </summary>
		public static void LoadScene(int p_index)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parentTransform is null)
					DestroyNow(go);
			objects.Clear();
			_coroutines.Clear();
			_pendingDestroy.Clear();
			Physics.Reset();
			_mouseOver = null;
			loadedLevel = p_index;
			_loading = true;
			try
			{
				_scenes[p_index]();
			}
			finally
			{
				_loading = false;
			}
			foreach (GameObject go in _built)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						Cloner.Deserialize(c);
			_built.Clear();
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf)
					Wake(go);
		}

		internal static void LoadLevelAtEndOfFrame(int p_index) { _pendingLevel = p_index; }

		/// <summary>
		/// One frame: fixed steps (FixedUpdate, then physics and its callbacks), mouse messages,
		/// Update, coroutines, animation, LateUpdate, one OnGUI, then the pending destroys and level
		/// load.
		/// </summary>
		public static void Step()
		{
			Input.NextFrame();
			Time.BeginFrame(frameTime);
			StartPending();

			_fixedAccumulator += Time.deltaTime;
			while (_fixedAccumulator >= Time.fixedDeltaTime - 1E-06f)
			{
				_fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Time.fixedTime += Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}

			MouseMessages();
			Broadcast("Update");
			ResumeCoroutines();
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf && !go.destroyed)
					foreach (Component c in go.components.ToArray())
					{
						Animation a = c as Animation;
						AudioSource s = c as AudioSource;
						if (a != null && a.isEnabled && !a.destroyed)
							a.Advance(Time.deltaTime);
						if (s != null && !s.destroyed)
							s.Advance(Time.unscaledDeltaTime);
					}
			Broadcast("LateUpdate");

			GUI.BeginFrame();
			Broadcast("OnGUI");

			FlushDestroys();
			if (_pendingLevel >= 0)
			{
				int level = _pendingLevel;
				_pendingLevel = -1;
				LoadScene(level);
			}
		}

		/// <summary>
		/// Scripts that are enabled on active objects, in creation order.
		/// </summary>
		static List<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf && !go.destroyed)
					foreach (Component c in go.components)
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.isEnabled && mb.awoken && !mb.destroyed)
							scripts.Add(mb);
					}
			return scripts;
		}

		static bool Live(MonoBehaviour p_script)
		{
			return p_script.isEnabled && p_script.awoken && !p_script.destroyed && !p_script.go.destroyed && p_script.go.activeSelf;
		}

		static void StartPending()
		{
			foreach (MonoBehaviour mb in LiveScripts())
				EnsureStarted(mb);
		}

		/// <summary>
		/// Start runs once, the first time the script is enabled on an active object, before its first
		/// FixedUpdate, Update or LateUpdate.
		/// </summary>
		static void EnsureStarted(MonoBehaviour p_script)
		{
			if (p_script.started || !Live(p_script))
				return;
			p_script.started = true;
			Send(p_script, "Start");
		}

		static void Broadcast(string p_message)
		{
			foreach (MonoBehaviour mb in LiveScripts())
			{
				EnsureStarted(mb);
				if (Live(mb))
					Send(mb, p_message);
			}
		}

		/// <summary>
		/// The method with that name and parameter count, found on the runtime type with the most
		/// derived declaration first, at any access level.
		/// </summary>
		static MethodInfo Find(Type p_type, string p_message, int p_arguments)
		{
			Dictionary<string, MethodInfo> table;
			if (!_messages.TryGetValue(p_type, out table))
				_messages[p_type] = table = new Dictionary<string, MethodInfo>();
			MethodInfo method;
			string key = p_message + "/" + p_arguments;
			if (table.TryGetValue(key, out method))
				return method;
			for (Type t = p_type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == p_message && m.GetParameters().Length == p_arguments)
					{
						method = m;
						break;
					}
				if (method != null)
					break;
			}
			table[key] = method;
			return method;
		}

		internal static void Send(MonoBehaviour p_script, string p_message, params object[] p_arguments)
		{
			MethodInfo method = Find(p_script.GetType(), p_message, p_arguments.Length);
			if (method == null)
				return;
			try
			{
				try
				{
					method.Invoke(p_script, p_arguments);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		/// <summary>
		/// Sends a message to every enabled script on the object.
		/// </summary>
		internal static void SendToObject(GameObject p_object, string p_message, params object[] p_arguments)
		{
			if (p_object.destroyed || !p_object.activeSelf)
				return;
			foreach (Component c in p_object.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && Live(mb))
					Send(mb, p_message, p_arguments);
			}
		}

		static void Wake(GameObject p_object)
		{
			foreach (Component c in p_object.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					WakeScript(mb);
			}
		}

		static void WakeScript(MonoBehaviour p_script)
		{
			if (p_script.destroyed || !p_script.go.activeSelf)
				return;
			if (!p_script.awoken)
			{
				p_script.awoken = true;
				Send(p_script, "Awake");
			}
			if (p_script.isEnabled && !p_script.destroyed && p_script.go.activeSelf)
				Send(p_script, "OnEnable");
		}

		internal static void Added(Component p_component)
		{
			MonoBehaviour mb = p_component as MonoBehaviour;
			if (mb != null && !_loading && p_component.go.inScene)
				WakeScript(mb);
		}

		internal static void Activate(GameObject p_object)
		{
			if (!_loading && p_object.inScene)
				Wake(p_object);
		}

		internal static void Deactivate(GameObject p_object)
		{
			if (_loading || !p_object.inScene)
				return;
			foreach (Component c in p_object.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && mb.isEnabled && !mb.destroyed)
					Send(mb, "OnDisable");
			}
		}

		/// <summary>
		/// Wakes a clone made by Instantiate, parents before children.
		/// </summary>
		internal static void WakeTree(GameObject p_object)
		{
			if (p_object.activeSelf)
				Wake(p_object);
			foreach (Transform child in p_object.transform.children.ToArray())
				WakeTree(child.gameObject);
		}

		internal static void Destroy(Object p_object)
		{
			if (!ReferenceEquals(p_object, null) && !_pendingDestroy.Contains(p_object))
				_pendingDestroy.Add(p_object);
		}

		static void FlushDestroys()
		{
			while (_pendingDestroy.Count > 0)
			{
				Object o = _pendingDestroy[0];
				_pendingDestroy.RemoveAt(0);
				if (o.destroyed)
					continue;
				GameObject go = o as GameObject;
				if (!ReferenceEquals(go, null))
				{
					if (!(go.transform.parentTransform is null))
						go.transform.parentTransform.children.Remove(go.transform);
					go.transform.parentTransform = null;
					DestroyNow(go);
				}
				else
					DestroyComponent((Component)o);
			}
		}

		static void DestroyComponent(Component p_component)
		{
			if (p_component.destroyed)
				return;
			MonoBehaviour mb = p_component as MonoBehaviour;
			if (mb != null && mb.awoken && mb.isEnabled && p_component.go.activeSelf && p_component.go.inScene)
				Send(mb, "OnDisable");
			p_component.destroyed = true;
			p_component.go.components.Remove(p_component);
		}

		static void DestroyNow(GameObject p_object)
		{
			if (p_object.destroyed)
				return;
			foreach (Transform child in p_object.transform.children.ToArray())
				DestroyNow(child.gameObject);
			if (p_object.activeSelf && p_object.inScene)
				Deactivate(p_object);
			foreach (Component c in p_object.components)
				c.destroyed = true;
			p_object.destroyed = true;
			objects.Remove(p_object);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour p_owner, IEnumerator p_routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.owner = p_owner;
			coroutine.routine = p_routine;
			if (Advance(coroutine))
				_coroutines.Add(coroutine);
			return coroutine;
		}

		/// <summary>
		/// Runs the routine to its next yield; false once it has ended.
		/// </summary>
		static bool Advance(Coroutine p_coroutine)
		{
			try
			{
				if (!p_coroutine.routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				LogException(e);
				return false;
			}
			WaitForSeconds wait = p_coroutine.routine.Current as WaitForSeconds;
			p_coroutine.resumeTime = wait != null ? Time.time + wait.seconds : Time.time;
			return true;
		}

		/// <summary>
		/// A routine stops with its script's object; `yield return null` and `yield return 0` wait one
		/// frame, WaitForSeconds waits in scaled time.
		/// </summary>
		static void ResumeCoroutines()
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c.owner.dead || !c.owner.go.activeSelf)
				{
					_coroutines.Remove(c);
					continue;
				}
				if (Time.time >= c.resumeTime && !Advance(c))
					_coroutines.Remove(c);
			}
		}

		/// <summary>
		/// OnMouseEnter, OnMouseOver and OnMouseExit for the collider under the mouse, seen through the
		/// enabled cameras from the highest depth down.
		/// </summary>
		static void MouseMessages()
		{
			List<Camera> cameras = FindAll<Camera>().FindAll(cam => cam.isEnabled && cam.go.activeSelf);
			cameras.Sort((a, b) => b.depth.CompareTo(a.depth));
			GameObject over = null;
			foreach (Camera cam in cameras)
			{
				Vector3 mouse = Input.mousePosition;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y, 0f)), cam.transform.forward, out hit, cam.farClipPlane, ~0))
				{
					over = hit.collider.gameObject;
					break;
				}
			}
			if (over != _mouseOver)
			{
				if (_mouseOver != null)
					SendToObject(_mouseOver, "OnMouseExit");
				if (over != null)
					SendToObject(over, "OnMouseEnter");
				_mouseOver = over;
			}
			if (over != null)
				SendToObject(over, "OnMouseOver");
		}

		public static void SetKey(KeyCode p_key, bool p_down) { Input.Set(Input.keys, p_key, p_down); }
		public static void SetButton(string p_button, bool p_down) { Input.Set(Input.buttons, p_button, p_down); }
		public static void SetAxis(string p_axis, float p_value) { Input.axes[p_axis] = p_value; }
		public static void SetMouseButton(int p_button, bool p_down) { Input.Set(Input.mouseButtons, p_button, p_down); }

		/// <summary>
		/// GUI pixels from the top-left corner; Input.mousePosition counts y from the bottom.
		/// </summary>
		public static void SetMousePosition(float p_x, float p_y) { Input.mousePosition = new Vector3(p_x, Screen.height - p_y, 0f); }

		/// <summary>
		/// The components of that type on the scene's live objects, in creation order.
		/// </summary>
		public static List<T> FindAll<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects)
				if (!go.destroyed)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed)
							found.Add((T)c);
			return found;
		}

		/// <summary>
		/// What OnGUI drew in the last frame.
		/// </summary>
		public static List<GUI.Drawn> screen { get { return GUI.drawn; } }
	}
}
