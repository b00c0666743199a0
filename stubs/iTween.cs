// Stand-in for the iTween tween library, written from what the game's scripts call: a tween is a
// component on its target that moves one value each frame (real time with "ignoretimescale", else game
// time) after its delay along its ease curve, repeats with looptype loop, and when done sends
// "oncomplete" to "oncompletetarget" (default: the target). From tweens start at the given value and
// end at the current one. A new tween of one kind replaces a running one of that kind on its target.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component added to its target. Launch reads the Hashtable of arguments,
/// Begin fixes the start and end values once the delay is over, Update advances the elapsed time
/// and Apply sets the transform or colour, and Finish removes the component.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only six ease curves and two loop types exist here, unlike iTween, which also has many more
	/// curves and pingPong looping.
	/// </summary>
	public enum EaseType { linear, easeInCubic, easeOutCubic, easeInOutCubic, easeOutSine, bounce }
	public enum LoopType { none, loop }

	enum Kind { Move, MoveBy, Scale, Rotate, Look, Color, Stab }

	Kind kind;
	Hashtable args;
	bool from, running = true, begun;
	float duration, delay, elapsed, lastReal;
	/// <summary>
	/// With no "easetype" argument the tween is linear here, unlike iTween, whose default ease is
	/// easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.linear;
	LoopType loop = LoopType.none;
	Vector3 startVector, endVector;
	Vector3[] points;
	Quaternion startRotation, endRotation;
	Color startColor, endColor;
	AudioClip clip;

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, true); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, false); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, true); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, Kind.Look, args, false); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args, false); }

	/// <summary>Plays the clip on the target's audio source after the delay.</summary>
	public static void Stab(GameObject target, AudioClip audioClip, float delay)
	{
		Hashtable h = new Hashtable();
		h.Add("delay", delay);
		h.Add("time", 0f);
		iTween t = Launch(target, Kind.Stab, h, false);
		t.clip = audioClip;
	}

	/// <summary>How many tweens are running on the object.</summary>
	public static int Count(GameObject target)
	{
		int n = 0;
		foreach (iTween t in target.GetComponentsInChildren(typeof(iTween))) if (t.gameObject == target && t.running) n++;
		return n;
	}

	/// <summary>Ends every tween on the object where it stands, without its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponentsInChildren(typeof(iTween))) if (t.gameObject == target) t.Finish();
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args, bool from)
	{
		foreach (iTween old in target.GetComponentsInChildren(typeof(iTween)))
			if (old.gameObject == target && old.running && old.kind == kind) old.Finish();
		iTween t = (iTween)target.AddComponent(typeof(iTween));
		t.kind = kind;
		t.args = args;
		t.from = from;
		t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
		if (args.ContainsKey("looptype")) t.loop = (LoopType)args["looptype"];
		t.lastReal = Time.realtimeSinceStartup;
		if (t.delay <= 0) t.Begin();
		return t;
	}

	bool IgnoresTimeScale() { return args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"]; }

	static Vector3 AsVector(object v, Func<Transform, Vector3> ofTransform)
	{
		return v is Transform ? ofTransform((Transform)v) : (Vector3)v;
	}

	/// <summary>The given value, or the current one with any of "x", "y", "z" put in.</summary>
	Vector3 Target(string key, Vector3 current, Func<Transform, Vector3> ofTransform)
	{
		if (args.ContainsKey(key)) return AsVector(args[key], ofTransform);
		Vector3 v = current;
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	void Begin()
	{
		begun = true;
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
				if (args.ContainsKey("path"))
				{
					ArrayList path = new ArrayList((ICollection)args["path"]);
					points = new Vector3[path.Count + 1];
					points[0] = t.position;
					for (int i = 0; i < path.Count; i++) points[i + 1] = AsVector(path[i], x => x.position);
					startVector = points[0]; endVector = points[points.Length - 1];
				}
				else Swap(t.position, Target("position", t.position, x => x.position));
				break;
			case Kind.MoveBy:
				startVector = t.position;
				endVector = t.position + t.TransformDirection(Target("amount", Vector3.zero, x => x.position));
				break;
			case Kind.Scale:
				Swap(t.localScale, Target("scale", t.localScale, x => x.localScale));
				break;
			case Kind.Rotate:
				Vector3 e = t.eulerAngles;
				Vector3 goal = Target("rotation", e, x => x.eulerAngles);
				if (from) { startVector = goal; endVector = e; }
				else { startVector = e; endVector = Nearest(e, goal); }
				break;
			case Kind.Look:
				startRotation = t.rotation;
				Vector3 look = AsVector(args["looktarget"], x => x.position) - t.position;
				endRotation = look == Vector3.zero ? t.rotation : Quaternion.LookRotation(look);
				if (args.ContainsKey("axis") && (string)args["axis"] == "y")
					endRotation = Quaternion.Euler(t.eulerAngles.x, endRotation.eulerAngles.y, t.eulerAngles.z);
				break;
			case Kind.Color:
				startColor = CurrentColor();
				endColor = args.ContainsKey("color") ? (Color)args["color"] : startColor;
				break;
		}
		Apply(0);
	}

	void Swap(Vector3 current, Vector3 given)
	{
		if (from) { startVector = given; endVector = current; }
		else { startVector = current; endVector = given; }
	}

	// Ends on the given angles, taking each axis the short way round from the current ones.
	static Vector3 Nearest(Vector3 current, Vector3 goal)
	{
		for (int i = 0; i < 3; i++)
		{
			float d = (goal[i] - current[i]) % 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			goal[i] = current[i] + d;
		}
		return goal;
	}

	Color CurrentColor()
	{
		GUIText text = guiText;
		return text != null ? text.material.color : Color.white;
	}

	void Update()
	{
		if (!running) return;
		float real = Time.realtimeSinceStartup;
		float dt = IgnoresTimeScale() ? real - lastReal : Time.deltaTime;
		lastReal = real;
		if (!begun)
		{
			delay -= dt;
			if (delay > 0) return;
			Begin();
			return;
		}
		elapsed += dt;
		if (elapsed < duration) { Apply(Ease(elapsed / duration)); return; }
		Apply(1);
		if (loop == LoopType.loop) { elapsed = 0; return; }
		Finish();
		if (kind == Kind.Stab) AudioEffect.PlayClip(clip);
		GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (args.ContainsKey("oncomplete") && receiver != null)
			receiver.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
	}

	void Finish()
	{
		running = false;
		Destroy(this);
	}

	void Apply(float p)
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.Move:
			case Kind.MoveBy:
				// A "path" is followed along straight legs between its points here, unlike iTween,
				// which moves along a curve through them.
				t.position = points != null ? Along(p) : Vector3.LerpUnclamped(startVector, endVector, p);
				if (args.ContainsKey("looktarget"))
				{
					Vector3 look = AsVector(args["looktarget"], x => x.position) - t.position;
					if (look != Vector3.zero) t.rotation = Quaternion.LookRotation(look);
				}
				break;
			case Kind.Scale:
				t.localScale = Vector3.LerpUnclamped(startVector, endVector, p);
				break;
			case Kind.Rotate:
				t.eulerAngles = Vector3.LerpUnclamped(startVector, endVector, p);
				break;
			case Kind.Look:
				t.rotation = Quaternion.Slerp(startRotation, endRotation, p);
				break;
			case Kind.Color:
				// Only a GUIText on the target is coloured here, unlike iTween's ColorTo, which
				// also colours GUITextures, renderer materials and lights.
				if (guiText != null) guiText.material.color = Color.Lerp(startColor, endColor, p);
				break;
		}
	}

	// The point at fraction p of the path's length, along its straight legs.
	Vector3 Along(float p)
	{
		float total = 0;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		float left = Math.Clamp(p, 0f, 1f) * total;
		for (int i = 1; i < points.Length; i++)
		{
			float leg = Vector3.Distance(points[i - 1], points[i]);
			if (left <= leg && leg > 0) return Vector3.Lerp(points[i - 1], points[i], left / leg);
			left -= leg;
		}
		return points[points.Length - 1];
	}

	float Ease(float p)
	{
		switch (ease)
		{
			case EaseType.easeInCubic: return p * p * p;
			case EaseType.easeOutCubic: p -= 1; return p * p * p + 1;
			case EaseType.easeInOutCubic: return p < 0.5f ? 4 * p * p * p : 1 + 4 * (p - 1) * (p - 1) * (p - 1);
			case EaseType.easeOutSine: return (float)Math.Sin(p * Math.PI / 2);
			case EaseType.bounce: return Bounce(p);
			default: return p;
		}
	}

	static float Bounce(float p)
	{
		const float n = 7.5625f, d = 2.75f;
		if (p < 1 / d) return n * p * p;
		if (p < 2 / d) { p -= 1.5f / d; return n * p * p + 0.75f; }
		if (p < 2.5f / d) { p -= 2.25f / d; return n * p * p + 0.9375f; }
		p -= 2.625f / d;
		return n * p * p + 0.984375f;
	}
}
