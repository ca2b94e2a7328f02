// Stand-in for UnityEngine.Object: identity, "destroyed == null", Destroy, Instantiate, FindObjectsOfType (engine not on this machine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool destroyed;
		internal string objName = "";
		int instanceId = ++nextId;

		public virtual string name { get { return objName; } set { objName = value; } }
		/// <summary>
		/// This is internal in the stub, but Unity's GetInstanceID is public.
		/// </summary>
		internal int GetInstanceID() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return instanceId; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static Object Instantiate(Object original) { return Cloner.Clone(original); }

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { Object[] a = FindObjectsOfType(typeof(T)); T[] r = new T[a.Length]; for (int i = 0; i < a.Length; i++) r[i] = (T)a[i]; return r; }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			// Typed like the engine's, so `(MovableObjects[])FindObjectsOfType(typeof(MovableObjects))` works.
			Object[] result = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	// Instantiate: deep copy of a hierarchy; references into the original hierarchy point into the copy.
	static class Cloner
	{
		public static Object Clone(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType());
				foreach (FieldInfo f in AllFields(original.GetType(), typeof(Object))) f.SetValue(copy, f.GetValue(original));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyObject(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			Transform t = root.transform;
			if (srcGo.transform.parentField != null)
			{
				t.localPositionField = srcGo.transform.position;
				t.localRotationField = srcGo.transform.rotation;
				t.localScaleField = srcGo.transform.lossyScale;
			}
			Engine.Register(root);
			Engine.Activate(root);
			if (original is GameObject) return root;
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			map[src] = dst;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.activeSelfField = src.activeSelfField;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.localPositionField = st.localPositionField;
			dt.localRotationField = st.localRotationField;
			dt.localScaleField = st.localScaleField;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(dst);
				dst.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children.ToArray())
			{
				if (child.gameObject.destroyed) continue;
				GameObject cc = CopyObject(child.gameObject, map);
				cc.transform.parentField = dt;
				dt.children.Add(cc.transform);
			}
			return dst;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			bool engineSide = src.GetType().Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in AllFields(src.GetType(), typeof(MonoBehaviour)))
			{
				if (f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Object)) continue;
				if (f.IsNotSerialized || f.IsInitOnly) continue;
				if (!engineSide && !Serialized(f)) continue;
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			}
			if (src is Behaviour) ((Behaviour)dst).enabledField = ((Behaviour)src).enabledField;
		}

		// What the engine would save with a script: public or [SerializeField] fields of a type it can store.
		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly) return false;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Storable(f.FieldType, true);
		}
		static bool Storable(Type t, bool allowList)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowList && t.GetArrayRank() == 1 && Storable(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowList && Storable(t.GetGenericArguments()[0], false);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object)
			{
				object m;
				return map.TryGetValue(v, out m) ? m : v;
			}
			if (depth > 8) return v;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1) return a.Clone();
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v, n = (IList)Activator.CreateInstance(t);
				foreach (object o in src) n.Add(CopyValue(o, map, depth + 1));
				return n;
			}
			if (t.IsValueType) return v;
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
				&& !(v is IDictionary) && t.Namespace != "System.Collections" && t.Assembly != typeof(object).Assembly)
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in AllFields(t, typeof(object))) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}

		static IEnumerable<FieldInfo> AllFields(Type t, Type stop)
		{
			for (; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}
	}
}
