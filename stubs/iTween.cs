// Stand-in for iTween: ScaleFrom, ScaleTo, MoveFrom, MoveTo and PunchScale. Each tween is a
// component on its object that moves the value in a straight line over "time" seconds of game
// time after "delay", then sets the end value and sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Scale, Move, Punch }

	Kind m_kind;
	bool m_local;
	Vector3 m_from, m_to;
	float m_delay, m_time = 1f, m_elapsed;
	string m_oncomplete;
	GameObject m_oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 end = target.transform.localScale;
		Launch(target, args, Kind.Scale, args.ContainsKey("scale") ? (Vector3)args["scale"] : end, end, true);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.localScale;
		Launch(target, args, Kind.Scale, start, args.ContainsKey("scale") ? (Vector3)args["scale"] : start, false);
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Vector3 end = Position(target, args);
		Launch(target, args, Kind.Move, Moved(end, args), end, true);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 start = Position(target, args);
		Launch(target, args, Kind.Move, start, Moved(start, args), false);
	}

	/// <summary>Shakes the scale by amount and settles back where it was.</summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Vector3 scale = target.transform.localScale;
		Launch(target, Hash("time", time), Kind.Punch, scale, amount, false);
	}

	static Vector3 Position(GameObject target, Hashtable args)
	{
		return args.ContainsKey("islocal") && (bool)args["islocal"] ? target.transform.localPosition : target.transform.position;
	}

	static Vector3 Moved(Vector3 v, Hashtable args)
	{
		if (args.ContainsKey("position")) v = (Vector3)args["position"];
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, Vector3 from, Vector3 to, bool apply_from_now)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_local = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.m_from = from;
		tween.m_to = to;
		if (args.ContainsKey("delay")) tween.m_delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("time")) tween.m_time = Convert.ToSingle(args["time"]);
		tween.m_oncomplete = args["oncomplete"] as string;
		tween.m_oncompletetarget = args["oncompletetarget"] as GameObject;
		if (apply_from_now) tween.Apply(0f);
	}

	void Apply(float t)
	{
		// Every kind moves linearly here; real iTween eases by default, along easeOutExpo.
		if (m_kind == Kind.Scale) transform.localScale = Vector3.Lerp(m_from, m_to, t);
		else if (m_kind == Kind.Punch) transform.localScale = m_from + m_to * ((float)Math.Sin(Math.PI * t) * (1f - t));
		else if (m_local) transform.localPosition = Vector3.Lerp(m_from, m_to, t);
		else transform.position = Vector3.Lerp(m_from, m_to, t);
	}

	void Update()
	{
		m_elapsed += Time.deltaTime;
		if (m_elapsed + 1e-4f < m_delay) return;
		float t = m_time <= 0f ? 1f : Math.Clamp((m_elapsed - m_delay) / m_time, 0f, 1f);
		Apply(t);
		if (t < 1f - 1e-4f) return;
		Apply(1f);
		Destroy(this);
		enabled = false;
		// The message carries no parameter here, as oncompleteparams is never read.
		if (m_oncomplete != null) (m_oncompletetarget ?? gameObject).SendMessage(m_oncomplete);
	}
}
