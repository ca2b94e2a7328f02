// Stand-in for UnityEngine.GameObject (engine not on this machine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformField;
		internal bool activeSelfField = true;
		internal bool isAssetRoot;
		string tagField = "Untagged";
		public int layer;
		public bool isStatic;

		// Internal: builds an object without registering it or sending messages (used by Instantiate and prefabs).
		internal GameObject(string name, bool register)
		{
			objName = name ?? "";
			transformField = new Transform();
			transformField.Attach(this);
			components.Add(transformField);
			if (register) Engine.Register(this);
		}
		public GameObject() : this("New Game Object", true) { }
		public GameObject(string name) : this(name, true) { }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return transformField; } }
		/// <summary>
		/// Any string is stored here, even one never defined as a tag. Unity throws when the tag is
		/// not defined.
		/// </summary>
		public string tag { get { return tagField; } set { tagField = value ?? "Untagged"; } }
		internal bool IsAsset { get { return transformField.root.gameObject.isAssetRoot; } }

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = transformField; t != null; t = t.parentField)
					if (!t.gameObject.activeSelfField) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (activeSelfField == value || destroyed) return;
			Engine.ChangeHierarchy(this, () => activeSelfField = value);
		}
		// Components
		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }
		internal Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) r.Add((T)(object)c);
			return r.ToArray();
		}

		// Unity 4 shortcuts
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }

		// Messages
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.SendMessageTo(this, methodName, value, true) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Finding
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.objName != first || !go.activeInHierarchy) continue;
				if (fromRoot && go.transformField.parentField != null) continue;
				if (slash < 0) return go;
				Transform t = go.transformField.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in Engine.SceneObjects()) if (go.tagField == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			// An undefined tag also gives an empty array here instead of the exception Unity
			// throws.
			foreach (GameObject go in Engine.SceneObjects()) if (go.tagField == tag && go.activeInHierarchy) r.Add(go);
			return r.ToArray();
		}
	}
}
