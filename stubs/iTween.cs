// Stand-in for the iTween plug-in: MoveTo, MoveFrom, ScaleTo and RotateTo over time with the
// hash keys the game uses, eased as named; at the end oncomplete is sent to oncompletetarget. A new
// tween of the same kind on an object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInBack,
		easeInOutCubic,
		easeInOutQuad,
		easeOutBack,
		easeOutBounce,
	}

	enum Kind
	{
		Move,
		Scale,
		Rotate,
	}

	Hashtable args;
	Kind kind;
	bool from;
	bool running;
	float elapsed;
	float delay;
	float time;
	bool isLocal;
	Vector3 start;
	Vector3 end;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }

	/// <summary>Ends every tween on the object at once, without its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween tween) tween.Halt();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween old && old.kind == kind) old.Halt();
		iTween tween = target.AddComponent<iTween>();
		tween.args = (Hashtable)args.Clone();
		tween.kind = kind;
		tween.from = from;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		if (from) tween.Begin();
	}

	void Halt()
	{
		args = null;
		Destroy(this);
	}

	Vector3 Current
	{
		get
		{
			switch (kind)
			{
			case Kind.Move: return isLocal ? transform.localPosition : transform.position;
			case Kind.Scale: return transform.localScale;
			// Rotations here always use localEulerAngles and ignore islocal, whereas iTween's
			// RotateTo works in world angles unless islocal is true.
			default: return transform.localEulerAngles;
			}
		}
		set
		{
			switch (kind)
			{
			case Kind.Move: if (isLocal) transform.localPosition = value; else transform.position = value; break;
			case Kind.Scale: transform.localScale = value; break;
			default: transform.localEulerAngles = value; break;
			}
		}
	}

	/// <summary>The whole vector key of a move or a scale ("position", "scale"), else x, y and z over
	/// the current value.</summary>
	Vector3 Target(Vector3 current)
	{
		string whole = kind == Kind.Move ? "position" : "scale";
		// A rotation ignores a whole "rotation" key, which iTween's RotateTo accepts, and takes
		// only x, y and z.
		if (kind != Kind.Rotate && args.ContainsKey(whole)) return (Vector3)args[whole];
		if (args.ContainsKey("x")) current.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) current.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) current.z = Convert.ToSingle(args["z"]);
		return current;
	}

	void Begin()
	{
		running = true;
		start = Current;
		end = Target(start);
		if (from)
		{
			Vector3 swap = start;
			start = end;
			end = swap;
			Current = start;
		}
	}

	void Update()
	{
		if (args == null) return;
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!running) Begin();
		elapsed += Time.deltaTime;
		float t = Math.Min(1f, elapsed / time);
		Current = Vector3.Lerp(start, end, Ease(t));
		if (t < 1f) return;
		Current = end;
		string oncomplete = args["oncomplete"] as string;
		// With no oncompletetarget key, target is null and a named oncomplete throws, whereas
		// iTween sends it to the tweened object.
		GameObject target = args["oncompletetarget"] as GameObject;
		Halt();
		if (!string.IsNullOrEmpty(oncomplete)) target.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (args["easetype"])
		{
		case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
		case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
		case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
		case EaseType.easeOutBounce: return Bounce(t);
		default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t); // iTween's default, easeOutExpo
		}
	}

	static float Bounce(float t)
	{
		const float n = 7.5625f;
		const float d = 2.75f;
		if (t < 1 / d) return n * t * t;
		if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5 / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
