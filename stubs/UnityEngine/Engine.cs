// Stand-in for the Unity engine's player loop and scene; the host API (Reset/Step/Run/prefabs) exists only here (engine not on this machine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		public static event Action Resetting;
		public static event Action PreUpdate;
		public static string ResourcesPath = AppContext.BaseDirectory + "/Resources";
		public static string PrefsPath = AppContext.BaseDirectory + "/playerprefs.txt";
		// How many script exceptions were caught (and printed) since the start; the last one.
		public static int ExceptionCount;
		public static Exception LastException;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<GameObject> registered = new HashSet<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Renderer> renderers = new List<Renderer>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static long tick;
		static long updateTick;

		class InvokeEntry { public MonoBehaviour mb; public string name; public float due, repeat; public long regTick; public bool cancelled; }

		// ---- host API ----
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name, false);
			go.isAssetRoot = true;
			Register(go);
			return go;
		}
		public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }

		public static void Reset()
		{
			// Host call with no Unity counterpart: roots go through DestroyNow, so awoken scripts
			// get OnDisable and OnDestroy, and up to five passes catch roots made or unparented
			// while that runs; every list is cleared afterwards either way.
			for (int pass = 0; pass < 5 && objects.Count > 0; pass++)
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transformField.parentField == null) DestroyNow(go);
			objects.Clear(); registered.Clear(); prefabs.Clear();
			cameras.Clear(); colliders.Clear(); renderers.Clear();
			coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Resources.Reset();
			GUIUtility.hotControl = 0;
			Random.seed = Random.DefaultSeed;
			if (Resetting != null) Resetting();
		}

		public static void Run(float seconds)
		{
			// Frames are counted at 60 per second and rounded, so 0.5 seconds gives 30 Steps, 0.01
			// gives 1 and 0.005 gives none.
			int n = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < n; i++) Step();
		}

		public static void Step()
		{
			Time.Advance();
			Input.Latch();
			tick++;
			// Host hook that runs before any script each frame; an exception from it is reported
			// under the name PreUpdate.
			if (PreUpdate != null) Safe(PreUpdate);
			RunStarts();
			if (Time.timeScale > 0f)
			{
				tick++;
				// FixedUpdate and the physics step run exactly once per Step while timeScale is
				// above zero, using the frame's deltaTime, unlike Unity, which runs them zero or
				// more times a frame on its own fixed timestep.
				foreach (MonoBehaviour mb in Behaviours()) if (Updatable(mb)) Call(mb, "FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			updateTick = ++tick;
			RunStarts();
			// Scripts run in the order their objects were registered and then the order their
			// components were added, an order Unity does not promise.
			foreach (MonoBehaviour mb in Behaviours()) if (Updatable(mb)) Call(mb, "Update");
			ResumeCoroutines();
			RunInvokes();
			tick++;
			foreach (MonoBehaviour mb in Behaviours()) if (Updatable(mb)) Call(mb, "LateUpdate");
			Camera.UpdateVisibility();
			tick++;
			GUI.RunOnGUI();
			RunDestroys();
			coroutines.RemoveAll(c => c.done);
		}

		// ---- scene ----
		internal static void Register(GameObject go)
		{
			if (registered.Add(go)) objects.Add(go);
			foreach (Transform c in go.transformField.children) Register(c.gameObject);
		}
		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (!go.destroyed && !go.IsAsset) yield return go;
			}
		}
		internal static bool IsRunning(GameObject go)
		{
			return go != null && !go.destroyed && go.activeInHierarchy && registered.Contains(go) && !go.IsAsset;
		}
		static bool Updatable(MonoBehaviour mb) { return !mb.destroyed && mb.started && mb.enabledField && IsRunning(mb.gameObjectField); }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> r = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed) continue;
				foreach (Component c in go.components) if (c is MonoBehaviour) r.Add((MonoBehaviour)c);
			}
			return r;
		}

		internal static List<MonoBehaviour> GuiBehaviours()
		{
			List<MonoBehaviour> r = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Methods(mb.GetType(), "OnGUI") != null) r.Add(mb);
			return r;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started || !mb.awoken || mb.destroyed || !mb.enabledField || !IsRunning(mb.gameObjectField)) continue;
				mb.started = true;
				Call(mb, "Start");
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transformField;
			if (type.IsAbstract) { Debug.LogError("AddComponent: cannot add abstract " + type.Name); return null; }
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(go);
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && IsRunning(go)) WakeUp(mb);
			return c;
		}

		static void WakeUp(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabledField && !mb.enableCalled && !mb.destroyed && IsRunning(mb.gameObjectField)) { mb.enableCalled = true; Call(mb, "OnEnable"); }
		}
		static void PutToSleep(MonoBehaviour mb)
		{
			if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.awoken || !IsRunning(mb.gameObjectField)) return;
			if (mb.enabledField) WakeUp(mb); else PutToSleep(mb);
		}

		static void Subtree(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform c in t.children) Subtree(c, into);
		}

		// Runs a change of active state or parenting and sends Awake/OnEnable/OnDisable to what started or stopped running.
		internal static void ChangeHierarchy(GameObject go, Action change)
		{
			List<GameObject> sub = new List<GameObject>();
			Subtree(go.transformField, sub);
			bool[] before = new bool[sub.Count];
			for (int i = 0; i < sub.Count; i++) before[i] = IsRunning(sub[i]);
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				bool now = IsRunning(sub[i]);
				if (now && !before[i]) Activated(sub[i]);
				else if (!now && before[i]) Deactivated(sub[i]);
			}
		}
		internal static void Activate(GameObject root)
		{
			List<GameObject> sub = new List<GameObject>();
			Subtree(root.transformField, sub);
			foreach (GameObject go in sub) if (IsRunning(go)) Activated(go);
		}
		static void Activated(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!IsRunning(go)) return;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) WakeUp(mb);
				AudioSource source = c as AudioSource;
				if (source != null && source.playOnAwake && source.enabledField) source.Play();
			}
		}
		static void Deactivated(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				PutToSleep(mb);
				StopCoroutines(mb, null);
			}
		}

		// ---- destroying ----
		internal static void ScheduleDestroy(Object obj, float t)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.NegativeInfinity));
		}
		static void RunDestroys()
		{
			for (int pass = 0; pass < 10 && pendingDestroy.Count > 0; pass++)
			{
				List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
				pendingDestroy.RemoveAll(kv => { if (kv.Value <= Time.time + 1e-5f) { due.Add(kv); return true; } return false; });
				if (due.Count == 0) break;
				foreach (KeyValuePair<Object, float> kv in due) if (!kv.Key.destroyed) DestroyNow(kv.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> sub = new List<GameObject>();
				Subtree(go.transformField, sub);
				foreach (GameObject g in sub)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed) PutToSleep((MonoBehaviour)c);
				foreach (GameObject g in sub)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken && !mb.destroyed && registered.Contains(g)) Call(mb, "OnDestroy");
					}
				if (go.transformField.parentField != null) go.transformField.parentField.children.Remove(go.transformField);
				go.transformField.parentField = null;
				foreach (GameObject g in sub)
				{
					foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null); }
					g.destroyed = true;
					objects.Remove(g);
					registered.Remove(g);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					PutToSleep(mb);
					if (mb.awoken) Call(mb, "OnDestroy");
					StopCoroutines(mb, null);
				}
				comp.gameObjectField.components.Remove(comp);
				comp.destroyed = true;
				return;
			}
			obj.destroyed = true;
		}

		// ---- messages ----
		class Msg { public MethodInfo m; public Type param; public bool returnsEnumerator; }
		static readonly Dictionary<Type, Dictionary<string, List<Msg>>> methodCache = new Dictionary<Type, Dictionary<string, List<Msg>>>();

		// Message methods of a script type by name (private and inherited too), looked up once per type.
		static List<Msg> Methods(Type type, string name)
		{
			Dictionary<string, List<Msg>> byName;
			if (!methodCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, List<Msg>>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] ps = m.GetParameters();
						if (m.IsGenericMethodDefinition || ps.Length > 1) continue;
						Type pt = ps.Length == 1 ? ps[0].ParameterType : null;
						List<Msg> l;
						if (!byName.TryGetValue(m.Name, out l)) byName[m.Name] = l = new List<Msg>();
						if (l.Exists(x => x.param == pt)) continue;
						Msg msg = new Msg();
						msg.m = m; msg.param = pt; msg.returnsEnumerator = typeof(IEnumerator).IsAssignableFrom(m.ReturnType);
						l.Add(msg);
					}
				methodCache[type] = byName;
			}
			List<Msg> r;
			return byName.TryGetValue(name, out r) ? r : null;
		}

		static Msg Pick(List<Msg> ms, object value, bool hasValue)
		{
			Msg zero = null, one = null;
			foreach (Msg m in ms)
			{
				if (m.param == null) { if (zero == null) zero = m; }
				else if (one == null && (value == null ? !m.param.IsValueType || !hasValue : m.param.IsInstanceOfType(value))) one = m;
			}
			if (hasValue && value != null) return one ?? zero;
			return zero ?? one;
		}

		static object[] Args(Msg m, object value)
		{
			if (m.param == null) return null;
			return new object[] { value ?? (m.param.IsValueType ? Activator.CreateInstance(m.param) : null) };
		}

		// Calls a message on one behaviour; an IEnumerator result runs as a coroutine. Returns false when it has no such method.
		internal static bool Call(MonoBehaviour mb, string name) { return Call(mb, name, null, false); }
		internal static bool Call(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			List<Msg> ms = Methods(mb.GetType(), name);
			if (ms == null) return false;
			Msg m = Pick(ms, value, hasValue);
			if (m == null) return false;
			object result = null;
			// A throwing message is printed to the console and counted in ExceptionCount instead
			// of going to Unity's log, and Call still returns true.
			try { result = m.m.Invoke(mb, Args(m, value)); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e, mb, name); return true; }
			catch (Exception e) { Report(e, mb, name); return true; }
			IEnumerator en = result as IEnumerator;
			if (en != null) StartCoroutine(mb, en, null);
			return true;
		}

		internal static IEnumerator InvokeForEnumerator(MonoBehaviour mb, string name, object value)
		{
			List<Msg> ms = Methods(mb.GetType(), name);
			if (ms == null) return null;
			Msg m = Pick(ms, value, value != null);
			if (m == null || !m.returnsEnumerator) return null;
			try { return (IEnumerator)m.m.Invoke(mb, Args(m, value)); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e, mb, name); return null; }
		}

		internal static void Report(Exception e, Object context, string where)
		{
			ExceptionCount++;
			LastException = e;
			Console.WriteLine("Exception in " + (context != null && context.GetType() != null ? context.GetType().Name + "." : "") + where + ": " + e);
		}
		static void Safe(Action a)
		{
			try { a(); }
			catch (Exception e) { Report(e, null, "PreUpdate"); }
		}

		// Sends a message to every behaviour of a running object; true when some behaviour had the method.
		internal static bool SendMessageTo(GameObject go, string name, object value, bool hasValue)
		{
			if (!IsRunning(go)) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				any |= Call(mb, name, value, hasValue && value != null);
			}
			return any;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string name)
		{
			Coroutine co = new Coroutine();
			co.owner = mb; co.methodName = name;
			if (e == null) { co.done = true; return co; }
			if (mb.destroyed || !IsRunning(mb.gameObjectField))
			{
				Debug.LogWarning("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(e);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e, co.owner, co.methodName ?? "coroutine"); Finish(co); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				co.registeredTick = tick;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				// Only WaitForSeconds and an unfinished Coroutine are waited on; null and any
				// other yielded object, such as Unity's WaitForEndOfFrame or WaitForFixedUpdate,
				// just wait for a following Update pass instead of their own point in the frame.
				if (y is WaitForSeconds) { co.waitKind = 1; co.resumeTime = Time.time + ((WaitForSeconds)y).seconds; }
				else if (y is Coroutine)
				{
					if (((Coroutine)y).done) continue;
					co.waitKind = 4; co.waitFor = (Coroutine)y;
				}
				else co.waitKind = 0;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			foreach (Coroutine w in coroutines.ToArray())
				if (!w.done && w.waitKind == 4 && w.waitFor == co && IsRunning(w.owner.gameObjectField)) { w.waitKind = 0; w.waitFor = null; Advance(w); }
		}

		// After Update: coroutines that waited since before this frame's Update (a frame, their seconds, or another coroutine) go on.
		static void ResumeCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.registeredTick >= updateTick) continue;
				if (co.owner.destroyed || !IsRunning(co.owner.gameObjectField)) { co.done = true; continue; }
				if (co.waitKind == 0 || (co.waitKind == 1 && Time.time + 1e-5f >= co.resumeTime) || (co.waitKind == 4 && co.waitFor.done)) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, string name)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner != mb || co.done) continue;
				if (name != null && co.methodName != name) continue;
				co.done = true;
			}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.mb = mb; e.name = name; e.due = Time.time + time; e.repeat = repeat; e.regTick = tick;
			invokes.Add(e);
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in invokes) if (e.mb == mb && (name == null || e.name == name)) e.cancelled = true;
			invokes.RemoveAll(e => e.cancelled);
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled) continue;
				if (e.mb.destroyed) { e.cancelled = true; continue; }
				if (e.regTick >= updateTick || Time.time + 1e-5f < e.due) continue;
				if (e.repeat >= 0f) e.due += Mathf.Max(e.repeat, 1e-4f); else e.cancelled = true;
				if (!Call(e.mb, e.name)) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
			}
			invokes.RemoveAll(e => e.cancelled);
		}
	}
}
