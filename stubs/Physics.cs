// Stand-in for UnityEngine's physics, plain but working, since every hit, pick-up, door and trigger
// of the game arrives through it: box, sphere and capsule colliders and the CharacterController,
// raycasts and overlap tests with layer masks, rigid bodies that integrate their velocity and are
// pushed out of what they touch, and the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse,
		VelocityChange
	}

	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	/// <summary>
	/// A world-space shape: a capsule (a sphere when both ends meet) or an oriented box.
	/// </summary>
	internal struct Shape
	{
		public bool box;
		public Vector3 a, b;
		public float radius;
		public Vector3 center;
		public Vector3 ax, ay, az;
		public Vector3 half;
		public Vector3[] axes { get { return new[] { ax, ay, az }; } }
		public float[] halves { get { return new[] { half.x, half.y, half.z }; } }

		/// <summary>
		/// A sphere around the shape, for a quick test before the exact one.
		/// </summary>
		public Vector3 boundCenter { get { return box ? center : (a + b) * 0.5f; } }
		public float boundRadius { get { return box ? half.magnitude : (b - a).magnitude * 0.5f + radius; } }

		public static bool Near(Shape p_a, Shape p_b, float p_margin)
		{
			return (p_a.boundCenter - p_b.boundCenter).magnitude <= p_a.boundRadius + p_b.boundRadius + p_margin;
		}

		/// <summary>
		/// The nearest point of the shape's solid to p (p itself when inside).
		/// </summary>
		public Vector3 Closest(Vector3 p_point)
		{
			if (!box)
			{
				Vector3 s = Physics.ClosestOnSegment(a, b, p_point);
				Vector3 d = p_point - s;
				return d.magnitude <= radius ? p_point : s + d.normalized * radius;
			}
			Vector3 o = p_point - center;
			return center
				+ ax * Mathf.Clamp(Vector3.Dot(o, ax), -half.x, half.x)
				+ ay * Mathf.Clamp(Vector3.Dot(o, ay), -half.y, half.y)
				+ az * Mathf.Clamp(Vector3.Dot(o, az), -half.z, half.z);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		/// <summary>
		/// Outside any GameObject; such a collider compares equal to null.
		/// </summary>
		public Collider() { }

		internal virtual Shape shape { get { return new Shape(); } }

		/// <summary>
		/// The Rigidbody or CharacterController that carries this collider: its own object's or the
		/// nearest ancestor's.
		/// </summary>
		internal Component body
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parentTransform)
				{
					Component c = (Component)t.go.GetComponent<Rigidbody>() ?? t.go.GetComponent<CharacterController>();
					if (c != null)
						return c;
				}
				return null;
			}
		}

		internal override void CopyTo(Component p_clone) { ((Collider)p_clone).isTrigger = isTrigger; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Shape shape
		{
			get
			{
				Transform t = transform;
				Vector3 s = t.lossyScale;
				Shape shape = new Shape();
				shape.box = true;
				shape.center = t.TransformPoint(center);
				shape.ax = t.right;
				shape.ay = t.up;
				shape.az = t.forward;
				shape.half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
				return shape;
			}
		}

		internal override void CopyTo(Component p_clone)
		{
			base.CopyTo(p_clone);
			((BoxCollider)p_clone).center = center;
			((BoxCollider)p_clone).size = size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Shape shape
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Shape shape = new Shape();
				shape.a = shape.b = transform.TransformPoint(center);
				shape.radius = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return shape;
			}
		}

		internal override void CopyTo(Component p_clone)
		{
			base.CopyTo(p_clone);
			((SphereCollider)p_clone).center = center;
			((SphereCollider)p_clone).radius = radius;
		}
	}

	/// <summary>
	/// Upright capsule along the object's local y.
	/// </summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		internal static Shape Capsule(Transform p_transform, Vector3 p_center, float p_radius, float p_height)
		{
			Vector3 s = p_transform.lossyScale;
			Shape shape = new Shape();
			shape.radius = p_radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float halfSegment = Math.Max(0f, p_height * 0.5f * Math.Abs(s.y) - shape.radius);
			Vector3 c = p_transform.TransformPoint(p_center);
			shape.a = c - p_transform.up * halfSegment;
			shape.b = c + p_transform.up * halfSegment;
			return shape;
		}

		internal override Shape shape { get { return Capsule(transform, center, radius, height); } }

		internal override void CopyTo(Component p_clone)
		{
			base.CopyTo(p_clone);
			CapsuleCollider c = (CapsuleCollider)p_clone;
			c.center = center;
			c.radius = radius;
			c.height = height;
		}
	}

	/// <summary>
	/// Move moves the object and pushes it out of the solid colliders it runs into; standing on one
	/// reports CollisionFlags.Below and isGrounded.
	/// </summary>
	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public CollisionFlags collisionFlags { get; private set; }
		public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }

		internal override Shape shape { get { return CapsuleCollider.Capsule(transform, center, radius, height); } }

		public CollisionFlags Move(Vector3 p_motion)
		{
			transform.position += p_motion;
			collisionFlags = Physics.Resolve(this, 1f);
			return collisionFlags;
		}

		internal override void CopyTo(Component p_clone)
		{
			base.CopyTo(p_clone);
			CharacterController c = (CharacterController)p_clone;
			c.center = center;
			c.radius = radius;
			c.height = height;
		}
	}

	/// <summary>
	/// Integrates its velocity each fixed step, with gravity unless kinematic.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity = true;
		public bool freezeRotation { get; set; }
		public bool detectCollisions { get; set; } = true;

		/// <summary>
		/// Every body weighs 1, so an impulse changes the velocity by the push, as a velocity change
		/// does.
		/// </summary>
		public void AddForce(Vector3 p_force, ForceMode p_mode)
		{
			velocity += p_force;
		}

		/// <summary>
		/// The body does not spin, so only the push is kept.
		/// </summary>
		public void AddForceAtPosition(Vector3 p_force, Vector3 p_position, ForceMode p_mode) { AddForce(p_force, p_mode); }

		public void AddTorque(Vector3 p_torque) { }

		internal override void CopyTo(Component p_clone)
		{
			Rigidbody r = (Rigidbody)p_clone;
			r.velocity = velocity;
			r.isKinematic = isKinematic;
			r.useGravity = useGravity;
			r.freezeRotation = freezeRotation;
			r.detectCollisions = detectCollisions;
		}
	}

	public static class Physics
	{
		const float Skin = 0.02f;
		const int DefaultRaycastLayers = ~(1 << 2);

		static HashSet<(Collider, Collider)> _triggerPairs = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> _contactPairs = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> _contactsNow = new HashSet<(Collider, Collider)>();

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		internal static void Reset()
		{
			_triggerPairs.Clear();
			_contactPairs.Clear();
		}

		/// <summary>
		/// Colliders of active scene objects.
		/// </summary>
		static List<Collider> Colliders()
		{
			return Engine.FindAll<Collider>().FindAll(c => c.go.activeSelf);
		}

		internal static Vector3 ClosestOnSegment(Vector3 p_a, Vector3 p_b, Vector3 p_point)
		{
			Vector3 ab = p_b - p_a;
			float len = Vector3.Dot(ab, ab);
			if (len < 1E-12f)
				return p_a;
			return p_a + ab * Mathf.Clamp01(Vector3.Dot(p_point - p_a, ab) / len);
		}

		/// <summary>
		/// Closest points of two segments.
		/// </summary>
		static void ClosestSegments(Vector3 p_start1, Vector3 p_end1, Vector3 p_start2, Vector3 p_end2, out Vector3 p_closest1, out Vector3 p_closest2)
		{
			Vector3 d1 = p_end1 - p_start1, d2 = p_end2 - p_start2, r = p_start1 - p_start2;
			float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
			float s, t;
			if (a < 1E-12f && e < 1E-12f) { s = t = 0f; }
			else if (a < 1E-12f) { s = 0f; t = Mathf.Clamp01(f / e); }
			else
			{
				float c = Vector3.Dot(d1, r);
				if (e < 1E-12f) { t = 0f; s = Mathf.Clamp01(-c / a); }
				else
				{
					float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
					s = denom > 1E-12f ? Mathf.Clamp01((b * f - c * e) / denom) : 0f;
					t = (b * s + f) / e;
					if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
					else if (t > 1f) { t = 1f; s = Mathf.Clamp01((b - c) / a); }
				}
			}
			p_closest1 = p_start1 + d1 * s;
			p_closest2 = p_start2 + d2 * t;
		}

		/// <summary>
		/// How far two shapes overlap (negative when apart) and the direction that pushes the first
		/// out of the second.
		/// </summary>
		static float Penetration(Shape p_a, Shape p_b, out Vector3 p_normal, out Vector3 p_point)
		{
			if (p_a.box && p_b.box)
			{
				// Two boxes are taken as their bounding spheres.
				p_a = Bound(p_a);
				p_b = Bound(p_b);
			}
			if (!p_a.box && !p_b.box)
			{
				Vector3 ca, cb;
				ClosestSegments(p_a.a, p_a.b, p_b.a, p_b.b, out ca, out cb);
				Vector3 d = ca - cb;
				float dist = d.magnitude;
				p_normal = dist > 1E-6f ? d / dist : Vector3.up;
				p_point = cb + p_normal * p_b.radius;
				return p_a.radius + p_b.radius - dist;
			}
			bool flip = p_a.box;
			Shape cap = flip ? p_b : p_a;
			Shape box = flip ? p_a : p_b;
			// The nearest points of a segment and a box, found by turns.
			Vector3 s = ClosestOnSegment(cap.a, cap.b, box.center);
			Vector3 q = box.Closest(s);
			for (int i = 0; i < 4; i++)
			{
				s = ClosestOnSegment(cap.a, cap.b, q);
				q = box.Closest(s);
			}
			Vector3 dq = s - q;
			float depth;
			Vector3 n;
			if (dq.sqrMagnitude > 1E-12f)
			{
				float dist = dq.magnitude;
				n = dq / dist;
				depth = cap.radius - dist;
			}
			else
			{
				// The segment reaches inside the box: out through the nearest face, though never
				// downward, so that nothing is pushed through the ground.
				Vector3 o = s - box.center;
				float best = float.MaxValue;
				n = Vector3.up;
				Vector3[] axes = box.axes;
				float[] halves = box.halves;
				for (int i = 0; i < 3; i++)
				{
					float along = Vector3.Dot(o, axes[i]);
					float gap = halves[i] - Math.Abs(along);
					Vector3 face = along >= 0f ? axes[i] : -axes[i];
					if (gap < best && face.y > -0.7f)
					{
						best = gap;
						n = face;
					}
				}
				depth = cap.radius + best;
			}
			p_point = q;
			p_normal = flip ? -n : n;
			return depth;
		}

		static Shape Bound(Shape p_box)
		{
			Shape s = new Shape();
			s.a = s.b = p_box.center;
			s.radius = p_box.half.magnitude;
			return s;
		}

		/// <summary>
		/// The colliders of the scene's active objects, with their shapes and bodies as they are now.
		/// </summary>
		class World
		{
			public List<Collider> colliders = Colliders();
			public List<Shape> shapes = new List<Shape>();
			public List<Component> bodies = new List<Component>();

			public World()
			{
				foreach (Collider c in colliders)
				{
					shapes.Add(c.shape);
					bodies.Add(c.body);
				}
			}
		}

		internal static CollisionFlags Resolve(Collider p_collider, float p_share)
		{
			return Resolve(p_collider, p_share, new World());
		}

		/// <summary>
		/// Pushes the body's solid colliders out of the solid colliders of everything else, and
		/// reports which way it was pushed. p_share is the part of each push this body takes.
		/// </summary>
		static CollisionFlags Resolve(Collider p_collider, float p_share, World p_world)
		{
			CollisionFlags flags = CollisionFlags.None;
			Component body = p_collider.body;
			Transform moved = (body ?? p_collider).transform;
			Rigidbody own = body as Rigidbody;
			Shape shape = p_collider.shape;
			for (int pass = 0; pass < 3; pass++)
				for (int i = 0; i < p_world.colliders.Count; i++)
				{
					Collider other = p_world.colliders[i];
					if (other.isTrigger || other == p_collider || (p_world.bodies[i] != null && p_world.bodies[i] == body) || !Shape.Near(shape, p_world.shapes[i], Skin))
						continue;
					Vector3 n, point;
					float depth = Penetration(shape, p_world.shapes[i], out n, out point);
					if (depth <= -Skin)
						continue;
					if (pass == 0)
						_contactsNow.Add(Key(p_collider, other));
					flags |= n.y > 0.7f ? CollisionFlags.Below : n.y < -0.7f ? CollisionFlags.Above : CollisionFlags.Sides;
					if (depth <= 0f)
						continue;
					Rigidbody rb = p_world.bodies[i] as Rigidbody;
					float share = rb != null && !rb.isKinematic && p_share < 1f ? p_share : 1f;
					moved.position += n * depth * share;
					shape = p_collider.shape;
					if (own != null && Vector3.Dot(own.velocity, n) < 0f)
						own.velocity -= n * Vector3.Dot(own.velocity, n);
				}
			int index = p_world.colliders.IndexOf(p_collider);
			if (index >= 0)
				p_world.shapes[index] = shape;
			return flags;
		}

		static (Collider, Collider) Key(Collider p_a, Collider p_b)
		{
			return p_a.GetHashCode() < p_b.GetHashCode() ? (p_a, p_b) : (p_b, p_a);
		}

		/// <summary>
		/// One fixed step: moving bodies integrate and are pushed out, then the trigger and collision
		/// messages go to both objects of each pair.
		/// </summary>
		internal static void Simulate(float p_deltaTime)
		{
			_contactsNow = new HashSet<(Collider, Collider)>();
			World world = new World();
			for (int i = 0; i < world.colliders.Count; i++)
			{
				Collider c = world.colliders[i];
				Rigidbody rb = world.bodies[i] as Rigidbody;
				if (rb == null || rb.isKinematic || rb.go != c.go)
					continue;
				// A body moves once, by its first collider, and only solid ones are pushed out.
				if (c == rb.GetComponent<Collider>())
				{
					if (rb.useGravity)
						rb.velocity += gravity * p_deltaTime;
					rb.transform.position += rb.velocity * p_deltaTime;
				}
				if (!c.isTrigger)
					Resolve(c, 0.5f, world);
			}

			HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
			List<Collider> all = world.colliders;
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					Component ba = world.bodies[i], bb = world.bodies[j];
					if ((ba == null && bb == null) || ba == bb || !Shape.Near(world.shapes[i], world.shapes[j], 0f))
						continue;
					Vector3 n, point;
					if (Penetration(world.shapes[i], world.shapes[j], out n, out point) >= 0f)
						triggers.Add(Key(a, b));
				}
			foreach ((Collider, Collider) pair in triggers)
			{
				string message = _triggerPairs.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Engine.SendToObject(pair.Item1.go, message, pair.Item2);
				Engine.SendToObject(pair.Item2.go, message, pair.Item1);
			}
			_triggerPairs = triggers;

			foreach ((Collider, Collider) pair in _contactsNow)
				if (!_contactPairs.Contains(pair))
				{
					Vector3 n, point;
					Penetration(pair.Item1.shape, pair.Item2.shape, out n, out point);
					Engine.SendToObject(pair.Item1.go, "OnCollisionEnter", Contact(pair.Item2, point));
					Engine.SendToObject(pair.Item2.go, "OnCollisionEnter", Contact(pair.Item1, point));
				}
			_contactPairs = _contactsNow;
		}

		static Collision Contact(Collider p_other, Vector3 p_point)
		{
			ContactPoint contact = new ContactPoint();
			contact.point = p_point;
			return new Collision { collider = p_other, contacts = new[] { contact } };
		}

		/// <summary>
		/// Distance along a unit ray to where it enters the shape, or -1 when it misses or starts
		/// inside.
		/// </summary>
		static float Enter(Shape p_shape, Vector3 p_origin, Vector3 p_direction, out Vector3 p_normal)
		{
			p_normal = Vector3.up;
			if (p_shape.box)
			{
				Vector3[] axes = p_shape.axes;
				float[] halves = p_shape.halves;
				Vector3 o = p_origin - p_shape.center;
				float near = float.MinValue, far = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float e = Vector3.Dot(o, axes[i]), f = Vector3.Dot(p_direction, axes[i]);
					if (Math.Abs(f) < 1E-9f)
					{
						if (Math.Abs(e) > halves[i])
							return -1f;
						continue;
					}
					float t1 = (-halves[i] - e) / f, t2 = (halves[i] - e) / f;
					Vector3 n1 = -axes[i];
					if (t1 > t2)
					{
						float tmp = t1; t1 = t2; t2 = tmp;
						n1 = axes[i];
					}
					if (t1 > near)
					{
						near = t1;
						p_normal = n1;
					}
					far = Math.Min(far, t2);
					if (near > far)
						return -1f;
				}
				return near >= 0f ? near : -1f;
			}
			Vector3 ba = p_shape.b - p_shape.a, oa = p_origin - p_shape.a;
			float r = p_shape.radius;
			if ((p_origin - ClosestOnSegment(p_shape.a, p_shape.b, p_origin)).magnitude < r)
				return -1f;
			float baba = Vector3.Dot(ba, ba);
			float t = -1f;
			if (baba > 1E-12f)
			{
				float bard = Vector3.Dot(ba, p_direction), baoa = Vector3.Dot(ba, oa), rdoa = Vector3.Dot(p_direction, oa), oaoa = Vector3.Dot(oa, oa);
				float qa = baba - bard * bard, qb = baba * rdoa - baoa * bard, qc = baba * oaoa - baoa * baoa - r * r * baba;
				float h = qb * qb - qa * qc;
				if (h >= 0f && Math.Abs(qa) > 1E-12f)
				{
					float tc = (-qb - (float)Math.Sqrt(h)) / qa;
					float y = baoa + tc * bard;
					if (y > 0f && y < baba)
						t = tc;
				}
			}
			if (t < 0f)
			{
				// The end spheres.
				foreach (Vector3 end in new[] { p_shape.a, p_shape.b })
				{
					Vector3 oc = p_origin - end;
					float b = Vector3.Dot(p_direction, oc), c = Vector3.Dot(oc, oc) - r * r;
					float h = b * b - c;
					if (h < 0f || c < 0f)
						continue;
					float te = -b - (float)Math.Sqrt(h);
					if (te >= 0f && (t < 0f || te < t))
						t = te;
				}
			}
			if (t < 0f)
				return -1f;
			Vector3 point = p_origin + p_direction * t;
			p_normal = (point - ClosestOnSegment(p_shape.a, p_shape.b, point)).normalized;
			return t;
		}

		public static bool Raycast(Vector3 p_origin, Vector3 p_direction, out RaycastHit p_hit, float p_distance, int p_layerMask)
		{
			p_hit = new RaycastHit();
			Vector3 dir = p_direction.normalized;
			if (dir == Vector3.zero)
				return false;
			float best = p_distance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((p_layerMask & (1 << c.go.layer)) == 0)
					continue;
				Shape shape = c.shape;
				Vector3 toCenter = shape.boundCenter - p_origin;
				float along = Vector3.Dot(toCenter, dir);
				if ((toCenter - dir * along).magnitude > shape.boundRadius || along < -shape.boundRadius || along > best + shape.boundRadius)
					continue;
				Vector3 n;
				float t = Enter(shape, p_origin, dir, out n);
				if (t >= 0f && t <= best)
				{
					best = t;
					found = true;
					p_hit = new RaycastHit { collider = c, point = p_origin + dir * t, normal = n, distance = t };
				}
			}
			return found;
		}

		public static bool Raycast(Vector3 p_origin, Vector3 p_direction, out RaycastHit p_hit, float p_distance)
		{
			return Raycast(p_origin, p_direction, out p_hit, p_distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 p_origin, Vector3 p_direction, float p_distance, int p_layerMask)
		{
			RaycastHit hit;
			return Raycast(p_origin, p_direction, out hit, p_distance, p_layerMask);
		}

		public static bool Raycast(Ray p_ray, out RaycastHit p_hit, float p_distance)
		{
			return Raycast(p_ray.origin, p_ray.direction, out p_hit, p_distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray p_ray, out RaycastHit p_hit, float p_distance, int p_layerMask)
		{
			return Raycast(p_ray.origin, p_ray.direction, out p_hit, p_distance, p_layerMask);
		}

		/// <summary>
		/// Colliders of active objects that reach within the sphere, triggers included.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 p_position, float p_radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
				if ((c.shape.Closest(p_position) - p_position).magnitude <= p_radius)
					found.Add(c);
			return found.ToArray();
		}
	}
}
