using System;
using System.Reflection;

namespace com.branevia.system
{
	/// <summary>
	/// A field or property found by name on an object, at any access level and on any base class, so
	/// that tweens and timers can drive private wrappers by name.
	/// </summary>
	public class Member
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private object _target;
		private FieldInfo _field;
		private PropertyInfo _property;

		public Type type { get { return _field != null ? _field.FieldType : _property.PropertyType; } }

		/// <summary>
		/// The most derived declaration wins; a missing member gives null.
		/// </summary>
		public static Member Find(object p_target, string p_name)
		{
			for (Type t = p_target.GetType(); t != null; t = t.BaseType)
			{
				Member member = new Member();
				member._target = p_target;
				member._field = t.GetField(p_name, Flags);
				member._property = member._field == null ? t.GetProperty(p_name, Flags) : null;
				if (member._field != null || member._property != null)
					return member;
			}
			return null;
		}

		public object Get()
		{
			return _field != null ? _field.GetValue(_target) : _property.GetValue(_target, null);
		}

		public void Set(object p_value)
		{
			if (_field != null)
				_field.SetValue(_target, p_value);
			else
				_property.SetValue(_target, p_value, null);
		}

		/// <summary>
		/// A number given for a member of another numeric type is converted, as an int for a float.
		/// </summary>
		public object Convert(object p_value)
		{
			if (p_value != null && p_value.GetType() != type && p_value is IConvertible && type.IsPrimitive)
				return System.Convert.ChangeType(p_value, type);
			return p_value;
		}
	}
}
