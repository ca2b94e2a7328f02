// Stand-in for the iTween plug-in: a component that moves, rotates, scales or shakes its object over time, then calls back.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these eight curves exist here; other iTween ease names such as spring or easeOutBounce
	/// fall back to easeOutExpo with a warning.
	/// </summary>
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	public string type, method;

	Hashtable args;
	float time, delay, delayLeft, runningTime, percentage, lastRealTime;
	bool isLocal, useRealTime, reverse, isRunning, looping, disposed;
	EaseType easeType;
	LoopType loopType;
	Vector3 from, to, last;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2)
			hash.Add(args[i], args[i + 1]);
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "to");
	}

	// Puts the object at the given values now and tweens it back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 original = local ? target.transform.localPosition : target.transform.position;
		// Only x, y and z give the starting point here; a position argument, which iTween's
		// MoveFrom also accepts, is not read and is replaced just below.
		Vector3 start = Axes(args, original);
		if (local)
			target.transform.localPosition = start;
		else
			target.transform.position = start;
		args["position"] = original;
		Launch(target, args, "move", "to");
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		RotateTo(target, Hash("rotation", rotation, "time", time));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "to");
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "add");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "to");
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, "shake", "position");
	}

	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		Launch(target, args, "shake", "rotation");
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		args = CleanArgs(args);
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.method = method;
		tween.args = args;
		tween.time = args.Contains("time") ? (float)args["time"] : 1f;
		tween.delay = args.Contains("delay") ? (float)args["delay"] : 0f;
		tween.delayLeft = tween.delay;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.useRealTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.easeType = Parse(args["easetype"], EaseType.easeOutExpo);
		tween.loopType = Parse(args["looptype"], LoopType.none);
	}

	// Keys in lower case, ints and doubles as floats, as iTween reads them.
	static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry entry in args)
		{
			object value = entry.Value;
			if (value is int || value is double)
				value = Convert.ToSingle(value);
			clean[entry.Key.ToString().ToLower()] = value;
		}
		return clean;
	}

	static T Parse<T>(object value, T fallback) where T : struct
	{
		T result;
		if (value is T)
			return (T)value;
		if (value is string && Enum.TryParse((string)value, true, out result))
			return result;
		if (value != null)
			Debug.LogWarning("iTween: unsupported " + typeof(T).Name + " " + value + ", default used.");
		return fallback;
	}

	static Vector3 Axes(Hashtable args, Vector3 v)
	{
		if (args.Contains("x")) v.x = (float)args["x"];
		if (args.Contains("y")) v.y = (float)args["y"];
		if (args.Contains("z")) v.z = (float)args["z"];
		return v;
	}

	/// <summary>
	/// No onupdate callback is ever sent, unlike iTween, which sends it every frame of the tween.
	/// </summary>
	void Update()
	{
		if (disposed)
			return;
		if (!isRunning)
		{
			delayLeft -= Time.deltaTime;
			if (delayLeft > 0f)
				return;
			TweenStart();
			if (disposed)
				return;
		}
		if (reverse ? percentage > 0f : percentage < 1f)
		{
			Apply();
			float step = Time.deltaTime;
			if (useRealTime)
			{
				step = Time.realtimeSinceStartup - lastRealTime;
				lastRealTime = Time.realtimeSinceStartup;
			}
			runningTime += step;
			float done = time > 0f ? runningTime / time : 1f;
			percentage = reverse ? 1f - done : done;
		}
		else
		{
			TweenComplete();
		}
	}

	void TweenStart()
	{
		CallBack("onstart");
		if (!looping)
		{
			ConflictCheck();
			if (disposed)
				return;
			GenerateTargets();
		}
		isRunning = true;
		lastRealTime = Time.realtimeSinceStartup;
	}

	void TweenComplete()
	{
		isRunning = false;
		percentage = percentage > 0.5f ? 1f : 0f;
		Apply();
		if (loopType == LoopType.none)
		{
			Dispose();
		}
		else
		{
			if (loopType == LoopType.loop)
			{
				percentage = 0f;
				Apply();
			}
			else
			{
				reverse = !reverse;
			}
			runningTime = 0f;
			looping = true;
			delayLeft = delay;
		}
		CallBack("oncomplete");
	}

	// A new tween of the same kind replaces a running one, unless it is the very same tween (then the new one goes).
	void ConflictCheck()
	{
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || other.disposed || !other.isRunning || other.type != type)
				continue;
			if (other.method != method)
				return;
			if (SameArgs(other.args))
			{
				Dispose();
				return;
			}
			other.Dispose();
		}
	}

	bool SameArgs(Hashtable other)
	{
		if (other.Count != args.Count)
			return false;
		foreach (DictionaryEntry entry in args)
			if (!other.Contains(entry.Key) || !Equals(other[entry.Key], entry.Value))
				return false;
		return true;
	}

	void GenerateTargets()
	{
		Transform t = transform;
		switch (type + method)
		{
			case "moveto":
				from = isLocal ? t.localPosition : t.position;
				to = args.Contains("position") ? Point(args["position"], false) : Axes(args, from);
				break;
			case "rotateto":
				from = isLocal ? t.localEulerAngles : t.eulerAngles;
				to = args.Contains("rotation") ? Point(args["rotation"], true) : Axes(args, from);
				to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
				break;
			case "rotateadd":
				from = last = t.eulerAngles;
				to = from + (args.Contains("amount") ? (Vector3)args["amount"] : Axes(args, Vector3.zero));
				break;
			case "scaleto":
				from = t.localScale;
				to = args.Contains("scale") ? Point(args["scale"], false) : Axes(args, from);
				break;
			case "shakeposition":
				from = isLocal ? t.localPosition : t.position;
				to = args.Contains("amount") ? (Vector3)args["amount"] : Axes(args, Vector3.zero);
				break;
			case "shakerotation":
				from = t.eulerAngles;
				to = args.Contains("amount") ? (Vector3)args["amount"] : Axes(args, Vector3.zero);
				break;
		}
		if (args.Contains("speed") && type != "shake")
			time = Vector3.Distance(from, to) / (float)args["speed"];
	}

	static Vector3 Point(object value, bool angles)
	{
		Transform t = value as Transform;
		if (t != null)
			return angles ? t.eulerAngles : t.position;
		return (Vector3)value;
	}

	// The target angle reached the short way round (a difference over 180 degrees wraps by 360).
	static float Nearest(float start, float end)
	{
		if (end - start < -180f)
			return end + 360f;
		if (end - start > 180f)
			return end - 360f;
		return end;
	}

	void Apply()
	{
		Transform t = transform;
		Vector3 v = new Vector3(Ease(from.x, to.x), Ease(from.y, to.y), Ease(from.z, to.z));
		if (percentage == 1f && type != "shake")
			v = to;
		switch (type + method)
		{
			case "moveto":
				if (isLocal) t.localPosition = v; else t.position = v;
				break;
			case "rotateto":
				if (isLocal) t.localEulerAngles = v; else t.eulerAngles = v;
				break;
			case "rotateadd":
				t.rotation = t.rotation * Quaternion.Euler(v - last);
				last = v;
				break;
			case "scaleto":
				t.localScale = v;
				break;
			case "shakeposition":
				if (isLocal) t.localPosition = from + Jitter(); else t.position = from + Jitter();
				break;
			case "shakerotation":
				t.eulerAngles = from + Jitter();
				break;
		}
	}

	// A random offset within the shake amount, shrinking to nothing as the shake ends.
	Vector3 Jitter()
	{
		float left = 1f - Mathf.Clamp01(percentage);
		return new Vector3(UnityEngine.Random.Range(-to.x * left, to.x * left), UnityEngine.Random.Range(-to.y * left, to.y * left),
			UnityEngine.Random.Range(-to.z * left, to.z * left));
	}

	float Ease(float start, float end)
	{
		return start + (end - start) * Curve(percentage);
	}

	float Curve(float p)
	{
		switch (easeType)
		{
			case EaseType.linear: return p;
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return p * (2f - p);
			case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
			case EaseType.easeInCubic: return p * p * p;
			case EaseType.easeOutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
			case EaseType.easeInOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * (1f - p) * (1f - p) * (1f - p);
			default: return 1f - Mathf.Pow(2f, -10f * p);
		}
	}

	void CallBack(string name)
	{
		if (!args.Contains(name))
			return;
		GameObject target = args.Contains(name + "target") ? (GameObject)args[name + "target"] : gameObject;
		if (target == null)
			return;
		// Only a method name is taken as the callback, while iTween also accepts an Action
		// delegate.
		target.SendMessage((string)args[name], args[name + "params"], SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		isRunning = false;
		disposed = true;
		Destroy(this);
	}
}
