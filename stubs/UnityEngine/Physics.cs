// Stand-in for the Unity engine: plain physics. Box colliders are axis-aligned bounds from the
// transform's position and scale; rays, sphere checks and trigger overlaps are computed from them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float maxAngularVelocity = 7f;
		public bool isKinematic, freezeRotation;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void MovePosition(Vector3 position) { transform.position = position; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// No mass is kept, so Force acts as Acceleration and Impulse acts as VelocityChange,
			// whereas Unity divides Force and Impulse by the body's mass.
			velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime;
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			Vector3 w = angularVelocity + transform.TransformDirection(torque) * (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? 1 : Time.fixedDeltaTime);
			angularVelocity = w.magnitude > maxAngularVelocity ? w.normalized * maxAngularVelocity : w;
		}
	}

	public struct JointMotor
	{
		public float targetVelocity, force;
		public bool freeSpin;
	}

	public struct JointLimits
	{
		public float min, max;
	}

	/// <summary>Turns its body about axis at the motor's targetVelocity (degrees per second) while the
	/// body's rotation is free, within limits when useLimits is set. The angle is measured from the
	/// rest pose, the body's rotation when its object was activated.</summary>
	public class HingeJoint : Component
	{
		internal Quaternion rest = Quaternion.identity;
		public JointMotor motor;
		public JointLimits limits;
		public bool useLimits;
		public Vector3 axis = Vector3.up;

		public float angle
		{
			get
			{
				Quaternion q = Quaternion.Inverse(rest) * transform.localRotation;
				float a = 2 * Mathf.Atan2(Vector3.Dot(new Vector3(q.x, q.y, q.z), axis.normalized), q.w) * Mathf.Rad2Deg;
				return a > 180 ? a - 360 : a < -180 ? a + 360 : a;
			}
		}

		/// <summary>
		/// The motor's force and freeSpin are ignored, and the joint snaps straight to the next
		/// angle instead of driving the body with torque as Unity does.
		/// </summary>
		internal void Step(float dt)
		{
			Rigidbody rb = GetComponent<Rigidbody>();
			if (rb == null || rb.freezeRotation || rb.isKinematic) return;
			float next = angle + motor.targetVelocity * dt;
			if (useLimits) next = Mathf.Clamp(next, limits.min, limits.max);
			transform.localRotation = rest * Quaternion.AngleAxis(next, axis);
		}
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Behaviour, Behaviour>> touching = new HashSet<KeyValuePair<Behaviour, Behaviour>>();

		internal static void Clear() { touching.Clear(); }

		internal static IEnumerable<T> Live<T>() where T : Behaviour
		{
			return Host.Active<T>().Where(c => c.enabled).ToArray();
		}

		/// <summary>
		/// The box ignores the transform's rotation and stays axis-aligned, and a 2D box spans
		/// every depth; Unity's box colliders turn with their object.
		/// </summary>
		internal static void Bounds(Behaviour c, out Vector3 min, out Vector3 max)
		{
			Vector3 s = c.transform.lossyScale, center, size;
			if (c is BoxCollider) { center = ((BoxCollider)c).center; size = ((BoxCollider)c).size; }
			else { center = ((BoxCollider2D)c).offset; size = ((BoxCollider2D)c).size; }
			Vector3 half = Vector3.Scale(size, s) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), c is BoxCollider2D ? float.PositiveInfinity : Math.Abs(half.z));
			center = c.transform.TransformPoint(center);
			min = center - half;
			max = center + half;
		}

		/// <summary>Where the ray enters the box (negative when it starts inside); false if it misses.</summary>
		internal static bool Enter(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float t)
		{
			float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (origin[i] < min[i] || origin[i] > max[i]) { t = 0; return false; }
					continue;
				}
				float a = (min[i] - origin[i]) / dir[i], b = (max[i] - origin[i]) / dir[i];
				t0 = Math.Max(t0, Math.Min(a, b));
				t1 = Math.Min(t1, Math.Max(a, b));
			}
			t = t0;
			return t0 <= t1 && t1 >= 0;
		}

		/// <summary>The nearest collider in the mask that the ray enters within maxDistance; a collider
		/// holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Live<Collider>())
			{
				Vector3 min, max;
				float t;
				Bounds(c, out min, out max);
				// The default mask of -1 includes every layer, whereas Unity's default leaves out
				// the Ignore Raycast layer.
				if ((layerMask & 1 << c.gameObject.layer) != 0 && Enter(origin, direction.normalized, min, max, out t)
					&& t >= 0 && t <= maxDistance && t < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = t };
			}
			return hitInfo.collider != null;
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask)
		{
			foreach (Collider c in Live<Collider>())
			{
				Vector3 min, max;
				Bounds(c, out min, out max);
				Vector3 near = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if ((layerMask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(near, position) <= radius) return true;
			}
			return false;
		}

		/// <summary>After each fixed step: bodies move by their velocities, hinge motors turn, and
		/// trigger overlaps that start or stop send OnTriggerEnter/Exit (2D: OnTriggerEnter2D) to both.</summary>
		internal static void Step(float dt)
		{
			// Bodies move only by their own velocity, with no gravity, drag or collision response,
			// all of which Unity applies.
			foreach (Rigidbody rb in Host.Active<Rigidbody>())
				if (!rb.isKinematic)
				{
					rb.transform.position += rb.velocity * dt;
					if (!rb.freezeRotation && rb.angularVelocity != Vector3.zero)
						rb.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.rotation;
				}
			foreach (HingeJoint j in Host.Active<HingeJoint>())
				j.Step(dt);
			var now = new HashSet<KeyValuePair<Behaviour, Behaviour>>();
			Overlaps(Live<Collider>().Cast<Behaviour>().ToArray(), now);
			Overlaps(Live<Collider2D>().Cast<Behaviour>().ToArray(), now);
			// Only enter and exit messages are sent in this stub; Unity also sends OnTriggerStay
			// on each step while a pair keeps overlapping.
			foreach (var p in now.Where(p => !touching.Contains(p)).ToArray()) Touch(p, "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToArray()) Touch(p, "OnTriggerExit");
			touching = now;
		}

		static void Overlaps(Behaviour[] all, HashSet<KeyValuePair<Behaviour, Behaviour>> now)
		{
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Vector3 a0, a1, b0, b1;
					Bounds(all[i], out a0, out a1);
					Bounds(all[j], out b0, out b1);
					// Any pair with a trigger counts, whereas Unity raises trigger messages only
					// when at least one of the two objects has a Rigidbody.
					if ((IsTrigger(all[i]) || IsTrigger(all[j])) && all[i].gameObject != all[j].gameObject
						&& a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z)
						now.Add(new KeyValuePair<Behaviour, Behaviour>(all[i], all[j]));
				}
		}

		static bool IsTrigger(Behaviour c) { return c is Collider ? ((Collider)c).isTrigger : ((Collider2D)c).isTrigger; }

		static void Touch(KeyValuePair<Behaviour, Behaviour> p, string message)
		{
			string name = message + (p.Key is Collider2D ? "2D" : string.Empty);
			if (p.Key.gameObject.activeInHierarchy) Host.Send(p.Key.gameObject, name, p.Value);
			if (p.Value.gameObject.activeInHierarchy) Host.Send(p.Value.gameObject, name, p.Key);
		}
	}

	public static class Physics2D
	{
		/// <summary>A ray against 2D boxes; with a zero direction it finds the box holding the origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			var hit = new RaycastHit2D();
			float best = float.PositiveInfinity;
			Vector3 dir = ((Vector3)direction).normalized;
			// Every layer is searched here, since this overload takes no mask; Unity's default
			// mask leaves out the Ignore Raycast layer.
			foreach (BoxCollider2D c in Physics.Live<BoxCollider2D>())
			{
				Vector3 min, max;
				float t;
				Physics.Bounds(c, out min, out max);
				if (Physics.Enter(origin, dir, min, max, out t))
				{
					t = Math.Max(t, 0);
					if (t <= distance && t < best) { best = t; hit.collider = c; }
				}
			}
			return hit;
		}
	}
}
