// Stand-in for UnityEngine's immediate-mode GUI (OnGUI, Event, GUI, GUIStyle): nothing is drawn; clicks come from the host's mouse (engine not on this machine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, Layout = 8, Ignore = 11, Used = 12,
		mouseDown = 0, mouseUp = 1, mouseDrag = 3
	}
	public enum FocusType { Passive = 2 }

	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type;
		public Vector2 mousePosition;
		bool IsMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; } }
		public EventType GetTypeForControl(int controlID)
		{
			if (GUIUtility.hotControl != 0 && GUIUtility.hotControl != controlID && IsMouse) return EventType.Ignore;
			return type;
		}
	}

	public class GUIContent
	{
		public string text = "";
		public GUIContent(string text) { this.text = text ?? ""; }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}
	public class GUIStyle
	{
		public string name = "";
		public RectOffset padding = new RectOffset();
		/// <summary>
		/// Always 16 whatever the content and width, where Unity measures the text against the
		/// style.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) { return 16f; }
		public static implicit operator GUIStyle(string name) { GUIStyle s = new GUIStyle(); s.name = name; return s; }
	}

	public static class GUIUtility
	{
		public static int hotControl;
		internal static int nextId;
		/// <summary>
		/// Ignores the hint and focus type and counts up from 1 within each OnGUI call, where Unity
		/// derives the ID from the hint and the order of calls.
		/// </summary>
		public static int GetControlID(int hint, FocusType focus) { return ++nextId; }
	}

	public static class GUI
	{
		// OnGUI passes for one frame: Layout, the mouse event of this frame (if any), Repaint.
		internal static void RunOnGUI()
		{
			List<MonoBehaviour> guis = Engine.GuiBehaviours();
			if (guis.Count == 0) { Event.current = null; return; }
			Vector2 gui = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			List<EventType> passes = new List<EventType>();
			passes.Add(EventType.Layout);
			if (Input.GetMouseButtonDown(0)) passes.Add(EventType.MouseDown);
			else if (Input.GetMouseButtonUp(0)) passes.Add(EventType.MouseUp);
			else if (Input.GetMouseButton(0) && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved) passes.Add(EventType.MouseDrag);
			passes.Add(EventType.Repaint);
			foreach (EventType t in passes)
			{
				Event e = new Event();
				e.type = t; e.mousePosition = gui;
				foreach (MonoBehaviour mb in guis)
				{
					if (mb.destroyed || !mb.enabledField || !Engine.IsRunning(mb.gameObjectField)) continue;
					Event.current = e;
					GUIUtility.nextId = 0;
					Engine.Call(mb, "OnGUI");
				}
			}
			Event.current = null;
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static void Box(Rect position, string text, GUIStyle style) { }

		// The cell under a mouse-down inside the grid, else the selection as it was.
		public static int SelectionGrid(Rect position, int selected, GUIContent[] content, int xCount, GUIStyle style)
		{
			Event e = Event.current;
			int count = content == null ? 0 : content.Length;
			if (e == null || e.type != EventType.MouseDown || !position.Contains(e.mousePosition) || count == 0 || xCount <= 0) return selected;
			e.type = EventType.Used;
			int rows = (count + xCount - 1) / xCount;
			int col = (int)Mathf.Clamp((int)((e.mousePosition.x - position.x) / (position.width / xCount)), 0, xCount - 1);
			int row = (int)Mathf.Clamp((int)((e.mousePosition.y - position.y) / (position.height / rows)), 0, rows - 1);
			int cell = row * xCount + col;
			return cell < count ? cell : selected;
		}
	}
}
