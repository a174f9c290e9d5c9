using UnityEngine;

/// <summary>
/// Shorthand for laying out scene objects in code, and the blank placeholder art: every texture is
/// 32 by 32 pixels and every sound and animation clip one second long.
/// </summary>
static class Build
{
	public static GameObject Obj(string p_name, GameObject p_parent = null, float p_x = 0f, float p_y = 0f, float p_z = 0f)
	{
		GameObject go = new GameObject(p_name);
		if (p_parent != null)
			go.transform.parent = p_parent.transform;
		go.transform.localPosition = new Vector3(p_x, p_y, p_z);
		return go;
	}

	public static T Add<T>(this GameObject p_object) where T : Component
	{
		return p_object.AddComponent<T>();
	}

	/// <summary>
	/// A script that starts disabled, as the behaviours of a state machine do.
	/// </summary>
	public static T AddOff<T>(this GameObject p_object) where T : Behaviour
	{
		T b = p_object.AddComponent<T>();
		b.enabled = false;
		return b;
	}

	public static GameObject Prefab(GameObject p_object)
	{
		return Engine.MakePrefab(p_object);
	}

	public static Texture2D Texture(string p_name) { return new Texture2D(32, 32) { name = p_name }; }
	public static AudioClip Sound(string p_name) { return new AudioClip { name = p_name }; }
	public static AnimationClip Clip(string p_name) { return new AnimationClip { name = p_name }; }

	public static AudioSource Audio(this GameObject p_object, string p_clip)
	{
		AudioSource source = p_object.AddComponent<AudioSource>();
		source.clip = Sound(p_clip);
		source.playOnAwake = false;
		return source;
	}

	public static SphereCollider Sphere(this GameObject p_object, float p_radius, bool p_trigger, float p_y = 0f)
	{
		SphereCollider c = p_object.AddComponent<SphereCollider>();
		c.radius = p_radius;
		c.isTrigger = p_trigger;
		c.center = new Vector3(0f, p_y, 0f);
		return c;
	}

	public static BoxCollider Box(this GameObject p_object, float p_x, float p_y, float p_z, bool p_trigger = false)
	{
		BoxCollider c = p_object.AddComponent<BoxCollider>();
		c.size = new Vector3(p_x, p_y, p_z);
		c.isTrigger = p_trigger;
		return c;
	}

	/// <summary>
	/// An upright capsule standing on the object's origin.
	/// </summary>
	public static CapsuleCollider Capsule(this GameObject p_object, float p_radius, float p_height)
	{
		CapsuleCollider c = p_object.AddComponent<CapsuleCollider>();
		c.radius = p_radius;
		c.height = p_height;
		c.center = new Vector3(0f, p_height * 0.5f, 0f);
		return c;
	}

	/// <summary>
	/// An object that removes itself after a while, standing in for a particle effect.
	/// </summary>
	public static GameObject Effect(string p_name, float p_time = 1f)
	{
		GameObject go = Obj(p_name);
		go.Add<AutoDestroy>().time = p_time;
		return Prefab(go);
	}
}
