// Stand-in for UnityEngine.Component and Behaviour (engine not on this machine).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectField;
		internal virtual void Attach(GameObject go) { gameObjectField = go; }

		public GameObject gameObject { get { return gameObjectField; } }
		public Transform transform { get { return gameObjectField == null ? null : gameObjectField.transformField; } }
		public override string name { get { return gameObjectField.name; } set { gameObjectField.name = value; } }
		public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }

		public Collider collider { get { return gameObjectField.collider; } }
		public Rigidbody rigidbody { get { return gameObjectField.rigidbody; } }
		public AudioSource audio { get { return gameObjectField.audio; } }
		public Renderer renderer { get { return gameObjectField.renderer; } }
		public Camera camera { get { return gameObjectField.camera; } }
		public Animation animation { get { return gameObjectField.animation; } }
		public ConstantForce constantForce { get { return gameObjectField.constantForce; } }

		public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectField.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectField.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				// Only a MonoBehaviour passes the change on to the engine; an AudioSource disabled
				// here keeps playing and reporting isPlaying, unlike Unity, which stops it.
				if (this is MonoBehaviour) Engine.EnabledChanged((MonoBehaviour)this);
			}
		}
	}

	// Marks a private field the engine saves with the script (Instantiate copies it).
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
