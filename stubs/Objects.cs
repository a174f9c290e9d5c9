// Stand-in for UnityEngine's object model: Object (with Unity's "fake null"), GameObject,
// Component, Transform, Behaviour, MonoBehaviour, coroutine yields and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return !(c is null) ? (!(c.go is null) ? c.go.name : null) : _name; }
			set { Component c = this as Component; if (!(c is null)) c.go.name = value; else _name = value; }
		}

		/// <summary>
		/// Destroyed objects, and components that belong to no GameObject, compare equal to null.
		/// </summary>
		internal virtual bool dead { get { return destroyed; } }

		static bool IsNull(Object p_object) { return ReferenceEquals(p_object, null) || p_object.dead; }

		public static bool operator ==(Object p_a, Object p_b)
		{
			bool aNull = IsNull(p_a), bNull = IsNull(p_b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(p_a, p_b);
		}

		public static bool operator !=(Object p_a, Object p_b) { return !(p_a == p_b); }
		public static implicit operator bool(Object p_object) { return !IsNull(p_object); }
		public override bool Equals(object p_other) { return ReferenceEquals(this, p_other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Copies a GameObject's whole hierarchy (or the GameObject of a component), with references
		/// inside the copy pointed into the copy; the copy's Awake and OnEnable run during the call.
		/// </summary>
		public static Object Instantiate(Object p_original, Vector3 p_position, Quaternion p_rotation)
		{
			return Cloner.Instantiate(p_original, p_position, p_rotation);
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object p_object)
		{
			Engine.Destroy(p_object);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		/// <summary>
		/// False for prefabs: they belong to no scene, get no messages and take no part in physics.
		/// </summary>
		internal bool inScene;
		string _tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string p_name)
		{
			name = p_name;
			Attach(new Transform());
			Engine.Register(this);
		}

		public string tag { get { return _tag; } set { _tag = value; } }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>
		/// This object only, not its children (the Unity 3 meaning); OnEnable and OnDisable run at once.
		/// </summary>
		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value)
					return;
				activeSelf = value;
				if (value)
					Engine.Activate(this);
				else
					Engine.Deactivate(this);
			}
		}

		public void SetActiveRecursively(bool p_state)
		{
			active = p_state;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(p_state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type p_type)
		{
			Component component = (Component)Activator.CreateInstance(p_type, true);
			Attach(component);
			Engine.Added(component);
			return component;
		}

		internal void Attach(Component p_component)
		{
			p_component.go = this;
			components.Add(p_component);
		}

		/// <summary>
		/// The first component assignable to the type, interfaces included.
		/// </summary>
		public Component GetComponent(Type p_type)
		{
			foreach (Component c in components)
				if (!c.destroyed && p_type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T)
					found.Add((T)c);
			return found.ToArray();
		}

		/// <summary>
		/// The first active scene object with that name.
		/// </summary>
		public static GameObject Find(string p_name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeSelf && !go.destroyed && go.name == p_name)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		internal override bool dead { get { return destroyed || go is null || go.destroyed; } }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go is null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }

		public Component GetComponent(Type p_type) { return go.GetComponent(p_type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }

		/// <summary>
		/// Copies this component's engine state into a clone made by Instantiate.
		/// </summary>
		internal virtual void CopyTo(Component p_clone) { }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Calls OnEnable or OnDisable at once on a script that has woken on an active object.
		/// </summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (!(script is null) && awoken && go.activeSelf && !destroyed)
					Engine.Send(script, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine to its first yield now, then resumes it each frame after Update.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator p_routine)
		{
			return Engine.StartCoroutine(this, p_routine);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeTime;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		/// <summary>
		/// Counted in scaled time.
		/// </summary>
		public WaitForSeconds(float p_seconds) { seconds = p_seconds; }
	}

	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The world pose is kept, as Unity does.
				Vector3 p = position;
				Quaternion r = rotation;
				if (!(parentTransform is null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(value is null))
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { Transform t = this; while (!(t.parentTransform is null)) t = t.parentTransform; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int p_index) { return children[p_index]; }

		/// <summary>
		/// A direct child with that name.
		/// </summary>
		public Transform Find(string p_name)
		{
			foreach (Transform child in children)
				if (child.name == p_name)
					return child;
			return null;
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
				return parentTransform is null ? local : parentTransform.localToWorldMatrix * local;
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScl;
				for (Transform t = parentTransform; !(t is null); t = t.parentTransform)
					s = Vector3.Scale(s, t.localScl);
				return s;
			}
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position
		{
			get { return parentTransform is null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		/// <summary>
		/// Setting it turns the object to look along the vector, up kept as near world up as it can.
		/// </summary>
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformDirection(Vector3 p_direction) { return rotation * p_direction; }
		public Vector3 TransformPoint(Vector3 p_point) { return localToWorldMatrix.MultiplyPoint3x4(p_point); }
		public Vector3 InverseTransformPoint(Vector3 p_point) { return localToWorldMatrix.inverse.MultiplyPoint3x4(p_point); }

		public void Rotate(Vector3 p_axis, float p_angle, Space p_relativeTo)
		{
			if (p_relativeTo == Space.Self)
				localRot = localRot * Quaternion.AngleAxis(p_angle, p_axis);
			else
				rotation = Quaternion.AngleAxis(p_angle, p_axis) * rotation;
		}

		public void LookAt(Vector3 p_worldPosition)
		{
			rotation = Quaternion.LookRotation(p_worldPosition - position);
		}

		internal override void CopyTo(Component p_clone)
		{
			Transform t = (Transform)p_clone;
			t.localPos = localPos;
			t.localRot = localRot;
			t.localScl = localScl;
		}
	}

	public enum Space
	{
		World,
		Self
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string p_menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type p_type) { }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string p_name) { }
	}
}
