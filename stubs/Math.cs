// Stand-in for UnityEngine's value types and math (Mathf, vectors, Quaternion, Matrix4x4, Color,
// Rect, Ray, Random, LayerMask): real math, with Unity's conventions (left-handed, degrees, Euler
// order Z then X then Y).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = PI / 180f;

		public static float Clamp(float p_value, float p_min, float p_max) { return p_value < p_min ? p_min : p_value > p_max ? p_max : p_value; }
		public static int Clamp(int p_value, int p_min, int p_max) { return p_value < p_min ? p_min : p_value > p_max ? p_max : p_value; }
		public static float Clamp01(float p_value) { return Clamp(p_value, 0f, 1f); }
		public static float Abs(float p_value) { return Math.Abs(p_value); }
		public static float Sqrt(float p_value) { return (float)Math.Sqrt(p_value); }
		public static int Min(int p_a, int p_b) { return p_a < p_b ? p_a : p_b; }
		public static int Max(int p_a, int p_b) { return p_a > p_b ? p_a : p_b; }
		public static float Max(float p_a, float p_b) { return p_a > p_b ? p_a : p_b; }
		public static float Tan(float p_value) { return (float)Math.Tan(p_value); }
		public static float Acos(float p_value) { return (float)Math.Acos(p_value); }
		/// <summary>
		/// As in Unity, zero counts as positive.
		/// </summary>
		public static float Sign(float p_value) { return p_value >= 0f ? 1f : -1f; }
		/// <summary>
		/// The ratio is clamped to 0..1.
		/// </summary>
		public static float Lerp(float p_from, float p_to, float p_ratio) { return p_from + (p_to - p_from) * Clamp01(p_ratio); }
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float p_x, float p_y) { x = p_x; y = p_y; }

		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static float Distance(Vector2 p_a, Vector2 p_b) { return (p_a - p_b).magnitude; }

		public static Vector2 operator +(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x + p_b.x, p_a.y + p_b.y); }
		public static Vector2 operator -(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x - p_b.x, p_a.y - p_b.y); }
		public static Vector2 operator -(Vector2 p_a) { return new Vector2(-p_a.x, -p_a.y); }
		public static Vector2 operator *(Vector2 p_a, float p_d) { return new Vector2(p_a.x * p_d, p_a.y * p_d); }
		public static Vector2 operator *(float p_d, Vector2 p_a) { return new Vector2(p_a.x * p_d, p_a.y * p_d); }
		public static Vector2 operator /(Vector2 p_a, float p_d) { return new Vector2(p_a.x / p_d, p_a.y / p_d); }
		public static bool operator ==(Vector2 p_a, Vector2 p_b) { return (p_a - p_b).magnitude < 1E-05f; }
		public static bool operator !=(Vector2 p_a, Vector2 p_b) { return !(p_a == p_b); }
		public override bool Equals(object p_other) { return p_other is Vector2 && this == (Vector2)p_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float p_x, float p_y, float p_z) { x = p_x; y = p_y; z = p_z; }
		public Vector3(float p_x, float p_y) { x = p_x; y = p_y; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		/// <summary>
		/// A vector too short to have a direction normalizes to zero, as in Unity.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

		public static float Distance(Vector3 p_a, Vector3 p_b) { return (p_a - p_b).magnitude; }
		public static float Dot(Vector3 p_a, Vector3 p_b) { return p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z; }
		/// <summary>
		/// Internal here, while Unity's Vector3.Cross is public, so scripts built against this stub
		/// cannot call it.
		/// </summary>
		internal static Vector3 Cross(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.y * p_b.z - p_a.z * p_b.y, p_a.z * p_b.x - p_a.x * p_b.z, p_a.x * p_b.y - p_a.y * p_b.x); }
		public static Vector3 Scale(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x * p_b.x, p_a.y * p_b.y, p_a.z * p_b.z); }
		public static Vector3 Reflect(Vector3 p_direction, Vector3 p_normal) { return p_direction - 2f * Dot(p_normal, p_direction) * p_normal; }
		/// <summary>
		/// Unsigned angle in degrees, 0 to 180.
		/// </summary>
		public static float Angle(Vector3 p_from, Vector3 p_to)
		{
			return (float)Math.Acos(Mathf.Clamp(Dot(p_from.normalized, p_to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector3 operator +(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z); }
		public static Vector3 operator -(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z); }
		public static Vector3 operator -(Vector3 p_a) { return new Vector3(-p_a.x, -p_a.y, -p_a.z); }
		public static Vector3 operator *(Vector3 p_a, float p_d) { return new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d); }
		public static Vector3 operator *(float p_d, Vector3 p_a) { return new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d); }
		public static Vector3 operator /(Vector3 p_a, float p_d) { return new Vector3(p_a.x / p_d, p_a.y / p_d, p_a.z / p_d); }
		/// <summary>
		/// Approximate, as in Unity: vectors closer than about 1e-5 compare equal.
		/// </summary>
		public static bool operator ==(Vector3 p_a, Vector3 p_b) { return (p_a - p_b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 p_a, Vector3 p_b) { return !(p_a == p_b); }
		public static implicit operator Vector3(Vector4 p_v) { return new Vector3(p_v.x, p_v.y, p_v.z); }
		public override bool Equals(object p_other) { return p_other is Vector3 && this == (Vector3)p_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float p_x, float p_y, float p_z, float p_w) { x = p_x; y = p_y; z = p_z; w = p_w; }

		public static Vector4 operator +(Vector4 p_a, Vector4 p_b) { return new Vector4(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z, p_a.w + p_b.w); }
		public static Vector4 operator -(Vector4 p_a, Vector4 p_b) { return new Vector4(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z, p_a.w - p_b.w); }
		public static Vector4 operator -(Vector4 p_a) { return new Vector4(-p_a.x, -p_a.y, -p_a.z, -p_a.w); }
		public static Vector4 operator *(Vector4 p_a, float p_d) { return new Vector4(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d, p_a.w * p_d); }
		public static Vector4 operator *(float p_d, Vector4 p_a) { return new Vector4(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d, p_a.w * p_d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	/// <summary>
	/// With no ToString override, a Quaternion prints as its type name in this stub, while Unity
	/// prints its four components.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float p_x, float p_y, float p_z, float p_w) { x = p_x; y = p_y; z = p_z; w = p_w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Euler angles in degrees, 0 to 360, in Unity's order: z, then x, then y.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				float sinX = 2f * (w * x - y * z);
				float ex, ey, ez;
				if (Math.Abs(sinX) < 0.99999f)
				{
					ex = (float)Math.Asin(sinX);
					ey = (float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
					ez = (float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
				}
				else
				{
					// Gimbal lock: x is a quarter turn and the roll is folded into y.
					ex = Math.Sign(sinX) * Mathf.PI * 0.5f;
					ey = (float)Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z));
					ez = 0f;
				}
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap(float p_degrees)
		{
			p_degrees %= 360f;
			return p_degrees < 0f ? p_degrees + 360f : p_degrees;
		}

		public static Quaternion AngleAxis(float p_angle, Vector3 p_axis)
		{
			Vector3 axis = p_axis.normalized;
			float half = p_angle * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 p_euler)
		{
			return AngleAxis(p_euler.y, Vector3.up) * AngleAxis(p_euler.x, Vector3.right) * AngleAxis(p_euler.z, Vector3.forward);
		}

		/// <summary>
		/// A zero forward gives identity, as Unity does (Unity also logs it).
		/// </summary>
		public static Quaternion LookRotation(Vector3 p_forward) { return LookRotation(p_forward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 p_forward, Vector3 p_up)
		{
			Vector3 f = p_forward.normalized;
			if (f == Vector3.zero)
				return identity;
			Vector3 r = Vector3.Cross(p_up, f);
			if (r.sqrMagnitude < 1E-10f)
				return FromToRotation(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		/// <summary>
		/// Rotation whose columns are the given orthonormal right, up and forward axes.
		/// </summary>
		static Quaternion FromBasis(Vector3 p_r, Vector3 p_u, Vector3 p_f)
		{
			float m00 = p_r.x, m10 = p_r.y, m20 = p_r.z;
			float m01 = p_u.x, m11 = p_u.y, m21 = p_u.z;
			float m02 = p_f.x, m12 = p_f.y, m22 = p_f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize(q);
		}

		public static Quaternion FromToRotation(Vector3 p_from, Vector3 p_to)
		{
			Vector3 a = p_from.normalized;
			Vector3 b = p_to.normalized;
			float dot = Vector3.Dot(a, b);
			if (dot > 0.999999f)
				return identity;
			if (dot < -0.999999f)
			{
				// Opposite vectors: half a turn about any axis square to the first.
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < 1E-6f)
					axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			return AngleAxis(Vector3.Angle(a, b), Vector3.Cross(a, b));
		}

		/// <summary>
		/// Internal here, while Unity's Quaternion.Inverse is public; it returns the conjugate,
		/// which is the inverse only for a unit quaternion.
		/// </summary>
		internal static Quaternion Inverse(Quaternion p_q) { return new Quaternion(-p_q.x, -p_q.y, -p_q.z, p_q.w); }

		static float Dot(Quaternion p_a, Quaternion p_b) { return p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z + p_a.w * p_b.w; }

		static Quaternion Normalize(Quaternion p_q)
		{
			float m = (float)Math.Sqrt(Dot(p_q, p_q));
			return m < 1E-10f ? identity : new Quaternion(p_q.x / m, p_q.y / m, p_q.z / m, p_q.w / m);
		}

		/// <summary>
		/// Spherical interpolation along the shorter arc; the ratio is clamped to 0..1.
		/// </summary>
		public static Quaternion Slerp(Quaternion p_a, Quaternion p_b, float p_ratio)
		{
			float t = Mathf.Clamp01(p_ratio);
			float cos = Dot(p_a, p_b);
			if (cos < 0f)
			{
				p_b = new Quaternion(-p_b.x, -p_b.y, -p_b.z, -p_b.w);
				cos = -cos;
			}
			float ka, kb;
			if (cos > 0.9995f)
			{
				ka = 1f - t;
				kb = t;
			}
			else
			{
				float angle = (float)Math.Acos(cos);
				float sin = (float)Math.Sin(angle);
				ka = (float)Math.Sin((1f - t) * angle) / sin;
				kb = (float)Math.Sin(t * angle) / sin;
			}
			return Normalize(new Quaternion(p_a.x * ka + p_b.x * kb, p_a.y * ka + p_b.y * kb, p_a.z * ka + p_b.z * kb, p_a.w * ka + p_b.w * kb));
		}

		/// <summary>
		/// Normalized linear interpolation along the shorter arc; the ratio is clamped to 0..1.
		/// </summary>
		public static Quaternion Lerp(Quaternion p_a, Quaternion p_b, float p_ratio)
		{
			float t = Mathf.Clamp01(p_ratio);
			float sign = Dot(p_a, p_b) < 0f ? -1f : 1f;
			return Normalize(new Quaternion(p_a.x + (sign * p_b.x - p_a.x) * t, p_a.y + (sign * p_b.y - p_a.y) * t, p_a.z + (sign * p_b.z - p_a.z) * t, p_a.w + (sign * p_b.w - p_a.w) * t));
		}

		public static Quaternion operator *(Quaternion p_a, Quaternion p_b)
		{
			return new Quaternion(
				p_a.w * p_b.x + p_a.x * p_b.w + p_a.y * p_b.z - p_a.z * p_b.y,
				p_a.w * p_b.y + p_a.y * p_b.w + p_a.z * p_b.x - p_a.x * p_b.z,
				p_a.w * p_b.z + p_a.z * p_b.w + p_a.x * p_b.y - p_a.y * p_b.x,
				p_a.w * p_b.w - p_a.x * p_b.x - p_a.y * p_b.y - p_a.z * p_b.z);
		}

		public static Vector3 operator *(Quaternion p_q, Vector3 p_v)
		{
			Vector3 u = new Vector3(p_q.x, p_q.y, p_q.z);
			Vector3 t = 2f * Vector3.Cross(u, p_v);
			return p_v + p_q.w * t + Vector3.Cross(u, t);
		}

		/// <summary>
		/// Approximate, as in Unity: rotations closer than about 0.16 degrees compare equal.
		/// </summary>
		public static bool operator ==(Quaternion p_a, Quaternion p_b) { return Dot(p_a, p_b) > 0.999999f; }
		public static bool operator !=(Quaternion p_a, Quaternion p_b) { return !(p_a == p_b); }
		public override bool Equals(object p_other) { return p_other is Quaternion && this == (Quaternion)p_other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
	}

	/// <summary>
	/// Row-major 4x4 matrix acting on column vectors, as Unity's.
	/// </summary>
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = m.m11 = m.m22 = m.m33 = 1f;
				return m;
			}
		}

		public static Matrix4x4 TRS(Vector3 p_position, Quaternion p_rotation, Vector3 p_scale)
		{
			Vector3 r = p_rotation * Vector3.right * p_scale.x;
			Vector3 u = p_rotation * Vector3.up * p_scale.y;
			Vector3 f = p_rotation * Vector3.forward * p_scale.z;
			Matrix4x4 m = identity;
			m.m00 = r.x; m.m10 = r.y; m.m20 = r.z;
			m.m01 = u.x; m.m11 = u.y; m.m21 = u.z;
			m.m02 = f.x; m.m12 = f.y; m.m22 = f.z;
			m.m03 = p_position.x; m.m13 = p_position.y; m.m23 = p_position.z;
			return m;
		}

		/// <summary>
		/// Private in this stub, while Unity's Matrix4x4 row and column indexer is public.
		/// </summary>
		float this[int p_row, int p_column]
		{
			get
			{
				switch (p_row * 4 + p_column)
				{
					case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
					case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
					case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
					case 12: return m30; case 13: return m31; case 14: return m32; default: return m33;
				}
			}
			set
			{
				switch (p_row * 4 + p_column)
				{
					case 0: m00 = value; break; case 1: m01 = value; break; case 2: m02 = value; break; case 3: m03 = value; break;
					case 4: m10 = value; break; case 5: m11 = value; break; case 6: m12 = value; break; case 7: m13 = value; break;
					case 8: m20 = value; break; case 9: m21 = value; break; case 10: m22 = value; break; case 11: m23 = value; break;
					case 12: m30 = value; break; case 13: m31 = value; break; case 14: m32 = value; break; default: m33 = value; break;
				}
			}
		}

		public Vector4 GetRow(int p_row)
		{
			return new Vector4(this[p_row, 0], this[p_row, 1], this[p_row, 2], this[p_row, 3]);
		}

		public Vector3 MultiplyPoint3x4(Vector3 p_point)
		{
			return new Vector3(
				m00 * p_point.x + m01 * p_point.y + m02 * p_point.z + m03,
				m10 * p_point.x + m11 * p_point.y + m12 * p_point.z + m13,
				m20 * p_point.x + m21 * p_point.y + m22 * p_point.z + m23);
		}

		/// <summary>
		/// General inverse by cofactors; a singular matrix (a zero scale) gives all NaN.
		/// </summary>
		public Matrix4x4 inverse
		{
			get
			{
				float[] a = new float[16];
				for (int i = 0; i < 16; i++)
					a[i] = this[i / 4, i % 4];
				float[] inv = new float[16];
				inv[0] = a[5] * a[10] * a[15] - a[5] * a[11] * a[14] - a[9] * a[6] * a[15] + a[9] * a[7] * a[14] + a[13] * a[6] * a[11] - a[13] * a[7] * a[10];
				inv[4] = -a[4] * a[10] * a[15] + a[4] * a[11] * a[14] + a[8] * a[6] * a[15] - a[8] * a[7] * a[14] - a[12] * a[6] * a[11] + a[12] * a[7] * a[10];
				inv[8] = a[4] * a[9] * a[15] - a[4] * a[11] * a[13] - a[8] * a[5] * a[15] + a[8] * a[7] * a[13] + a[12] * a[5] * a[11] - a[12] * a[7] * a[9];
				inv[12] = -a[4] * a[9] * a[14] + a[4] * a[10] * a[13] + a[8] * a[5] * a[14] - a[8] * a[6] * a[13] - a[12] * a[5] * a[10] + a[12] * a[6] * a[9];
				inv[1] = -a[1] * a[10] * a[15] + a[1] * a[11] * a[14] + a[9] * a[2] * a[15] - a[9] * a[3] * a[14] - a[13] * a[2] * a[11] + a[13] * a[3] * a[10];
				inv[5] = a[0] * a[10] * a[15] - a[0] * a[11] * a[14] - a[8] * a[2] * a[15] + a[8] * a[3] * a[14] + a[12] * a[2] * a[11] - a[12] * a[3] * a[10];
				inv[9] = -a[0] * a[9] * a[15] + a[0] * a[11] * a[13] + a[8] * a[1] * a[15] - a[8] * a[3] * a[13] - a[12] * a[1] * a[11] + a[12] * a[3] * a[9];
				inv[13] = a[0] * a[9] * a[14] - a[0] * a[10] * a[13] - a[8] * a[1] * a[14] + a[8] * a[2] * a[13] + a[12] * a[1] * a[10] - a[12] * a[2] * a[9];
				inv[2] = a[1] * a[6] * a[15] - a[1] * a[7] * a[14] - a[5] * a[2] * a[15] + a[5] * a[3] * a[14] + a[13] * a[2] * a[7] - a[13] * a[3] * a[6];
				inv[6] = -a[0] * a[6] * a[15] + a[0] * a[7] * a[14] + a[4] * a[2] * a[15] - a[4] * a[3] * a[14] - a[12] * a[2] * a[7] + a[12] * a[3] * a[6];
				inv[10] = a[0] * a[5] * a[15] - a[0] * a[7] * a[13] - a[4] * a[1] * a[15] + a[4] * a[3] * a[13] + a[12] * a[1] * a[7] - a[12] * a[3] * a[5];
				inv[14] = -a[0] * a[5] * a[14] + a[0] * a[6] * a[13] + a[4] * a[1] * a[14] - a[4] * a[2] * a[13] - a[12] * a[1] * a[6] + a[12] * a[2] * a[5];
				inv[3] = -a[1] * a[6] * a[11] + a[1] * a[7] * a[10] + a[5] * a[2] * a[11] - a[5] * a[3] * a[10] - a[9] * a[2] * a[7] + a[9] * a[3] * a[6];
				inv[7] = a[0] * a[6] * a[11] - a[0] * a[7] * a[10] - a[4] * a[2] * a[11] + a[4] * a[3] * a[10] + a[8] * a[2] * a[7] - a[8] * a[3] * a[6];
				inv[11] = -a[0] * a[5] * a[11] + a[0] * a[7] * a[9] + a[4] * a[1] * a[11] - a[4] * a[3] * a[9] - a[8] * a[1] * a[7] + a[8] * a[3] * a[5];
				inv[15] = a[0] * a[5] * a[10] - a[0] * a[6] * a[9] - a[4] * a[1] * a[10] + a[4] * a[2] * a[9] + a[8] * a[1] * a[6] - a[8] * a[2] * a[5];
				float det = a[0] * inv[0] + a[1] * inv[4] + a[2] * inv[8] + a[3] * inv[12];
				Matrix4x4 m = new Matrix4x4();
				for (int i = 0; i < 16; i++)
					m[i / 4, i % 4] = inv[i] / det;
				return m;
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 p_a, Matrix4x4 p_b)
		{
			Matrix4x4 m = new Matrix4x4();
			for (int r = 0; r < 4; r++)
				for (int c = 0; c < 4; c++)
					m[r, c] = p_a[r, 0] * p_b[0, c] + p_a[r, 1] * p_b[1, c] + p_a[r, 2] * p_b[2, c] + p_a[r, 3] * p_b[3, c];
			return m;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float p_r, float p_g, float p_b, float p_a) { r = p_r; g = p_g; b = p_b; a = p_a; }
		public Color(float p_r, float p_g, float p_b) : this(p_r, p_g, p_b, 1f) { }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.9215686f, 0.01568628f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }

		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float p_x, float p_y, float p_width, float p_height) { x = p_x; y = p_y; width = p_width; height = p_height; }

		/// <summary>
		/// Read-only and internal here, while Unity's Rect.xMax and yMax are public and can be set.
		/// </summary>
		internal float xMax { get { return x + width; } }
		internal float yMax { get { return y + height; } }

		public override string ToString() { return string.Format("(x:{0:F0}, y:{1:F0}, width:{2:F0}, height:{3:F0})", x, y, width, height); }
	}

	public struct Ray
	{
		Vector3 _origin;
		Vector3 _direction;

		public Ray(Vector3 p_origin, Vector3 p_direction) { _origin = p_origin; _direction = p_direction.normalized; }

		/// <summary>
		/// Read-only in this stub, while Unity's Ray.origin and Ray.direction can also be set.
		/// </summary>
		public Vector3 origin { get { return _origin; } }
		public Vector3 direction { get { return _direction; } }
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	/// <summary>
	/// Layer bit mask; values come from the inspector (here, the host) and convert to and from int.
	/// </summary>
	public struct LayerMask
	{
		int _mask;

		public static implicit operator int(LayerMask p_mask) { return p_mask._mask; }
		public static implicit operator LayerMask(int p_mask) { LayerMask m; m._mask = p_mask; return m; }

		/// <summary>
		/// Index of a layer named in the project settings (Engine.layerNames), or -1.
		/// </summary>
		public static int NameToLayer(string p_name) { return Array.IndexOf(Engine.layerNames, p_name); }
	}

	/// <summary>
	/// Integer ranges exclude the maximum; float ranges include both ends.
	/// </summary>
	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same sequence until seed is set, unlike Unity,
		/// whose sequence differs from run to run.
		/// </summary>
		static System.Random _random = new System.Random(0);
		static int _seed;

		public static int seed
		{
			get { return _seed; }
			set { _seed = value; _random = new System.Random(value); }
		}

		public static int Range(int p_min, int p_max) { return p_max > p_min ? _random.Next(p_min, p_max) : p_min; }

		public static float Range(float p_min, float p_max)
		{
			float value = (float)(_random.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));
			return p_min + (p_max - p_min) * value;
		}
	}
}
