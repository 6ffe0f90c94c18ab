// Stand-in for the iTween tweening plug-in (not the original): one iTween component per running tween on the target GameObject, driven by Update and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		spring,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeOutSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		easeInCirc,
		easeOutCirc,
		easeInOutCirc,
		easeInBack,
		easeOutBack,
		easeOutElastic
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	const float DefaultTime = 1f;
	const float DefaultUpdateTime = 0.05f;
	const EaseType DefaultEase = EaseType.easeOutExpo;

	static readonly List<iTween> tweens = new List<iTween>();

	// Public state, as read by the callers.
	public float time;
	public float delay;
	public string type;
	public string method;
	public EaseType easeType;
	public LoopType loopType;
	public bool isRunning;
	public bool isPaused;
	public string _name;

	Dictionary<string, object> args;
	bool started;
	bool stopped;
	bool reverse;
	float percentage;
	float delayLeft;
	bool isLocal;
	Space space;

	// Values fixed when the tween starts (after its delay).
	Vector3 startVector;
	Vector3 endVector;
	Vector3 amountVector;
	Quaternion startRotation;
	Vector3[] pathPoints;
	Color[] startColors;
	Color endColor;
	bool[] colorChannels;
	Renderer[] renderers;
	float fromValue;
	float toValue;

	#region Hash and launching

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash needs key/value pairs.");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>The arguments with their keys read case-insensitively, as the callers spell them both ways.</summary>
	static Dictionary<string, object> ReadArgs(Hashtable table)
	{
		Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry entry in table)
		{
			if (entry.Key != null)
			{
				args[entry.Key.ToString()] = entry.Value;
			}
		}
		return args;
	}

	static void Launch(GameObject target, Hashtable table, string type, string method)
	{
		if (target == null || table == null)
		{
			return;
		}
		Dictionary<string, object> args = ReadArgs(table);
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(args, type, method);
		tweens.Add(tween);
	}

	void Setup(Dictionary<string, object> a, string tweenType, string tweenMethod)
	{
		args = a;
		type = tweenType;
		method = tweenMethod;
		delay = GetFloat("delay", 0f);
		delayLeft = delay;
		time = GetFloat("time", method == "update" ? DefaultUpdateTime : DefaultTime);
		easeType = GetEase();
		loopType = GetLoop();
		isLocal = GetBool("islocal", false);
		_name = GetString("name");
		object spaceArg = Get("space");
		if (spaceArg is Space)
		{
			space = (Space)spaceArg;
		}
		else
		{
			space = (method == "add") ? Space.World : Space.Self;
		}
		isRunning = false;
		isPaused = false;
	}

	#endregion

	#region Public tween calls

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "to");
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "from");
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "by");
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "add");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "to");
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "from");
	}

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "by");
	}

	public static void ScaleAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "add");
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "to");
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "by");
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "add");
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, "shake", "position");
	}

	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		Launch(target, args, "shake", "rotation");
	}

	public static void PunchPosition(GameObject target, Vector3 amount, float time)
	{
		PunchPosition(target, Hash("amount", amount, "time", time));
	}

	public static void PunchPosition(GameObject target, Hashtable args)
	{
		Launch(target, args, "punch", "position");
	}

	public static void PunchRotation(GameObject target, Hashtable args)
	{
		Launch(target, args, "punch", "rotation");
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "color", "fade");
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "color", "to");
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value", "to");
	}

	/// <summary>Moves the object a step toward the position each call (called every frame by the callers).</summary>
	public static void MoveUpdate(GameObject target, Hashtable table)
	{
		if (target == null || table == null)
		{
			return;
		}
		Dictionary<string, object> a = ReadArgs(table);
		bool local = GetBool(a, "islocal", false);
		float duration = GetFloat(a, "time", DefaultUpdateTime);
		Transform t = target.transform;
		Vector3 current = local ? t.localPosition : t.position;
		Vector3 goal = TargetVector(a, "position", current, false);
		float step = duration > 0f ? Mathf.Clamp01(Time.deltaTime / duration) : 1f;
		Vector3 next = Vector3.Lerp(current, goal, step);
		if (GetBool(a, "orienttopath", false) && (next - current).sqrMagnitude > 0f)
		{
			t.LookAt(local && t.parent != null ? t.parent.TransformPoint(next) : next);
		}
		if (local)
		{
			t.localPosition = next;
		}
		else
		{
			t.position = next;
		}
		LookAtTarget(a, t);
	}

	/// <summary>The point at percent (0..1) along a smooth curve through the path's nodes.</summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path == null || path.Length == 0)
		{
			return Vector3.zero;
		}
		if (path.Length == 1)
		{
			return path[0];
		}
		percent = Mathf.Clamp01(percent);
		int sections = path.Length - 1;
		int current = Mathf.Min(Mathf.FloorToInt(percent * sections), sections - 1);
		float u = percent * sections - current;
		Vector3 a = current > 0 ? path[current - 1] : path[0] + (path[0] - path[1]);
		Vector3 b = path[current];
		Vector3 c = path[current + 1];
		Vector3 d = current + 2 < path.Length ? path[current + 2] : path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);
		// Catmull-Rom through b and c.
		return 0.5f * ((2f * b) + (-a + c) * u + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + 3f * b - 3f * c + d) * (u * u * u));
	}

	#endregion

	#region Stop, pause, resume

	public static void Stop()
	{
		foreach (iTween tween in tweens.ToArray())
		{
			tween.Dispose();
		}
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in TweensOf(target))
		{
			tween.Dispose();
		}
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in TweensOf(target))
		{
			if (tween._name == name)
			{
				tween.Dispose();
			}
		}
	}

	public static void Pause()
	{
		foreach (iTween tween in tweens)
		{
			tween.isPaused = true;
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in TweensOf(target))
		{
			tween.isPaused = true;
		}
	}

	public static void Resume()
	{
		foreach (iTween tween in tweens)
		{
			tween.isPaused = false;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in TweensOf(target))
		{
			tween.isPaused = false;
		}
	}

	static List<iTween> TweensOf(GameObject target)
	{
		List<iTween> list = new List<iTween>();
		if (target == null)
		{
			return list;
		}
		foreach (iTween tween in tweens)
		{
			if (tween != null && tween.gameObject == target)
			{
				list.Add(tween);
			}
		}
		return list;
	}

	void Dispose()
	{
		if (stopped)
		{
			return;
		}
		stopped = true;
		isRunning = false;
		tweens.Remove(this);
		Destroy(this);
	}

	void OnDestroy()
	{
		stopped = true;
		tweens.Remove(this);
	}

	#endregion

	#region Running

	void Update()
	{
		if (args == null)
		{
			// A copy made by Instantiate has no arguments: it does not tween.
			Dispose();
			return;
		}
		if (stopped || isPaused)
		{
			return;
		}
		if (!started)
		{
			delayLeft -= Time.deltaTime;
			if (delayLeft > 0f)
			{
				return;
			}
			Begin();
			if (stopped)
			{
				return;
			}
		}
		float step = time > 0f ? Time.deltaTime / time : 1f;
		percentage += reverse ? -step : step;
		bool ended = reverse ? percentage <= 0f : percentage >= 1f;
		if (ended)
		{
			percentage = reverse ? 0f : 1f;
		}
		Apply(percentage);
		SendCallback("onupdate");
		if (stopped || !ended)
		{
			return;
		}
		switch (loopType)
		{
		case LoopType.loop:
			percentage = 0f;
			Apply(0f);
			SendCallback("oncomplete");
			break;
		case LoopType.pingPong:
			reverse = !reverse;
			SendCallback("oncomplete");
			break;
		default:
			SendCallback("oncomplete");
			Dispose();
			break;
		}
	}

	void Begin()
	{
		started = true;
		isRunning = true;
		// A tween of the same kind that is already running on this object gives way to the new one.
		foreach (iTween other in TweensOf(gameObject))
		{
			if (other != this && other.started && !other.stopped && other.type == type)
			{
				other.Dispose();
			}
		}
		Capture();
		if (args.ContainsKey("speed") && !args.ContainsKey("time"))
		{
			float speed = GetFloat("speed", 0f);
			time = speed > 0f ? Distance() / speed : 0f;
		}
		SendCallback("onstart");
	}

	/// <summary>Fixes the start and end values from the object's state now.</summary>
	void Capture()
	{
		Transform t = transform;
		switch (type)
		{
		case "move":
			startVector = isLocal ? t.localPosition : t.position;
			startRotation = t.rotation;
			if (method == "to" || method == "from")
			{
				object pathArg = Get("path");
				if (pathArg != null)
				{
					Vector3[] nodes = ToPath(pathArg);
					if (nodes != null && nodes.Length > 0)
					{
						pathPoints = new Vector3[nodes.Length + 1];
						pathPoints[0] = startVector;
						Array.Copy(nodes, 0, pathPoints, 1, nodes.Length);
						if (method == "from")
						{
							Array.Reverse(pathPoints);
						}
					}
				}
				if (pathPoints == null)
				{
					endVector = TargetVector("position", startVector, isLocal);
					if (method == "from")
					{
						Vector3 swap = startVector;
						startVector = endVector;
						endVector = swap;
						SetPosition(t, startVector);
					}
				}
			}
			else
			{
				amountVector = AmountVector(Vector3.zero);
			}
			break;
		case "scale":
			startVector = t.localScale;
			if (method == "to" || method == "from")
			{
				endVector = TargetVector("scale", startVector, false);
				if (method == "from")
				{
					Vector3 swap = startVector;
					startVector = endVector;
					endVector = swap;
					t.localScale = startVector;
				}
			}
			else if (method == "add")
			{
				endVector = startVector + AmountVector(Vector3.zero);
			}
			else
			{
				endVector = Vector3.Scale(startVector, AmountVector(Vector3.one));
			}
			break;
		case "rotate":
			startRotation = isLocal ? t.localRotation : t.rotation;
			startVector = isLocal ? t.localEulerAngles : t.eulerAngles;
			if (method == "to")
			{
				Vector3 goal = TargetVector("rotation", startVector, isLocal);
				endVector = new Vector3(ShortAngle(startVector.x, goal.x), ShortAngle(startVector.y, goal.y), ShortAngle(startVector.z, goal.z));
			}
			else
			{
				amountVector = AmountVector(Vector3.zero);
				if (method == "by")
				{
					amountVector *= 360f;
				}
			}
			break;
		case "shake":
		case "punch":
			startVector = method == "position" ? t.localPosition : t.localEulerAngles;
			startRotation = t.localRotation;
			amountVector = AmountVector(Vector3.zero);
			break;
		case "color":
			CaptureColors();
			break;
		case "value":
			fromValue = GetFloat("from", 0f);
			toValue = GetFloat("to", 0f);
			break;
		}
	}

	void CaptureColors()
	{
		bool children = GetBool("includechildren", true);
		renderers = children ? GetComponentsInChildren<Renderer>() : GetComponents<Renderer>();
		startColors = new Color[renderers.Length];
		for (int i = 0; i < renderers.Length; i++)
		{
			startColors[i] = renderers[i].material != null ? renderers[i].material.color : Color.white;
		}
		colorChannels = new bool[4];
		endColor = Color.white;
		object colorArg = Get("color");
		if (colorArg is Color)
		{
			endColor = (Color)colorArg;
			colorChannels[0] = colorChannels[1] = colorChannels[2] = colorChannels[3] = true;
		}
		string[] keys = { "r", "g", "b", "a" };
		for (int i = 0; i < 4; i++)
		{
			if (args.ContainsKey(keys[i]))
			{
				endColor = WithChannel(endColor, i, GetFloat(keys[i], 0f));
				colorChannels[i] = true;
			}
		}
		if (method == "fade" || args.ContainsKey("alpha"))
		{
			endColor.a = GetFloat("alpha", 0f);
			colorChannels[3] = true;
		}
	}

	float Distance()
	{
		switch (type)
		{
		case "move":
			if (pathPoints != null)
			{
				float length = 0f;
				for (int i = 1; i < pathPoints.Length; i++)
				{
					length += Vector3.Distance(pathPoints[i - 1], pathPoints[i]);
				}
				return length;
			}
			return (method == "to" || method == "from") ? Vector3.Distance(startVector, endVector) : amountVector.magnitude;
		case "rotate":
			return method == "to" ? Vector3.Distance(startVector, endVector) : amountVector.magnitude;
		case "scale":
			return Vector3.Distance(startVector, endVector);
		case "value":
			return Mathf.Abs(toValue - fromValue);
		}
		return 0f;
	}

	void Apply(float percent)
	{
		Transform t = transform;
		float e = Ease(easeType, percent);
		switch (type)
		{
		case "move":
			if (pathPoints != null)
			{
				Vector3 point = PointOnPath(pathPoints, e);
				if (GetBool("orienttopath", false))
				{
					Vector3 ahead = PointOnPath(pathPoints, Mathf.Min(1f, e + 0.01f));
					if ((ahead - point).sqrMagnitude > 0f)
					{
						t.LookAt(isLocal && t.parent != null ? t.parent.TransformPoint(ahead) : ahead);
					}
				}
				SetPosition(t, point);
			}
			else if (method == "to" || method == "from")
			{
				SetPosition(t, Vector3.LerpUnclamped(startVector, endVector, e));
			}
			else
			{
				Vector3 offset = space == Space.Self ? startRotation * amountVector : amountVector;
				SetPosition(t, startVector + offset * e);
			}
			LookAtTarget(args, t);
			break;
		case "scale":
			t.localScale = Vector3.LerpUnclamped(startVector, endVector, e);
			break;
		case "rotate":
			Quaternion rotation;
			if (method == "to")
			{
				rotation = Quaternion.Euler(Vector3.LerpUnclamped(startVector, endVector, e));
			}
			else
			{
				Quaternion turn = Quaternion.Euler(amountVector * e);
				rotation = space == Space.Self ? startRotation * turn : turn * startRotation;
			}
			if (isLocal)
			{
				t.localRotation = rotation;
			}
			else
			{
				t.rotation = rotation;
			}
			break;
		case "shake":
			{
				Vector3 shake = percent >= 1f || percent <= 0f ? Vector3.zero : new Vector3(
					UnityEngine.Random.Range(-amountVector.x, amountVector.x),
					UnityEngine.Random.Range(-amountVector.y, amountVector.y),
					UnityEngine.Random.Range(-amountVector.z, amountVector.z)) * (1f - percent);
				ApplyOffset(t, shake);
			}
			break;
		case "punch":
			ApplyOffset(t, amountVector * Punch(percent));
			break;
		case "color":
			for (int i = 0; i < renderers.Length; i++)
			{
				if (renderers[i] == null || renderers[i].material == null)
				{
					continue;
				}
				Color c = startColors[i];
				for (int k = 0; k < 4; k++)
				{
					if (colorChannels[k])
					{
						c = WithChannel(c, k, Mathf.LerpUnclamped(Channel(startColors[i], k), Channel(endColor, k), e));
					}
				}
				renderers[i].material.color = c;
			}
			break;
		case "value":
			if (args.ContainsKey("onupdate"))
			{
				GameObject receiver = CallbackTarget("onupdatetarget");
				if (receiver != null)
				{
					receiver.SendMessage(GetString("onupdate"), Mathf.LerpUnclamped(fromValue, toValue, e), SendMessageOptions.DontRequireReceiver);
				}
			}
			break;
		}
	}

	void ApplyOffset(Transform t, Vector3 offset)
	{
		if (method == "position")
		{
			t.localPosition = startVector + offset;
		}
		else
		{
			t.localRotation = startRotation * Quaternion.Euler(offset);
		}
	}

	void SetPosition(Transform t, Vector3 value)
	{
		if (isLocal)
		{
			t.localPosition = value;
		}
		else
		{
			t.position = value;
		}
	}

	static void LookAtTarget(Dictionary<string, object> a, Transform t)
	{
		object target = Get(a, "looktarget");
		if (target is Transform)
		{
			t.LookAt((Transform)target);
		}
		else if (target is Vector3)
		{
			t.LookAt((Vector3)target);
		}
	}

	/// <summary>Sends a message named by key (onstart, onupdate, oncomplete) with its params to its target.</summary>
	void SendCallback(string key)
	{
		if (key == "onupdate" && type == "value")
		{
			return;
		}
		string message = GetString(key);
		if (string.IsNullOrEmpty(message))
		{
			return;
		}
		GameObject receiver = CallbackTarget(key + "target");
		if (receiver == null)
		{
			return;
		}
		object parameter = Get(key + "params");
		if (parameter != null)
		{
			receiver.SendMessage(message, parameter, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}

	GameObject CallbackTarget(string key)
	{
		object target = Get(key);
		if (target is GameObject)
		{
			return (GameObject)target;
		}
		if (target is Component)
		{
			return ((Component)target).gameObject;
		}
		return gameObject;
	}

	#endregion

	#region Argument reading

	object Get(string key)
	{
		return Get(args, key);
	}

	float GetFloat(string key, float fallback)
	{
		return GetFloat(args, key, fallback);
	}

	bool GetBool(string key, bool fallback)
	{
		return GetBool(args, key, fallback);
	}

	string GetString(string key)
	{
		object value = Get(key);
		return value == null ? null : value.ToString();
	}

	static object Get(Dictionary<string, object> a, string key)
	{
		object value;
		return a != null && a.TryGetValue(key, out value) ? value : null;
	}

	static float GetFloat(Dictionary<string, object> a, string key, float fallback)
	{
		object value = Get(a, key);
		if (value == null)
		{
			return fallback;
		}
		try
		{
			return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return fallback;
		}
	}

	static bool GetBool(Dictionary<string, object> a, string key, bool fallback)
	{
		object value = Get(a, key);
		if (value is bool)
		{
			return (bool)value;
		}
		if (value is string)
		{
			bool parsed;
			return bool.TryParse((string)value, out parsed) ? parsed : fallback;
		}
		return fallback;
	}

	EaseType GetEase()
	{
		object value = Get("easetype");
		if (value is EaseType)
		{
			return (EaseType)value;
		}
		EaseType parsed;
		if (value is string && Enum.TryParse((string)value, true, out parsed))
		{
			return parsed;
		}
		return DefaultEase;
	}

	LoopType GetLoop()
	{
		object value = Get("looptype");
		if (value is LoopType)
		{
			return (LoopType)value;
		}
		LoopType parsed;
		if (value is string && Enum.TryParse((string)value, true, out parsed))
		{
			return parsed;
		}
		return LoopType.none;
	}

	/// <summary>The value under key (a Vector3 or a Transform), with any x/y/z keys replacing single parts.</summary>
	Vector3 TargetVector(string key, Vector3 current, bool local)
	{
		return TargetVector(args, key, current, local);
	}

	static Vector3 TargetVector(Dictionary<string, object> a, string key, Vector3 current, bool local)
	{
		Vector3 result = current;
		object value = Get(a, key);
		if (value is Vector3)
		{
			result = (Vector3)value;
		}
		else if (value is Transform)
		{
			Transform other = (Transform)value;
			switch (key)
			{
			case "scale":
				result = other.localScale;
				break;
			case "rotation":
				result = local ? other.localEulerAngles : other.eulerAngles;
				break;
			default:
				result = local ? other.localPosition : other.position;
				break;
			}
		}
		if (a.ContainsKey("x")) result.x = GetFloat(a, "x", result.x);
		if (a.ContainsKey("y")) result.y = GetFloat(a, "y", result.y);
		if (a.ContainsKey("z")) result.z = GetFloat(a, "z", result.z);
		return result;
	}

	/// <summary>The amount (a Vector3), or its parts from x/y/z keys over the given base.</summary>
	Vector3 AmountVector(Vector3 baseValue)
	{
		object value = Get("amount");
		Vector3 result = value is Vector3 ? (Vector3)value : baseValue;
		if (args.ContainsKey("x")) result.x = GetFloat("x", result.x);
		if (args.ContainsKey("y")) result.y = GetFloat("y", result.y);
		if (args.ContainsKey("z")) result.z = GetFloat("z", result.z);
		return result;
	}

	static Vector3[] ToPath(object value)
	{
		if (value is Vector3[])
		{
			return (Vector3[])value;
		}
		Transform[] forms = value as Transform[];
		if (forms != null)
		{
			Vector3[] points = new Vector3[forms.Length];
			for (int i = 0; i < forms.Length; i++)
			{
				points[i] = forms[i].position;
			}
			return points;
		}
		return null;
	}

	static float Channel(Color c, int index)
	{
		switch (index)
		{
		case 0: return c.r;
		case 1: return c.g;
		case 2: return c.b;
		default: return c.a;
		}
	}

	static Color WithChannel(Color c, int index, float value)
	{
		switch (index)
		{
		case 0: c.r = value; break;
		case 1: c.g = value; break;
		case 2: c.b = value; break;
		default: c.a = value; break;
		}
		return c;
	}

	static float ShortAngle(float from, float to)
	{
		float delta = Mathf.Repeat(to - from + 180f, 360f) - 180f;
		return from + delta;
	}

	#endregion

	#region Curves

	/// <summary>The eased fraction (0 at 0, 1 at 1) for t in 0..1.</summary>
	public static float Ease(EaseType ease, float t)
	{
		const float back = 1.70158f;
		switch (ease)
		{
		case EaseType.linear:
			return t;
		case EaseType.spring:
			return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * Mathf.Pow(1f - t, 2.2f);
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			return t * (2f - t);
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		case EaseType.easeInCubic:
			return t * t * t;
		case EaseType.easeOutCubic:
			return 1f - (1f - t) * (1f - t) * (1f - t);
		case EaseType.easeInOutCubic:
			return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
		case EaseType.easeOutSine:
			return Mathf.Sin(t * Mathf.PI * 0.5f);
		case EaseType.easeInOutSine:
			return 0.5f * (1f - Mathf.Cos(t * Mathf.PI));
		case EaseType.easeInExpo:
			return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInOutExpo:
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, -20f * t + 10f);
		case EaseType.easeInCirc:
			return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
		case EaseType.easeOutCirc:
			return Mathf.Sqrt(Mathf.Max(0f, 1f - (t - 1f) * (t - 1f)));
		case EaseType.easeInOutCirc:
			return t < 0.5f
				? 0.5f * (1f - Mathf.Sqrt(Mathf.Max(0f, 1f - 4f * t * t)))
				: 0.5f * (Mathf.Sqrt(Mathf.Max(0f, 1f - (2f * t - 2f) * (2f * t - 2f))) + 1f);
		case EaseType.easeInBack:
			return t * t * ((back + 1f) * t - back);
		case EaseType.easeOutBack:
			{
				float u = t - 1f;
				return 1f + u * u * ((back + 1f) * u + back);
			}
		case EaseType.easeOutElastic:
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
		}
		return t;
	}

	/// <summary>A decaying swing: 0 at both ends, first peak near 1.</summary>
	static float Punch(float t)
	{
		if (t <= 0f || t >= 1f)
		{
			return 0f;
		}
		return Mathf.Sin(t * Mathf.PI * 4f) * (1f - t);
	}

	#endregion
}
