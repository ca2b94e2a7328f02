// Stand-in for UnityEngine.Camera: an orthographic view over the xy plane, screen/world conversions, visibility messages (engine not on this machine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		float aspectValue = -1f;

		internal override void Attach(GameObject go) { base.Attach(go); Engine.cameras.Add(this); }

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.cameras)
					if (!c.destroyed && c.enabledField && Engine.IsRunning(c.gameObjectField) && c.gameObjectField.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (Camera c in Engine.cameras) if (!c.destroyed && c.enabledField && Engine.IsRunning(c.gameObjectField)) r.Add(c);
				return r.ToArray();
			}
		}
		public static int allCamerasCount { get { return allCameras.Length; } }

		public float aspect { get { return aspectValue > 0f ? aspectValue : (float)Screen.width / Screen.height; } set { aspectValue = value; } }
		public void ResetAspect() { aspectValue = -1f; }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

		float HalfHeight { get { return orthographicSize; } }
		float HalfWidth { get { return orthographicSize * aspect; } }

		// Screen pixels (origin bottom-left) to world; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float vx = p.x / Screen.width * 2f - 1f, vy = p.y / Screen.height * 2f - 1f;
			Transform t = transform;
			return t.position + t.rotation * new Vector3(vx * HalfWidth, vy * HalfHeight, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Transform t = transform;
			Vector3 l = Quaternion.Inverse(t.rotation) * (w - t.position);
			return new Vector3((l.x / HalfWidth + 1f) * 0.5f * Screen.width, (l.y / HalfHeight + 1f) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward); }
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }

		// The world rectangle the camera sees (xy).
		internal Rect WorldRect
		{
			get
			{
				Vector3 c = transform.position;
				return new Rect(c.x - HalfWidth, c.y - HalfHeight, HalfWidth * 2f, HalfHeight * 2f);
			}
		}

		internal static void UpdateVisibility()
		{
			Engine.renderers.RemoveAll(r => r.destroyed);
			Camera cam = main;
			Rect view = cam != null ? cam.WorldRect : new Rect();
			foreach (Renderer r in Engine.renderers.ToArray())
			{
				if (r.destroyed) continue;
				if (!Engine.IsRunning(r.gameObjectField)) { r.visible = false; continue; }
				bool vis = false;
				if (cam != null && r.enabled)
				{
					Bounds b = r.bounds;
					vis = b.max.x >= view.xMin && b.min.x <= view.xMax && b.max.y >= view.yMin && b.min.y <= view.yMax;
				}
				if (vis == r.visible) continue;
				r.visible = vis;
				Engine.SendMessageTo(r.gameObjectField, vis ? "OnBecameVisible" : "OnBecameInvisible", null, false);
			}
		}
	}
}
