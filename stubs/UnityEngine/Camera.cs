// Stand-in for UnityEngine.Camera: an orthographic view over the xy plane, screen/world conversions, visibility messages (engine not on this machine).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		internal override void Attach(GameObject go) { base.Attach(go); Engine.cameras.Add(this); }

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.cameras)
					if (!c.destroyed && c.enabledField && Engine.IsRunning(c.gameObjectField) && c.gameObjectField.tag == "MainCamera") return c;
				return null;
			}
		}

		float HalfHeight { get { return orthographicSize; } }
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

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
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward); }

		// OnBecameVisible / OnBecameInvisible when a renderer's box starts or stops overlapping the main camera's view (xy).
		internal static void UpdateVisibility()
		{
			Engine.renderers.RemoveAll(r => r.destroyed);
			Camera cam = main;
			float x0 = 0, x1 = 0, y0 = 0, y1 = 0;
			if (cam != null)
			{
				Vector3 c = cam.transform.position;
				x0 = c.x - cam.HalfWidth; x1 = c.x + cam.HalfWidth; y0 = c.y - cam.HalfHeight; y1 = c.y + cam.HalfHeight;
			}
			foreach (Renderer r in Engine.renderers.ToArray())
			{
				if (r.destroyed) continue;
				if (!Engine.IsRunning(r.gameObjectField)) { r.visible = false; continue; }
				bool vis = false;
				if (cam != null && r.enabled)
				{
					Bounds b = r.bounds;
					vis = b.max.x >= x0 && b.min.x <= x1 && b.max.y >= y0 && b.min.y <= y1;
				}
				if (vis == r.visible) continue;
				r.visible = vis;
				Engine.SendMessageTo(r.gameObjectField, vis ? "OnBecameVisible" : "OnBecameInvisible", null, false);
			}
		}
	}
}
