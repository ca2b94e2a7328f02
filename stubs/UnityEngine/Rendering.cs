// Stand-in for UnityEngine's rendering types: Renderer, Material, Shader, TextMesh, LineRenderer (engine not on this machine; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { Shader s = new Shader(); s.objName = name; return s; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Vector2 mainTextureScale = Vector2.one;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; objName = source.objName; mainTextureScale = source.mainTextureScale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] internal bool visible;
		[NonSerialized] bool ownMaterial;
		Material shared = new Material(Shader.Find("Diffuse"));

		internal override void Attach(GameObject go) { base.Attach(go); Engine.renderers.Add(this); }
		public bool isVisible { get { return visible; } }
		// Like the engine: .material gives this renderer its own copy of the shared material on first use.
		public Material material
		{
			get
			{
				if (shared == null) return null;
				if (!ownMaterial) { shared = new Material(shared); ownMaterial = true; }
				return shared;
			}
			set { shared = value; ownMaterial = true; }
		}
		// The object's box: its position and (lossy) scale.
		internal Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}
	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
	}

	public class LineRenderer : Renderer
	{
		// Like the engine, a new line has two points.
		internal List<Vector3> points = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 1f) };
		internal float startWidth = 1f, endWidth = 1f;
		public int positionCount { get { return points.Count; } set { SetVertexCount(value); } }
		public Vector3 GetPosition(int index) { return points[index]; }
		public void SetVertexCount(int count)
		{
			while (points.Count < count) points.Add(Vector3.zero);
			if (points.Count > count) points.RemoveRange(count, points.Count - count);
		}
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < points.Count) points[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}
}
