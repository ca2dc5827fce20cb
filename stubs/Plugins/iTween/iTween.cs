// Stand-in for iTween (the asset-store tweening plugin): the static calls the game makes.
// Each call adds an iTween component to the object; in its Update, with Time.deltaTime, it
// moves the value from where it was when the tween began to the target over "time" (after
// "delay"), eased, looping if asked, and at the end sends "oncomplete" to its target.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutQuad,
		easeOutCubic,
		easeInOutQuart,
		easeInOutSine,
		/// <summary>What a tween that names no curve uses.</summary>
		easeOutExpo,
	}

	public enum LoopType
	{
		/// <summary>Plays once, then sends oncomplete.</summary>
		none,
		/// <summary>Starts again from the beginning each time it ends; never completes.</summary>
		loop,
		/// <summary>Goes to the target and back, over and over; never completes.</summary>
		pingPong,
	}

	enum Kind { MoveTo, MoveBy, ScaleTo, RotateTo, RotateBy, ColorTo }

	const float DefaultTime = 1f;

	// ---------------------------------------------------------------- the calls

	/// <summary>A Hashtable from name, value, name, value, ...</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		if (args == null) return h;
		if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: an odd number of arguments; the last one is ignored");
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Moves to "position" (a Vector3 or a Transform), to "x"/"y"/"z", or along "path".</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }

	/// <summary>Moves by "amount" or "x"/"y"/"z", along the object's own axes.</summary>
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }

	/// <summary>Scales (localScale) to "scale" (a Vector3 or a Transform) or to "x"/"y"/"z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }

	/// <summary>Rotates to the Euler angles "rotation" (a Vector3 or a Transform) or "x"/"y"/"z", in degrees.</summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }

	/// <summary>Rotates by "amount" or "x"/"y"/"z", counted in whole turns (1 = 360 degrees), about its own axes.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }

	/// <summary>Fades the material colour of the object's renderers (and its children's) to "color" or to "r"/"g"/"b"/"a".</summary>
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.ColorTo, args); }

	/// <summary>Stops every tween on the object where it is; none of them sends oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null) { Debug.LogError("iTween." + kind + ": the target object is null"); return; }
		iTween t = (iTween)target.AddComponent(typeof(iTween));
		t.Setup(kind, args);
	}

	// ---------------------------------------------------------------- one tween

	Kind m_Kind;
	readonly Hashtable m_Args = new Hashtable();
	EaseType m_Ease = EaseType.easeOutExpo;
	LoopType m_Loop = LoopType.none;
	float m_Delay, m_Time, m_Waited, m_Elapsed;
	bool m_Begun, m_Done, m_Backwards, m_Local;

	Vector3 m_From, m_To;
	Quaternion m_StartRotation;
	Vector3[] m_Path;
	float[] m_PathLengths;
	Renderer[] m_Renderers;
	Color[] m_ColorFrom, m_ColorTo;

	/// <summary>True while the tween has not ended or been stopped.</summary>
	public bool isRunning { get { return m_Begun && !m_Done; } }

	void Setup(Kind kind, Hashtable args)
	{
		m_Kind = kind;
		if (args != null)
			foreach (DictionaryEntry e in args)
				m_Args[e.Key is string ? ((string)e.Key).ToLowerInvariant() : e.Key] = e.Value;
		m_Delay = Mathf.Max(0f, GetFloat("delay", 0f));
		m_Time = Mathf.Max(0f, GetFloat("time", DefaultTime));
		m_Local = GetBool("islocal", false);
		m_Ease = ParseEnum("easetype", EaseType.easeOutExpo);
		m_Loop = ParseEnum("looptype", LoopType.none);
	}

	void Kill()
	{
		if (m_Done) return;
		m_Done = true;
		Destroy(this);
	}

	void Update()
	{
		if (m_Done) return;
		if (!m_Begun)
		{
			m_Waited += Time.deltaTime;
			if (m_Waited < m_Delay) return;
			Begin();
			if (m_Done) return;
			m_Elapsed = m_Waited - m_Delay;
		}
		else m_Elapsed += Time.deltaTime;

		if (m_Time <= 0f || m_Elapsed >= m_Time)
		{
			if (m_Loop == LoopType.none || m_Time <= 0f)
			{
				Apply(m_Backwards ? 0f : 1f);
				Finish();
				return;
			}
			int laps = (int)(m_Elapsed / m_Time);
			m_Elapsed -= laps * m_Time;
			if (m_Loop == LoopType.pingPong && laps % 2 == 1) m_Backwards = !m_Backwards;
		}
		float t = m_Elapsed / m_Time;
		Apply(Ease(m_Ease, m_Backwards ? 1f - t : t));
		Callback("onupdate");
	}

	/// <summary>Reads where the value is now and where it goes; a newer tween of the same kind on the object replaces an older one.</summary>
	void Begin()
	{
		m_Begun = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.isRunning && Group(other.m_Kind) == Group(m_Kind)) other.Kill();

		Transform tr = transform;
		float distance = 0f;
		switch (m_Kind)
		{
			case Kind.MoveTo:
				m_From = m_Local ? tr.localPosition : tr.position;
				if (m_Args.ContainsKey("path")) { BuildPath(); m_To = m_Path[m_Path.Length - 1]; distance = m_PathLengths[m_PathLengths.Length - 1]; }
				else { m_To = Target("position", m_From, t => m_Local ? t.localPosition : t.position); distance = (m_To - m_From).magnitude; }
				break;
			case Kind.MoveBy:
				m_From = tr.position;
				Vector3 amount = Target("amount", Vector3.zero, null);
				m_To = m_From + tr.TransformDirection(amount);
				distance = amount.magnitude;
				break;
			case Kind.ScaleTo:
				m_From = tr.localScale;
				m_To = Target("scale", m_From, t => t.localScale);
				distance = (m_To - m_From).magnitude;
				break;
			case Kind.RotateTo:
				m_From = m_Local ? tr.localEulerAngles : tr.eulerAngles;
				m_To = Target("rotation", m_From, t => m_Local ? t.localEulerAngles : t.eulerAngles);
				distance = (m_To - m_From).magnitude;
				break;
			case Kind.RotateBy:
				m_StartRotation = tr.localRotation;
				m_From = Vector3.zero;
				m_To = Target("amount", Vector3.zero, null) * 360f;
				distance = m_To.magnitude;
				break;
			case Kind.ColorTo:
				BeginColor();
				break;
		}

		if (m_Args.ContainsKey("speed") && m_Kind != Kind.ColorTo)
		{
			float speed = GetFloat("speed", 0f);
			if (speed > 0f) m_Time = distance / speed;
		}
		Callback("onstart");
	}

	static int Group(Kind k)
	{
		switch (k)
		{
			case Kind.MoveTo: case Kind.MoveBy: return 0;
			case Kind.ScaleTo: return 1;
			case Kind.RotateTo: case Kind.RotateBy: return 2;
			default: return 3;
		}
	}

	/// <summary>
	/// The target vector: the key's value if it holds one (a Vector3, Vector2 or Transform),
	/// else the start value with any of "x", "y", "z" put in its place.
	/// </summary>
	Vector3 Target(string key, Vector3 start, Func<Transform, Vector3> fromTransform)
	{
		object v = m_Args[key];
		if (v is Vector3) return (Vector3)v;
		if (v is Vector2) return (Vector2)v;
		if (v is Transform && fromTransform != null) return fromTransform((Transform)v);
		if (v is GameObject && fromTransform != null) return fromTransform(((GameObject)v).transform);
		Vector3 r = start;
		if (m_Args.ContainsKey("x")) r.x = GetFloat("x", r.x);
		if (m_Args.ContainsKey("y")) r.y = GetFloat("y", r.y);
		if (m_Args.ContainsKey("z")) r.z = GetFloat("z", r.z);
		return r;
	}

	/// <summary>The path's points (Vector3s or Transforms), led by the current position when it is elsewhere.</summary>
	void BuildPath()
	{
		List<Vector3> points = new List<Vector3>();
		object v = m_Args["path"];
		if (v is Vector3[]) points.AddRange((Vector3[])v);
		else if (v is Transform[])
			foreach (Transform t in (Transform[])v) if (t != null) points.Add(m_Local ? t.localPosition : t.position);
		if (points.Count == 0 || points[0] != m_From) points.Insert(0, m_From);
		m_Path = points.ToArray();
		m_PathLengths = new float[m_Path.Length];
		for (int i = 1; i < m_Path.Length; i++) m_PathLengths[i] = m_PathLengths[i - 1] + (m_Path[i] - m_Path[i - 1]).magnitude;
	}

	Vector3 PointOnPath(float p)
	{
		float total = m_PathLengths[m_PathLengths.Length - 1];
		if (total <= 0f) return m_Path[m_Path.Length - 1];
		float d = Mathf.Clamp01(p) * total;
		for (int i = 1; i < m_Path.Length; i++)
		{
			if (d > m_PathLengths[i] && i < m_Path.Length - 1) continue;
			float seg = m_PathLengths[i] - m_PathLengths[i - 1];
			return seg <= 0f ? m_Path[i] : Vector3.Lerp(m_Path[i - 1], m_Path[i], (d - m_PathLengths[i - 1]) / seg);
		}
		return m_Path[m_Path.Length - 1];
	}

	void BeginColor()
	{
		List<Renderer> list = new List<Renderer>(GetComponents<Renderer>());
		if (GetBool("includechildren", true))
			foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) if (!list.Contains(r)) list.Add(r);
		m_Renderers = list.ToArray();
		m_ColorFrom = new Color[m_Renderers.Length];
		m_ColorTo = new Color[m_Renderers.Length];
		for (int i = 0; i < m_Renderers.Length; i++)
		{
			Color from = m_Renderers[i].material != null ? m_Renderers[i].material.color : Color.white;
			Color to = m_Args["color"] is Color ? (Color)m_Args["color"] : from;
			to.r = GetFloat("r", to.r);
			to.g = GetFloat("g", to.g);
			to.b = GetFloat("b", to.b);
			to.a = GetFloat("a", to.a);
			m_ColorFrom[i] = from;
			m_ColorTo[i] = to;
		}
	}

	/// <summary>Puts the value at fraction p (0 = start, 1 = target) of the way.</summary>
	void Apply(float p)
	{
		Transform tr = transform;
		switch (m_Kind)
		{
			case Kind.MoveTo:
				Vector3 pos = m_Path != null ? PointOnPath(p) : LerpUnclamped(m_From, m_To, p);
				if (m_Local) tr.localPosition = pos; else tr.position = pos;
				break;
			case Kind.MoveBy:
				tr.position = LerpUnclamped(m_From, m_To, p);
				break;
			case Kind.ScaleTo:
				tr.localScale = LerpUnclamped(m_From, m_To, p);
				break;
			case Kind.RotateTo:
				Quaternion q = Quaternion.Euler(LerpUnclamped(m_From, m_To, p));
				if (m_Local) tr.localRotation = q; else tr.rotation = q;
				break;
			case Kind.RotateBy:
				tr.localRotation = m_StartRotation * Quaternion.Euler(m_To * p);
				break;
			case Kind.ColorTo:
				for (int i = 0; i < m_Renderers.Length; i++)
				{
					if (m_Renderers[i] == null || m_Renderers[i].material == null) continue;
					Color a = m_ColorFrom[i], b = m_ColorTo[i];
					m_Renderers[i].material.color = new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
				}
				break;
		}
	}

	void Finish()
	{
		m_Done = true;
		Destroy(this);
		Callback("oncomplete");
	}

	/// <summary>Sends the message that the key names to key+"target" (else this object), with key+"params".</summary>
	void Callback(string key)
	{
		string method = m_Args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = m_Args[key + "target"] as GameObject;
		if (ReferenceEquals(receiver, null)) receiver = gameObject;
		if (receiver == null) return;
		receiver.SendMessage(method, m_Args[key + "params"], SendMessageOptions.DontRequireReceiver);
	}

	// ---------------------------------------------------------------- helpers

	static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }

	static float Ease(EaseType ease, float t)
	{
		t = Mathf.Clamp01(t);
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
			case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * Mathf.Pow(1f - t, 4f);
			case EaseType.easeInOutSine: return 0.5f - 0.5f * Mathf.Cos(Mathf.PI * t);
			default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}

	float GetFloat(string key, float fallback)
	{
		object v = m_Args[key];
		if (v == null) return fallback;
		try { return Convert.ToSingle(v, CultureInfo.InvariantCulture); }
		catch (Exception) { Debug.LogWarning("iTween: \"" + key + "\" is not a number: " + v); return fallback; }
	}

	bool GetBool(string key, bool fallback)
	{
		object v = m_Args[key];
		if (v is bool) return (bool)v;
		bool b;
		return v is string && bool.TryParse((string)v, out b) ? b : fallback;
	}

	/// <summary>An enum value given as the enum itself or as its name (any case).</summary>
	T ParseEnum<T>(string key, T fallback) where T : struct
	{
		object v = m_Args[key];
		if (v is T) return (T)v;
		T r;
		if (v is string && Enum.TryParse<T>((string)v, true, out r)) return r;
		if (v != null) Debug.LogWarning("iTween: unknown " + key + " " + v);
		return fallback;
	}
}
