// Stand-in for UnityEngine's physics: colliders as boxes, rigidbodies moved by velocity and gravity, raycasts, trigger/collision messages (engine not on this machine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeAll = 126
	}

	public class PhysicMaterial : Object
	{
		public float bounciness;
	}

	public class Collider : Component
	{
		internal bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
		public bool isTrigger;
		public PhysicMaterial materialField;
		// Like the engine, reading the material gives the collider its own instance.
		public PhysicMaterial material { get { return materialField ?? (materialField = new PhysicMaterial()); } set { materialField = value; } }
		internal float Bounciness { get { return materialField == null ? 0f : materialField.bounciness; } }
		internal override void Attach(GameObject go) { base.Attach(go); Engine.colliders.Add(this); }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentField)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		// World-space axis-aligned box around the local box (center, size) put through the transform.
		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}
		// A mesh collider is the unit box of its object's transform.
		internal virtual Bounds bounds { get { return BoxBounds(transform, Vector3.zero, Vector3.one); } }
		internal bool Live { get { return !destroyed && enabledField && Engine.IsRunning(gameObjectField); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// A sphere collider's box is always centred on the object's position; Unity's
		/// SphereCollider also has a center offset, which this stub lacks.
		/// </summary>
		internal override Bounds bounds { get { return BoxBounds(transform, center, size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = 2f * radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.position, new Vector3(r, r, r));
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		internal override Bounds bounds { get { return BoxBounds(transform, Vector3.zero, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); } }
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		[NonSerialized] Vector3 pendingForce, pendingTorque;
		// A kinematic body moved through its transform hits others with the speed of that move.
		[NonSerialized] Vector3 lastPosition, movedVelocity;
		[NonSerialized] bool moved;
		internal Vector3 HitVelocity { get { return isKinematic ? movedVelocity : velocity; } }

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float m = mass > 0f ? mass : 1f;
			if (mode == ForceMode.Force) pendingForce += force / m;
			else if (mode == ForceMode.Impulse) velocity += force / m;
			else velocity += force;
		}
		public void AddTorque(Vector3 torque)
		{
			// Torque is divided by mass only, whereas Unity divides it by the body's inertia
			// tensor, so the spin here does not depend on the collider's shape or size.
			if (!isKinematic) pendingTorque += torque / (mass > 0f ? mass : 1f);
		}
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (radius > 0f && dist > radius) return;
			float f = radius > 0f ? force * (1f - dist / radius) : force;
			// The upwards modifier is added to the unit direction, while Unity instead treats the
			// explosion as centred that many units below its real position.
			Vector3 dir = (dist > 1e-5f ? d / dist : Vector3.up) + Vector3.up * upwardsModifier;
			AddForce(dir.normalized * f, mode);
		}

		// One fixed step: gravity, forces, constant force, constraints, then move and turn.
		internal void Integrate(float dt)
		{
			Vector3 acc = pendingForce, torque = pendingTorque;
			pendingForce = pendingTorque = Vector3.zero;
			if (isKinematic)
			{
				movedVelocity = moved ? (transform.position - lastPosition) / dt : Vector3.zero;
				lastPosition = transform.position;
				moved = true;
			}
			if (isKinematic || !Engine.IsRunning(gameObjectField)) return;
			if (useGravity) acc += Physics.gravity;
			ConstantForce cf = GetComponent<ConstantForce>();
			if (cf != null) acc += cf.force / (mass > 0f ? mass : 1f);
			velocity += acc * dt;
			angularVelocity += torque * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;
			Transform t = transform;
			if (velocity != Vector3.zero) t.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * t.rotation;
		}

		// A moving body on a joint stays within the joint's rest distance of what it hangs from.
		internal void HoldByJoints()
		{
			if (isKinematic || destroyed || !Engine.IsRunning(gameObjectField)) return;
			foreach (Component c in gameObjectField.components.ToArray())
				if (c is Joint && !c.destroyed) ((Joint)c).Hold(this);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		internal RaycastHit(Collider c, Vector3 p, float d) : this() { collider = c; point = p; distance = d; }
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static Dictionary<long, bool> touching = new Dictionary<long, bool>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairOf = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		// The layer collision matrix: the pairs of layers that neither collide nor trigger.
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			touching.Clear(); pairOf.Clear(); ignoredLayers.Clear();
		}
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignoredLayers.Add(LayerPair(layer1, layer2));
		}
		static int LayerPair(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }
		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			if (x > y) { int t = x; x = y; y = t; }
			return ((long)x << 32) | (uint)y;
		}

		// The nearest collider box the ray meets within the distance (not on the Ignore Raycast layer).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Engine.colliders.ToArray())
			{
				if (!c.Live || c.gameObject.layer == IgnoreRaycastLayer) continue;
				float d;
				// Each collider is tested by its world box, so spheres and capsules are hit at
				// their box corners, unlike Unity, which tests the true shape.
				if (!c.bounds.IntersectRay(ray, out d) || d > distance || (found && d >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit(c, ray.GetPoint(d), d);
				found = true;
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance); }

		// ---- the fixed step ----
		internal static void Step(float dt)
		{
			Engine.colliders.RemoveAll(c => c.destroyed);
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.SceneObjects())
				foreach (Component c in go.components)
					if (c is Rigidbody) bodies.Add((Rigidbody)c);
			foreach (Rigidbody rb in bodies) rb.Integrate(dt);
			foreach (Rigidbody rb in bodies) rb.HoldByJoints();

			List<Collider> live = new List<Collider>();
			foreach (Collider c in Engine.colliders) if (c.Live) live.Add(c);
			int n = live.Count;
			Bounds[] bounds = new Bounds[n];
			Rigidbody[] rbs = new Rigidbody[n];
			for (int i = 0; i < n; i++) { bounds[i] = live[i].bounds; rbs[i] = live[i].attachedRigidbody; }

			// Pairs with at least one rigidbody, not of the same body, whose boxes overlap, on layers that meet.
			Dictionary<long, bool> now = new Dictionary<long, bool>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < n; i++)
			{
				Rigidbody ra = rbs[i];
				if (ReferenceEquals(ra, null)) continue;
				for (int j = 0; j < n; j++)
				{
					Rigidbody rb = rbs[j];
					if (i == j || ReferenceEquals(ra, rb) || (!ReferenceEquals(rb, null) && j < i)) continue;
					if (!bounds[i].Intersects(bounds[j])) continue;
					Collider a = live[i], b = live[j];
					if (ignoredLayers.Contains(LayerPair(a.gameObject.layer, b.gameObject.layer))) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && ra.isKinematic && (ReferenceEquals(rb, null) || rb.isKinematic)) continue;
					long key = Key(a, b);
					now[key] = trigger;
					pairOf[key] = new KeyValuePair<Collider, Collider>(a, b);
					Bounds ba = bounds[i], bb = bounds[j];
					Vector3 rel = ra.HitVelocity - (ReferenceEquals(rb, null) ? Vector3.zero : rb.HitVelocity);
					if (!trigger) Resolve(ra, ba, rb, bb, (a.Bounciness + b.Bounciness) * 0.5f);
					string stage = touching.ContainsKey(key) ? "Stay" : "Enter";
					messages.Add(() => Notify(a, b, ba, bb, trigger, stage, rel));
				}
			}
			foreach (KeyValuePair<long, bool> kv in touching)
			{
				if (now.ContainsKey(kv.Key)) continue;
				KeyValuePair<Collider, Collider> p = pairOf[kv.Key];
				pairOf.Remove(kv.Key);
				if (p.Key.destroyed || p.Value.destroyed) continue;
				bool trigger = kv.Value;
				Bounds ba = p.Key.bounds, bb = p.Value.bounds;
				messages.Add(() => Notify(p.Key, p.Value, ba, bb, trigger, "Exit", Vector3.zero));
			}
			touching = now;
			foreach (Action m in messages) m();
		}

		// Cheap response: a moving body is pushed out (in x or y) of a solid box that does not move by itself, and stops going into it.
		static void Resolve(Rigidbody ra, Bounds ba, Rigidbody rb, Bounds bb, float bounce)
		{
			bool da = !ra.isKinematic, db = !ReferenceEquals(rb, null) && !rb.isKinematic;
			if (da && !db) PushOut(ra, ba, bb, bounce);
			else if (db && !da) PushOut(rb, bb, ba, bounce);
		}
		// Pushed out along the axis of least overlap; the speed into the other is dropped, or turned back by the bounciness.
		static void PushOut(Rigidbody body, Bounds mine, Bounds other, float bounce)
		{
			int axis = -1; float best = float.MaxValue, sign = 0f;
			for (int k = 0; k < 2; k++)
			{
				float left = mine.max[k] - other.min[k], right = other.max[k] - mine.min[k];
				float pen = Mathf.Min(left, right);
				if (pen < best) { best = pen; axis = k; sign = left < right ? -1f : 1f; }
			}
			if (axis < 0 || best <= 0f) return;
			Vector3 push = Vector3.zero;
			push[axis] = sign * best;
			body.transform.position += push;
			Vector3 v = body.velocity;
			if (v[axis] * sign < 0f) { v[axis] = -v[axis] * bounce; body.velocity = v; }
		}

		// OnTrigger* with the other collider, or OnCollision* with a Collision, to the scripts of both objects (and of their rigidbodies' objects).
		static void Notify(Collider a, Collider b, Bounds ba, Bounds bb, bool trigger, string stage, Vector3 rel)
		{
			if (trigger)
			{
				SendTo(a, "OnTrigger" + stage, b);
				SendTo(b, "OnTrigger" + stage, a);
				return;
			}
			// One contact at the centre of the two boxes' overlap, with the normal along the line
			// between box centres; Unity reports the solver's real contact points and surface
			// normals.
			Vector3 point = (Vector3.Max(ba.min, bb.min) + Vector3.Min(ba.max, bb.max)) * 0.5f;
			SendTo(a, "OnCollision" + stage, MakeCollision(b, point, ba.center - bb.center, rel));
			SendTo(b, "OnCollision" + stage, MakeCollision(a, point, bb.center - ba.center, -rel));
		}
		static Collision MakeCollision(Collider other, Vector3 point, Vector3 normal, Vector3 rel)
		{
			Collision c = new Collision();
			c.collider = other;
			c.relativeVelocity = rel;
			ContactPoint cp = new ContactPoint();
			cp.point = point; cp.normal = normal.normalized;
			c.contacts = new ContactPoint[] { cp };
			return c;
		}
		static void SendTo(Collider self, string message, object arg)
		{
			if (self.destroyed) return;
			GameObject go = self.gameObject;
			Engine.SendMessageTo(go, message, arg, true);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != go) Engine.SendMessageTo(rb.gameObject, message, arg, true);
		}
	}

	// Forces and joints: a constant force is added to its rigidbody each step; a joint keeps its
	// moving body's anchor within the distance it first had from the connected body (or from its
	// place in the world when none), until the joint or that body is destroyed.
	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}
	public struct JointSpring { public float spring, damper, targetPosition; }
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		/// <summary>
		/// Hold never reads axis, so a hinge here lets its body swing any way around the pivot,
		/// unlike a Unity hinge, which turns only about this axis.
		/// </summary>
		public Vector3 anchor, axis = Vector3.right;
		[NonSerialized] Rigidbody heldBy;
		[NonSerialized] bool held, released;
		[NonSerialized] Vector3 worldPoint;
		[NonSerialized] float rest;

		internal void Hold(Rigidbody body)
		{
			if (released) return;
			if (held && !ReferenceEquals(heldBy, null) && heldBy.destroyed) { released = true; return; }
			Vector3 point = transform.TransformPoint(anchor);
			if (!held || !ReferenceEquals(heldBy, connectedBody))
			{
				held = true;
				heldBy = connectedBody;
				worldPoint = point;
				rest = ReferenceEquals(connectedBody, null) ? 0f : Vector3.Distance(point, connectedBody.transform.position);
				return;
			}
			Vector3 pivot = ReferenceEquals(heldBy, null) ? worldPoint : heldBy.transform.position;
			Vector3 d = point - pivot;
			float dist = d.magnitude;
			if (dist <= rest + 1e-4f) return;
			Vector3 dir = d / dist;
			body.transform.position -= dir * (dist - rest);
			float outward = Vector3.Dot(body.velocity, dir);
			if (outward > 0f) body.velocity -= dir * outward;
		}
	}
	public class HingeJoint : Joint
	{
		/// <summary>
		/// Neither field is read by Hold, so no spring drives the hinge as it would in Unity.
		/// </summary>
		public JointSpring spring;
		public bool useSpring;
	}
	/// <summary>
	/// Only the distance rule of Hold applies; a Unity FixedJoint also locks the two bodies'
	/// relative position and rotation.
	/// </summary>
	public class FixedJoint : Joint { }
	public class CharacterJoint : Joint { }
}
