// Stand-in for the Input.Touches plug-in's Gesture events (older Vector2 version), raised each frame from the host's touches.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Gesture
{
	public delegate void TouchDownHandler(Vector2 pos);
	public delegate void TouchUpHandler(Vector2 pos);
	public delegate void Mouse1DownHandler(Vector2 pos);
	public delegate void Mouse1UpHandler(Vector2 pos);
	public delegate void TouchDownFingerHandler(Vector2 pos, int fingerId);
	public delegate void TouchUpFingerHandler(Vector2 pos, int fingerId);
	public delegate void TouchFingerHandler(Vector2 pos, int fingerId);
	public delegate void Mouse1DownFingerHandler(Vector2 pos, int fingerId);
	public delegate void Mouse1UpFingerHandler(Vector2 pos, int fingerId);
	public delegate void MouseFingerHandler(Vector2 pos, int fingerId);
	public delegate void DraggingStartHandler(DragInfo dragInfo);
	public delegate void DraggingHandler(DragInfo dragInfo);
	public delegate void PinchHandler(float val);
	public delegate void PinchEndHandler(Vector3 pos);

	public static event TouchDownHandler onTouchDownE;
	public static event TouchUpHandler onTouchUpE;
	public static event Mouse1DownHandler onMouse1DownE;
	public static event Mouse1UpHandler onMouse1UpE;
	public static event TouchDownFingerHandler onTouchDownFingerE;
	public static event TouchUpFingerHandler onTouchUpFingerE;
	public static event TouchFingerHandler onTouchFingerE;
	public static event Mouse1DownFingerHandler onMouse1DownFingerE;
	public static event Mouse1UpFingerHandler onMouse1UpFingerE;
	public static event MouseFingerHandler onMouseFingerE;
	public static event DraggingStartHandler onDraggingStartE;
	public static event DraggingHandler onDraggingE;
	public static event PinchHandler onPinchE;
	public static event PinchEndHandler onPinchEndE;

	// Pixels a lone finger must move from where it went down before a drag starts.
	const float DragThreshold = 5f;

	static readonly Dictionary<int, Vector2> lastPos = new Dictionary<int, Vector2>();
	static readonly Dictionary<int, Vector2> downPos = new Dictionary<int, Vector2>();
	static bool dragging;
	static float pinchDistance = -1f;

	static Gesture()
	{
		Engine.PreUpdate += OnPreUpdate;
		Engine.Resetting += OnResetting;
	}

	static void OnResetting()
	{
		onTouchDownE = null; onTouchUpE = null; onMouse1DownE = null; onMouse1UpE = null;
		onTouchDownFingerE = null; onTouchUpFingerE = null; onTouchFingerE = null;
		onMouse1DownFingerE = null; onMouse1UpFingerE = null; onMouseFingerE = null;
		onDraggingStartE = null; onDraggingE = null; onPinchE = null; onPinchEndE = null;
		lastPos.Clear();
		downPos.Clear();
		dragging = false;
		pinchDistance = -1f;
	}

	// Finger 0 is also the mouse: a handler subscribed to both the touch and the mouse event runs once.
	static void OnPreUpdate()
	{
		SortedDictionary<int, Vector2> held = new SortedDictionary<int, Vector2>();
		Dictionary<int, Vector2> lifted = new Dictionary<int, Vector2>();
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				lifted[touch.fingerId] = touch.position;
			else
				held[touch.fingerId] = touch.position;
		}

		foreach (KeyValuePair<int, Vector2> finger in held)
		{
			int id = finger.Key;
			Vector2 pos = finger.Value;
			if (!lastPos.ContainsKey(id))
			{
				downPos[id] = pos;
				Raise(onTouchDownE, () => id == 0 ? onMouse1DownE : null, d => Call(d, pos));
				Raise(onTouchDownFingerE, () => id == 0 ? onMouse1DownFingerE : null, d => Call(d, pos, id));
			}
			else
			{
				Raise(onTouchFingerE, () => id == 0 ? onMouseFingerE : null, d => Call(d, pos, id));
			}
		}

		if (held.Count == 2)
		{
			List<Vector2> two = new List<Vector2>(held.Values);
			float distance = Vector2.Distance(two[0], two[1]);
			if (pinchDistance >= 0f && distance != pinchDistance && onPinchE != null)
				onPinchE(distance - pinchDistance);
			pinchDistance = distance;
		}
		else if (pinchDistance >= 0f)
		{
			pinchDistance = -1f;
			Vector2 pos = Vector2.zero;
			foreach (Vector2 p in held.Values)
				pos = p;
			if (held.Count == 0)
				foreach (Vector2 p in lifted.Values)
					pos = p;
			if (onPinchEndE != null)
				onPinchEndE(new Vector3(pos.x, pos.y, 0f));
		}

		if (held.Count == 1)
		{
			foreach (KeyValuePair<int, Vector2> finger in held)
			{
				Vector2 last;
				bool moved = lastPos.TryGetValue(finger.Key, out last) && last != finger.Value;
				if (!dragging && (finger.Value - downPos[finger.Key]).magnitude > DragThreshold)
				{
					dragging = true;
					if (onDraggingStartE != null)
						onDraggingStartE(new DragInfo(finger.Value));
				}
				else if (dragging && moved && onDraggingE != null)
				{
					onDraggingE(new DragInfo(finger.Value));
				}
			}
		}
		else
		{
			dragging = false;
		}

		foreach (int id in new List<int>(lastPos.Keys))
		{
			if (held.ContainsKey(id))
				continue;
			Vector2 pos;
			if (!lifted.TryGetValue(id, out pos))
				pos = lastPos[id];
			lastPos.Remove(id);
			downPos.Remove(id);
			Raise(onTouchUpE, () => id == 0 ? onMouse1UpE : null, d => Call(d, pos));
			Raise(onTouchUpFingerE, () => id == 0 ? onMouse1UpFingerE : null, d => Call(d, pos, id));
		}

		foreach (KeyValuePair<int, Vector2> finger in held)
			lastPos[finger.Key] = finger.Value;
	}

	// Runs each handler of the touch event, then each of the mouse event not already run (same object and method).
	static void Raise(Delegate touchEvent, Func<Delegate> mouseEvent, Action<Delegate> call)
	{
		List<Delegate> done = new List<Delegate>();
		RaiseList(touchEvent, done, call);
		RaiseList(mouseEvent(), done, call);
	}

	static void RaiseList(Delegate list, List<Delegate> done, Action<Delegate> call)
	{
		if (list == null)
			return;
		foreach (Delegate handler in list.GetInvocationList())
		{
			if (done.Exists(d => d.Method == handler.Method && Equals(d.Target, handler.Target)))
				continue;
			done.Add(handler);
			call(handler);
		}
	}

	static void Call(Delegate handler, Vector2 pos)
	{
		if (handler is TouchDownHandler) ((TouchDownHandler)handler)(pos);
		else if (handler is Mouse1DownHandler) ((Mouse1DownHandler)handler)(pos);
		else if (handler is TouchUpHandler) ((TouchUpHandler)handler)(pos);
		else ((Mouse1UpHandler)handler)(pos);
	}

	static void Call(Delegate handler, Vector2 pos, int fingerId)
	{
		if (handler is TouchDownFingerHandler) ((TouchDownFingerHandler)handler)(pos, fingerId);
		else if (handler is TouchUpFingerHandler) ((TouchUpFingerHandler)handler)(pos, fingerId);
		else if (handler is TouchFingerHandler) ((TouchFingerHandler)handler)(pos, fingerId);
		else if (handler is Mouse1DownFingerHandler) ((Mouse1DownFingerHandler)handler)(pos, fingerId);
		else if (handler is Mouse1UpFingerHandler) ((Mouse1UpFingerHandler)handler)(pos, fingerId);
		else ((MouseFingerHandler)handler)(pos, fingerId);
	}
}
