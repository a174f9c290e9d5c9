// Stand-in for UnityEngine's presentation components and assets: the animation clock (real, since
// every behaviour leaves its state on normalizedTime), audio, renderers and materials (values kept
// by property name), textures, fonts, text meshes, lights, projectors, particles and cameras.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// One second long unless the scene gives it another length.
	/// </summary>
	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		internal bool playing;
		internal float length = 1f;

		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		public float normalizedSpeed { get { return speed / length; } set { speed = value * length; } }
	}

	/// <summary>
	/// One state per clip name, made on first use; the playing state's time advances by deltaTime
	/// times its speed, without wrapping.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly List<AnimationState> _states = new List<AnimationState>();

		public AnimationState this[string p_name]
		{
			get
			{
				foreach (AnimationState s in _states)
					if (s.name == p_name)
						return s;
				AnimationState state = new AnimationState();
				state.name = p_name;
				_states.Add(state);
				return state;
			}
		}

		/// <summary>
		/// Plays the default (first) clip.
		/// </summary>
		public bool Play()
		{
			if (_states.Count == 0)
				return false;
			return Play(_states[0].name);
		}

		/// <summary>
		/// Stops the other states; a state already playing is not rewound.
		/// </summary>
		public bool Play(string p_name)
		{
			AnimationState state = this[p_name];
			foreach (AnimationState s in _states)
				if (s != state && s.playing)
					Stop(s);
			state.playing = true;
			return true;
		}

		/// <summary>
		/// The named state takes the clip's length, as for the clips listed in the inspector.
		/// </summary>
		public void AddClip(AnimationClip p_clip, string p_newName)
		{
			this[p_newName].length = p_clip.length;
		}

		/// <summary>
		/// Stops and rewinds every state.
		/// </summary>
		public void Stop()
		{
			foreach (AnimationState s in _states)
				Stop(s);
		}

		static void Stop(AnimationState p_state)
		{
			p_state.playing = false;
			p_state.time = 0f;
		}

		/// <summary>
		/// Switches to the state without restarting it when it is already playing.
		/// </summary>
		public void CrossFade(string p_name) { CrossFade(p_name, 0.3f); }

		public void CrossFade(string p_name, float p_fadeLength)
		{
			AnimationState state = this[p_name];
			foreach (AnimationState s in _states)
				if (s != state)
					s.playing = false;
			state.playing = true;
		}

		internal void Advance(float p_deltaTime)
		{
			foreach (AnimationState s in _states)
				if (s.playing)
					s.time += p_deltaTime * s.speed;
		}
	}

	/// <summary>
	/// A placeholder sound: every clip is one second long.
	/// </summary>
	public class AudioClip : Object
	{
		public float length { get { return 1f; } }
	}

	/// <summary>
	/// Plays nothing; it keeps the playing state for the clip's length, or for good when looping.
	/// </summary>
	public class AudioSource : Behaviour
	{
		float _volume = 1f;

		public AudioClip clip;
		public bool playOnAwake = true;
		public bool loop;
		public bool isPlaying { get; private set; }
		public float time { get; set; }
		public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }

		/// <summary>
		/// A source that is already playing starts its clip again.
		/// </summary>
		public void Play()
		{
			if (isPlaying)
				time = 0f;
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}

		public void PlayOneShot(AudioClip p_clip, float p_volumeScale) { }

		internal void Advance(float p_deltaTime)
		{
			if (!isPlaying)
				return;
			time += p_deltaTime;
			if (time >= clip.length)
			{
				time = loop ? time - clip.length : 0f;
				isPlaying = loop;
			}
		}

		internal override void CopyTo(Component p_clone)
		{
			AudioSource s = (AudioSource)p_clone;
			s.clip = clip;
			s.playOnAwake = playOnAwake;
			s.loop = loop;
			s._volume = _volume;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	/// <summary>
	/// Colours, floats, textures and texture offsets kept by shader property name; an unset colour
	/// reads white.
	/// </summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		internal Material() { }

		public Material(Material p_source)
		{
			name = p_source.name;
			foreach (KeyValuePair<string, object> pair in p_source._values)
				_values[pair.Key] = pair.Value;
		}

		T Get<T>(string p_property, T p_default) { object v; return _values.TryGetValue(p_property, out v) ? (T)v : p_default; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color GetColor(string p_property) { return Get(p_property, Color.white); }
		public void SetColor(string p_property, Color p_color) { _values[p_property] = p_color; }
		public float GetFloat(string p_property) { return Get(p_property, 0f); }
		public void SetFloat(string p_property, float p_value) { _values[p_property] = p_value; }
		public Texture GetTexture(string p_property) { return Get<Texture>(p_property, null); }
		public void SetTexture(string p_property, Texture p_texture) { _values[p_property] = p_texture; }
		public Vector2 GetTextureOffset(string p_property) { return Get(p_property + "/offset", Vector2.zero); }
		public void SetTextureOffset(string p_property, Vector2 p_offset) { _values[p_property + "/offset"] = p_offset; }
	}

	public class Renderer : Component
	{
		Material[] _materials = { new Material() };

		public bool enabled = true;

		public Material material { get { return _materials[0]; } set { _materials[0] = value; } }
		public Material[] materials { get { return _materials; } set { _materials = value; } }

		internal override void CopyTo(Component p_clone)
		{
			Renderer r = (Renderer)p_clone;
			r.enabled = enabled;
			r._materials = new Material[_materials.Length];
			for (int i = 0; i < _materials.Length; i++)
				r._materials[i] = new Material(_materials[i]);
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int p_width, int p_height)
		{
			width = p_width;
			height = p_height;
		}

		public Texture2D(int p_width, int p_height, TextureFormat p_format, bool p_mipmap) : this(p_width, p_height) { }

		public void SetPixel(int p_x, int p_y, Color p_color) { }
		public void Apply() { }
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Cubemap : Texture { }

	/// <summary>
	/// A placeholder font; its size is read from the number after the last underscore of its name
	/// ("AlwynBold_30" is 30), or 12.
	/// </summary>
	public class Font : Object
	{
		public Font(string p_name) { name = p_name; }

		internal float size
		{
			get
			{
				int at = name.LastIndexOf('_');
				int size;
				return at >= 0 && int.TryParse(name.Substring(at + 1), out size) ? size : 12f;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; }

		internal override void CopyTo(Component p_clone) { ((TextMesh)p_clone).text = text; }
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;

		internal override void CopyTo(Component p_clone) { ((Light)p_clone).intensity = intensity; }
	}

	public class Projector : Behaviour
	{
		public Material material { get; set; } = new Material();

		internal override void CopyTo(Component p_clone) { ((Projector)p_clone).material = new Material(material); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;

		internal override void CopyTo(Component p_clone) { ((ParticleEmitter)p_clone).emit = emit; }
	}

	/// <summary>
	/// A plain orthographic view: the screen maps onto the plane through the camera at
	/// 2 * orthographicSize world units per screen height, and screen z is the depth along forward.
	/// </summary>
	public class Camera : Behaviour
	{
		public float depth;
		public float orthographicSize = 5f;
		public float farClipPlane { get; set; } = 1000f;

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.isEnabled && go.activeSelf && go.tag == "MainCamera")
						return cam;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float unitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p_position)
		{
			Transform t = transform;
			return t.position + t.right * ((p_position.x - Screen.width * 0.5f) * unitsPerPixel) + t.up * ((p_position.y - Screen.height * 0.5f) * unitsPerPixel) + t.forward * p_position.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 p_position)
		{
			Transform t = transform;
			Vector3 d = p_position - t.position;
			return new Vector3(Vector3.Dot(d, t.right) / unitsPerPixel + Screen.width * 0.5f, Vector3.Dot(d, t.up) / unitsPerPixel + Screen.height * 0.5f, Vector3.Dot(d, t.forward));
		}

		public bool RenderToCubemap(Cubemap p_cubemap) { return true; }

		internal override void CopyTo(Component p_clone)
		{
			Camera c = (Camera)p_clone;
			c.depth = depth;
			c.orthographicSize = orthographicSize;
			c.farClipPlane = farClipPlane;
		}
	}
}
