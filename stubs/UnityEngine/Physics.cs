// Stand-in for UnityEngine's physics: colliders as bounds, rigidbodies moved by velocity and gravity, raycasts, trigger/collision messages (engine not on this machine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}
	public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }

	public struct LayerMask
	{
		int mask;
		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.mask = i; return m; }
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++) if (names[i] == layerName) return i;
			return -1;
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
		public PhysicMaterialCombine frictionCombine, bounceCombine;
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { objName = name; }
	}

	public class Collider : Component
	{
		internal bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
		public bool isTrigger;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }
		internal override void Attach(GameObject go) { base.Attach(go); Engine.colliders.Add(this); }

		public Rigidbody attachedRigidbody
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
		// World-space axis-aligned box of the local box (center, size) through the transform.
		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}
		public virtual Bounds bounds { get { return BoxBounds(transform, Vector3.zero, Vector3.one); } }
		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds; Vector3 mn = b.min, mx = b.max;
			return new Vector3(Mathf.Clamp(p.x, mn.x, mx.x), Mathf.Clamp(p.y, mn.y, mx.y), Mathf.Clamp(p.z, mn.z, mx.z));
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float d;
			if (!bounds.IntersectRay(ray, out d) || d > distance) return false;
			hit = new RaycastHit(this, ray.GetPoint(d), d, -ray.direction);
			return true;
		}
		internal bool Live { get { return !destroyed && enabledField && Engine.IsRunning(gameObjectField); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return BoxBounds(transform, center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		public override Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(radius * 2f, radius * 2f, radius * 2f);
				size[direction] = Mathf.Max(height, radius * 2f);
				return BoxBounds(transform, center, size);
			}
		}
	}

	public class MeshCollider : Collider
	{
		public bool convex;
		public bool smoothSphereCollisions;
		public Mesh sharedMesh;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, detectCollisions = true;
		public float maxAngularVelocity = 7f, sleepVelocity = 0.14f, sleepAngularVelocity = 0.14f;
		public RigidbodyConstraints constraints;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyInterpolation interpolation;
		public Vector3 centerOfMass, inertiaTensor = Vector3.one;
		internal bool sleeping;
		internal Vector3 pendingForce, pendingTorque;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { if (value) constraints |= RigidbodyConstraints.FreezeRotation; else constraints &= ~RigidbodyConstraints.FreezeRotation; }
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			sleeping = false;
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: pendingForce += force / m; break;
				case ForceMode.Acceleration: pendingForce += force; break;
				case ForceMode.Impulse: velocity += force / m; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (isKinematic) return;
			sleeping = false;
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: pendingTorque += torque / m; break;
				case ForceMode.Acceleration: pendingTorque += torque; break;
				case ForceMode.Impulse: angularVelocity += torque / m; break;
				case ForceMode.VelocityChange: angularVelocity += torque; break;
			}
		}
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius) { AddExplosionForce(force, explosionPosition, radius, 0f, ForceMode.Force); }
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwards) { AddExplosionForce(force, explosionPosition, radius, upwards, ForceMode.Force); }
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwards, ForceMode mode)
		{
			Vector3 d = position - explosionPosition;
			float dist = d.magnitude;
			if (radius > 0f && dist > radius) return;
			float f = radius > 0f ? force * (1f - dist / radius) : force;
			Vector3 dir = (dist > 1e-5f ? d / dist : Vector3.up) + Vector3.up * upwards;
			AddForce(dir.normalized * f, mode);
		}
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
		public void SetDensity(float d) { }

		// One fixed step: gravity, forces, drag, constraints, move.
		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping || !Engine.IsRunning(gameObjectField)) { pendingForce = pendingTorque = Vector3.zero; return; }
			Vector3 acc = pendingForce;
			if (useGravity) acc += Physics.gravity;
			ConstantForce cf = GetComponent<ConstantForce>();
			Vector3 torque = pendingTorque;
			if (cf != null && cf.enabled)
			{
				float m = mass > 0f ? mass : 1f;
				acc += (cf.force + transform.TransformDirection(cf.relativeForce)) / m;
				torque += (cf.torque + transform.TransformDirection(cf.relativeTorque)) / m;
			}
			velocity += acc * dt;
			angularVelocity += torque * dt;
			if (drag > 0f) velocity *= Mathf.Max(0f, 1f - drag * dt);
			if (angularDrag > 0f) angularVelocity *= Mathf.Max(0f, 1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			pendingForce = pendingTorque = Vector3.zero;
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
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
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
		internal RaycastHit(Collider c, Vector3 p, float d, Vector3 n) : this() { collider = c; point = p; distance = d; normal = n; }
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Vector2 textureCoord { get { return Vector2.zero; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		public const int IgnoreRaycastLayer = 4;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<long> ignoredPairs = new HashSet<long>();
		static readonly bool[,] ignoredLayers = new bool[32, 32];
		static Dictionary<long, bool> touching = new Dictionary<long, bool>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairOf = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			ignoredPairs.Clear();
			Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
			touching.Clear(); pairOf.Clear();
		}
		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			if (x > y) { int t = x; x = y; y = t; }
			return ((long)x << 32) | (uint)y;
		}

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (a == null || b == null) return;
			if (ignore) ignoredPairs.Add(Key(a, b)); else ignoredPairs.Remove(Key(a, b));
		}
		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { ignoredLayers[a & 31, b & 31] = ignore; ignoredLayers[b & 31, a & 31] = ignore; }
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignoredLayers[a & 31, b & 31]; }

		// ---- raycasts against collider bounds ----
		static List<RaycastHit> Cast(Ray ray, float distance, int mask, bool first)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Engine.colliders.ToArray())
			{
				if (!c.Live || (mask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				if (!c.bounds.IntersectRay(ray, out d) || d > distance) continue;
				hits.Add(new RaycastHit(c, ray.GetPoint(d), d, -ray.direction));
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> h = Cast(ray, distance, layerMask, true);
			hitInfo = h.Count > 0 ? h[0] : new RaycastHit();
			return h.Count > 0;
		}
		public static bool Raycast(Ray ray) { return Raycast(ray, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance) { return Raycast(ray, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { return Cast(ray, distance, layerMask, true).Count > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(new Ray(origin, direction)); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray, Mathf.Infinity, DefaultRaycastLayers, false).ToArray(); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return Cast(ray, distance, DefaultRaycastLayers, false).ToArray(); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return Cast(ray, distance, layerMask, false).ToArray(); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(new Ray(origin, direction), distance); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return RaycastAll(new Ray(origin, direction), distance, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end) { return Raycast(start, end - start, (end - start).magnitude); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return Raycast(start, end - start, (end - start).magnitude, layerMask); }

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Engine.colliders.ToArray())
			{
				if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if ((c.ClosestPointOnBounds(position) - position).sqrMagnitude <= radius * radius) r.Add(c);
			}
			return r.ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius) { return OverlapSphere(position, radius).Length > 0; }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }

		// ---- the fixed step ----
		internal static void Step(float dt)
		{
			Engine.colliders.RemoveAll(c => c.destroyed);
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.SceneObjects())
				foreach (Component c in go.components)
					if (c is Rigidbody) bodies.Add((Rigidbody)c);
			foreach (Rigidbody rb in bodies) rb.Integrate(dt);

			List<Collider> live = new List<Collider>();
			foreach (Collider c in Engine.colliders) if (c.Live) live.Add(c);
			int n = live.Count;
			Bounds[] bounds = new Bounds[n];
			Rigidbody[] rbs = new Rigidbody[n];
			for (int i = 0; i < n; i++) { bounds[i] = live[i].bounds; rbs[i] = live[i].attachedRigidbody; }

			Dictionary<long, bool> now = new Dictionary<long, bool>();
			List<Action> messages = new List<Action>();
			List<int> movers = new List<int>();
			for (int i = 0; i < n; i++) if (!ReferenceEquals(rbs[i], null)) movers.Add(i);
			foreach (int i in movers)
			{
				for (int j = 0; j < n; j++)
				{
					if (i == j) continue;
					Rigidbody ra = rbs[i], rb = rbs[j];
					if (!ReferenceEquals(rb, null) && j < i) continue;
					if (ReferenceEquals(ra, rb)) continue;
					if (!bounds[i].Intersects(bounds[j])) continue;
					if (!ra.detectCollisions || (!ReferenceEquals(rb, null) && !rb.detectCollisions)) continue;
					Collider a = live[i], b = live[j];
					if (ignoredLayers[a.gameObject.layer & 31, b.gameObject.layer & 31]) continue;
					long key = Key(a, b);
					if (ignoredPairs.Contains(key)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && ra.isKinematic && (ReferenceEquals(rb, null) || rb.isKinematic)) continue;
					now[key] = trigger;
					pairOf[key] = new KeyValuePair<Collider, Collider>(a, b);
					bool was = touching.ContainsKey(key);
					Bounds ba = bounds[i], bb = bounds[j];
					Vector3 rel = ra.velocity - (!ReferenceEquals(rb, null) ? rb.velocity : Vector3.zero);
					if (!trigger) Resolve(a, ra, ba, b, rb, bb);
					string stage = was ? "Stay" : "Enter";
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

		// Cheap response: a moving body is pushed out of a solid collider that is not moving on its own, and stops going into it.
		static void Resolve(Collider a, Rigidbody ra, Bounds ba, Collider b, Rigidbody rb, Bounds bb)
		{
			bool da = ra != null && !ra.isKinematic, db = rb != null && !rb.isKinematic;
			if (da && !db) PushOut(ra, ba, bb);
			else if (db && !da) PushOut(rb, bb, ba);
		}
		static void PushOut(Rigidbody body, Bounds mine, Bounds other)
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
			if (v[axis] * sign < 0f) { v[axis] = 0f; body.velocity = v; }
		}

		static void Notify(Collider a, Collider b, Bounds ba, Bounds bb, bool trigger, string stage, Vector3 rel)
		{
			if (trigger)
			{
				SendTo(a, "OnTrigger" + stage, b);
				SendTo(b, "OnTrigger" + stage, a);
				return;
			}
			Vector3 mn = Vector3.Max(ba.min, bb.min), mx = Vector3.Min(ba.max, bb.max);
			Vector3 point = (mn + mx) * 0.5f;
			SendTo(a, "OnCollision" + stage, MakeCollision(a, b, point, ba.center - bb.center, rel));
			SendTo(b, "OnCollision" + stage, MakeCollision(b, a, point, bb.center - ba.center, -rel));
		}
		static Collision MakeCollision(Collider self, Collider other, Vector3 point, Vector3 normal, Vector3 rel)
		{
			Collision c = new Collision();
			c.collider = other;
			c.relativeVelocity = rel;
			ContactPoint cp = new ContactPoint();
			cp.point = point; cp.normal = normal.normalized; cp.thisCollider = self; cp.otherCollider = other;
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

	// Joints, forces: plain data.
	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce, torque, relativeTorque;
	}
	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct JointLimits { public float min, max, minBounce, maxBounce; }
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public struct SoftJointLimit { public float limit, spring, damper, bounciness; }
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, connectedAnchor, axis = Vector3.right;
		public bool autoConfigureConnectedAnchor = true;
		public float breakForce = Mathf.Infinity, breakTorque = Mathf.Infinity;
	}
	public class HingeJoint : Joint
	{
		public JointSpring spring;
		public JointLimits limits;
		public JointMotor motor;
		public bool useSpring, useLimits, useMotor;
		public float angle { get { return 0f; } }
		public float velocity { get { return 0f; } }
	}
	public class SpringJoint : Joint
	{
		public float spring = 10f, damper = 0.2f, minDistance, maxDistance;
	}
	public class FixedJoint : Joint { }
	public class CharacterJoint : Joint
	{
		public Vector3 swingAxis = Vector3.up;
		public SoftJointLimit lowTwistLimit, highTwistLimit, swing1Limit, swing2Limit;
	}
}
