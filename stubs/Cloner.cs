// Stand-in for Unity's Instantiate: copies a GameObject hierarchy as Unity's serializer would, so
// public fields are copied, private ones keep their initial values, [Serializable] classes are
// copied deeply and references to objects inside the copied hierarchy point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Copies a GameObject tree for Instantiate in two passes: CloneTree builds bare objects and
	/// empty components and records each source object, transform and component against its copy in
	/// one map keyed by reference; then each mapped component copies its own state, and for scripts
	/// Copy carries over the public fields, sending any reference found in the map to its copy,
	/// before Deserialize fills their null strings, arrays, lists and serializable objects.
	/// Position and rotation are set before WakeTree runs the clone's Awake and OnEnable.
	/// </summary>
	internal static class Cloner
	{
		internal static Object Instantiate(Object p_original, Vector3 p_position, Quaternion p_rotation)
		{
			GameObject source = p_original as GameObject ?? ((Component)p_original).go;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			Func<object, object> remap = o => { object m; return map.TryGetValue(o, out m) ? m : o; };
			foreach (KeyValuePair<object, object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from == null)
					continue;
				Component to = (Component)pair.Value;
				from.CopyTo(to);
				if (from is Behaviour)
					((Behaviour)to).isEnabled = ((Behaviour)from).isEnabled;
				if (from is MonoBehaviour)
				{
					CopyFields(from, to, remap);
					Deserialize(to);
				}
			}
			clone.transform.position = p_position;
			clone.transform.rotation = p_rotation;
			Engine.WakeTree(clone);
			return p_original is GameObject ? clone : (Object)map[p_original];
		}

		/// <summary>
		/// Fills what Unity's deserializer never leaves null: public arrays and lists become empty,
		/// strings become "", and [Serializable] class fields get an instance (to a depth of 7).
		/// </summary>
		internal static void Deserialize(object p_target, int p_depth = 0)
		{
			if (p_depth > 7)
				return;
			Type stop = p_target is Object ? typeof(MonoBehaviour) : typeof(object);
			for (Type t = p_target.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsNotSerialized)
						continue;
					Type type = field.FieldType;
					object value = field.GetValue(p_target);
					if (value == null)
					{
						if (type == typeof(string))
							value = "";
						else if (type.IsArray)
							value = Array.CreateInstance(type.GetElementType(), 0);
						else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
							value = Activator.CreateInstance(type);
						else if (Serializable(type) && type.GetConstructor(Type.EmptyTypes) != null)
							value = Activator.CreateInstance(type);
						else
							continue;
						field.SetValue(p_target, value);
					}
					if (Serializable(type))
						Deserialize(value, p_depth + 1);
					else if (type.IsArray && Serializable(type.GetElementType()))
						foreach (object item in (Array)value)
							if (item != null)
								Deserialize(item, p_depth + 1);
				}
		}

		/// <summary>
		/// A plain class that Unity serializes by value: [Serializable] and not a UnityEngine.Object.
		/// </summary>
		static bool Serializable(Type p_type)
		{
			return p_type.IsClass && p_type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(p_type);
		}

		static GameObject CloneTree(GameObject p_source, Transform p_parent, Dictionary<object, object> p_map)
		{
			GameObject go = new GameObject(p_source.name);
			go.tag = p_source.tag;
			go.layer = p_source.layer;
			go.activeSelf = p_source.activeSelf;
			p_map[p_source] = go;
			p_map[p_source.transform] = go.transform;
			if (p_parent != null)
			{
				go.transform.parentTransform = p_parent;
				p_parent.children.Add(go.transform);
			}
			for (int i = 1; i < p_source.components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(p_source.components[i].GetType(), true);
				go.Attach(c);
				p_map[p_source.components[i]] = c;
			}
			foreach (Transform child in p_source.transform.children)
				CloneTree(child.go, go.transform, p_map);
			return go;
		}

		/// <summary>
		/// The serialized fields: public, not static, not readonly and not [NonSerialized].
		/// </summary>
		static void CopyFields(object p_from, object p_to, Func<object, object> p_remap)
		{
			for (Type t = p_from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsNotSerialized)
						continue;
					object value;
					if (Copy(field.GetValue(p_from), field.FieldType, p_remap, out value))
						field.SetValue(p_to, value);
				}
		}

		static bool Copy(object p_value, Type p_type, Func<object, object> p_remap, out object p_copy)
		{
			p_copy = null;
			if (p_value == null)
				return p_type.IsValueType == false;
			if (p_value is Object)
			{
				p_copy = p_remap(p_value);
				return true;
			}
			if (p_type.IsValueType || p_value is string)
			{
				p_copy = p_value;
				return true;
			}
			if (p_type.IsArray)
			{
				Array source = (Array)p_value;
				Array copy = Array.CreateInstance(p_type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object element;
					if (Copy(source.GetValue(i), p_type.GetElementType(), p_remap, out element))
						copy.SetValue(element, i);
				}
				p_copy = copy;
				return true;
			}
			if (p_type.IsGenericType && p_type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(p_type);
				foreach (object item in (IList)p_value)
				{
					object element;
					Copy(item, p_type.GetGenericArguments()[0], p_remap, out element);
					copy.Add(element);
				}
				p_copy = copy;
				return true;
			}
			if (Serializable(p_type))
			{
				object copy = p_type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(p_type, true)
					: RuntimeHelpers.GetUninitializedObject(p_type);
				CopyFields(p_value, copy, p_remap);
				p_copy = copy;
				return true;
			}
			return false;
		}
	}
}
