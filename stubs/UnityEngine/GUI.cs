// Stand-in for UnityEngine's immediate-mode GUI (OnGUI, Event, GUI, GUILayout, GUIStyle): nothing is drawn; clicks come from the host's mouse (engine not on this machine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12, Ignore = 11,
		mouseDown = 0, mouseUp = 1, mouseMove = 2, mouseDrag = 3, keyDown = 4, keyUp = 5, repaint = 7, layout = 8, used = 12, ignore = 11
	}
	public enum FocusType { Native = 0, Keyboard = 1, Passive = 2 }
	public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }
	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type;
		public Vector2 mousePosition;
		public Vector2 delta;
		public int button, clickCount = 1;
		public KeyCode keyCode;
		public char character;
		public bool shift, control, alt, command;
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag || type == EventType.MouseMove; } }
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public EventType rawType { get { return type; } }
		public void Use() { type = EventType.Used; }
		public EventType GetTypeForControl(int controlID)
		{
			if (GUIUtility.hotControl != 0 && GUIUtility.hotControl != controlID && isMouse) return EventType.Ignore;
			return type;
		}
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public static GUIContent none { get { return new GUIContent(""); } }
		public GUIContent() { }
		public GUIContent(string text) { this.text = text ?? ""; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip ?? ""; }
		public GUIContent(GUIContent src) { text = src.text; tooltip = src.tooltip; image = src.image; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState(),
			onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset(), overflow = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText, stretchWidth = true, stretchHeight;
		public float fixedWidth, fixedHeight;
		public ImagePosition imagePosition;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name; normal = other.normal; hover = other.hover; active = other.active; focused = other.focused;
			onNormal = other.onNormal; onHover = other.onHover; onActive = other.onActive; onFocused = other.onFocused;
			padding = other.padding; margin = other.margin; border = other.border; font = other.font; fontSize = other.fontSize;
			fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
		}
		public static GUIStyle none { get { return new GUIStyle(); } }
		public float lineHeight { get { return fontSize > 0 ? fontSize : 16f; } }
		public Vector2 CalcSize(GUIContent c) { return new Vector2((c == null ? 0 : c.text.Length) * lineHeight * 0.5f, lineHeight); }
		public float CalcHeight(GUIContent c, float width) { return lineHeight; }
		public static implicit operator GUIStyle(string name) { GUIStyle s = new GUIStyle(); s.name = name; return s; }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), textField = new GUIStyle(),
			textArea = new GUIStyle(), window = new GUIStyle(), horizontalSlider = new GUIStyle(), verticalSlider = new GUIStyle(), scrollView = new GUIStyle();
		public GUIStyle GetStyle(string name) { return new GUIStyle(); }
	}

	public static class GUIUtility
	{
		public static int hotControl;
		public static int keyboardControl;
		internal static int nextId;
		public static int GetControlID(FocusType focus) { return ++nextId; }
		public static int GetControlID(int hint, FocusType focus) { return ++nextId; }
		public static int GetControlID(GUIContent content, FocusType focus) { return ++nextId; }
		public static int GetControlID(FocusType focus, Rect position) { return ++nextId; }
		public static Vector2 GUIToScreenPoint(Vector2 p) { return p; }
		public static Vector2 ScreenToGUIPoint(Vector2 p) { return p; }
	}

	public static class GUI
	{
		static GUISkin skinValue;
		public static GUISkin skin { get { return skinValue ?? (skinValue = new GUISkin()); } set { skinValue = value; } }
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static string tooltip = "";

		// OnGUI passes for one frame: Layout, the mouse event of this frame (if any), Repaint.
		internal static void RunOnGUI()
		{
			Vector2 gui = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			List<EventType> passes = new List<EventType>();
			passes.Add(EventType.Layout);
			if (Input.GetMouseButtonDown(0)) passes.Add(EventType.MouseDown);
			else if (Input.GetMouseButtonUp(0)) passes.Add(EventType.MouseUp);
			else if (Input.GetMouseButton(0) && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) passes.Add(EventType.MouseDrag);
			passes.Add(EventType.Repaint);
			List<MonoBehaviour> guis = Engine.GuiBehaviours();
			if (guis.Count == 0) { Event.current = null; return; }
			foreach (EventType t in passes)
			{
				Event e = new Event();
				e.type = t; e.mousePosition = gui;
				if (t == EventType.MouseDrag) { Vector2 d = Input.GetTouch(0).deltaPosition; e.delta = new Vector2(d.x, -d.y); }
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

		static bool Clicked(Rect r)
		{
			Event e = Event.current;
			if (e == null || !enabled || e.type != EventType.MouseDown || !r.Contains(e.mousePosition)) return false;
			e.Use();
			changed = true;
			return true;
		}

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, GUIContent content) { }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { }
		public static void Box(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static bool Button(Rect position, string text) { return Clicked(position); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(position); }
		public static bool Button(Rect position, GUIContent content) { return Clicked(position); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Clicked(position); }
		public static bool Button(Rect position, Texture image) { return Clicked(position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicked(position); }
		public static bool RepeatButton(Rect position, string text) { Event e = Event.current; return e != null && Input.GetMouseButton(0) && position.Contains(e.mousePosition); }
		public static bool Toggle(Rect position, bool value, string text) { return Clicked(position) ? !value : value; }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Clicked(position) ? !value : value; }
		public static string TextField(Rect position, string text) { return text; }
		public static string TextField(Rect position, string text, GUIStyle style) { return text; }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
		public static string TextArea(Rect position, string text) { return text; }
		public static float HorizontalSlider(Rect position, float value, float left, float right) { return value; }
		public static float VerticalSlider(Rect position, float value, float top, float bottom) { return value; }

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return Grid(position, selected, texts == null ? 0 : texts.Length, xCount); }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style) { return Grid(position, selected, texts == null ? 0 : texts.Length, xCount); }
		public static int SelectionGrid(Rect position, int selected, GUIContent[] content, int xCount) { return Grid(position, selected, content == null ? 0 : content.Length, xCount); }
		public static int SelectionGrid(Rect position, int selected, GUIContent[] content, int xCount, GUIStyle style) { return Grid(position, selected, content == null ? 0 : content.Length, xCount); }
		public static int Toolbar(Rect position, int selected, string[] texts) { return Grid(position, selected, texts == null ? 0 : texts.Length, texts == null ? 1 : texts.Length); }
		static int Grid(Rect position, int selected, int count, int xCount)
		{
			if (count <= 0 || xCount <= 0 || !Clicked(position)) return selected;
			int rows = (count + xCount - 1) / xCount;
			Vector2 p = Event.current.mousePosition;
			int col = Mathf.Clamp((int)((p.x - position.x) / (position.width / xCount)), 0, xCount - 1);
			int row = Mathf.Clamp((int)((p.y - position.y) / (position.height / rows)), 0, rows - 1);
			int cell = row * xCount + col;
			return cell < count ? cell : selected;
		}

		public static void BeginGroup(Rect position) { }
		public static void BeginGroup(Rect position, GUIStyle style) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view) { return scroll; }
		public static void EndScrollView() { }
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
		public static void DragWindow() { }
	}

	public class GUILayoutOption { }

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] options) { return scroll; }
		public static void EndScrollView() { }
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		public static Matrix4x4 identity { get { Matrix4x4 m = new Matrix4x4(); m.m00 = m.m11 = m.m22 = m.m33 = 1f; return m; } }
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 m = new Matrix4x4();
			Vector3 x = q * new Vector3(s.x, 0, 0), y = q * new Vector3(0, s.y, 0), z = q * new Vector3(0, 0, s.z);
			m.m00 = x.x; m.m10 = x.y; m.m20 = x.z; m.m01 = y.x; m.m11 = y.y; m.m21 = y.z; m.m02 = z.x; m.m12 = z.y; m.m22 = z.z;
			m.m03 = pos.x; m.m13 = pos.y; m.m23 = pos.z; m.m33 = 1f;
			return m;
		}
		public static Matrix4x4 Scale(Vector3 s) { return TRS(Vector3.zero, Quaternion.identity, s); }
		public Vector3 MultiplyPoint(Vector3 p) { return MultiplyPoint3x4(p); }
		public Vector3 MultiplyPoint3x4(Vector3 p) { return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23); }
		public Vector3 MultiplyVector(Vector3 v) { return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z); }
	}
}
