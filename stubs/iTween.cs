// Stand-in for the iTween library: a small working replacement with only the calls that the scripts
// in src/ make. A tween is a component on its object that moves, scales or rotates it every frame from
// where it is to its target in its time (one second where the call gives none), after its delay, and
// ends exactly on the target. A new tween of the same kind on an object replaces the one running.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {

	string kind;
	string easeType;
	bool relative, pingPong, running;
	float time, delay, elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		var table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		Launch (target, "move", position, false, Hash ("time", time));
	}

	public static void ScaleTo (GameObject target, Vector3 scale, float time) {
		Launch (target, "scale", scale, false, Hash ("time", time));
	}

	public static void MoveBy (GameObject target, Hashtable args) {
		Launch (target, "move", Amount (args), true, args);
	}

	// x, y and z are whole turns: .25 is 90°.
	public static void RotateBy (GameObject target, Hashtable args) {
		Launch (target, "rotate", Amount (args) * 360, true, args);
	}

	static Vector3 Amount (Hashtable args) {
		return new Vector3 (Number (args, "x", 0), Number (args, "y", 0), Number (args, "z", 0));
	}

	static float Number (Hashtable args, string key, float otherwise) {
		return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : otherwise;
	}

	static void Launch (GameObject target, string kind, Vector3 value, bool relative, Hashtable args) {
		foreach (var running in target.components.OfType<iTween> ().Where (t => t.kind == kind && t.enabled)) {
			running.enabled = false;
			Destroy (running);
		}
		var tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.to = value;
		tween.relative = relative;
		tween.time = Number (args, "time", 1);
		tween.delay = Number (args, "delay", 0);
		tween.easeType = args["easeType"] as string;
		tween.pingPong = (args["loopType"] as string) == "pingPong";
	}

	void Update () {
		if (delay > 0) {
			delay -= Time.deltaTime;
			return;
		}
		if (!running) {
			running = true;
			from = Value;
			if (relative) {
				to = from + to;
			}
		}
		elapsed += Time.deltaTime;
		if (elapsed < time - 1e-4f) {
			float t = Ease (elapsed / time);
			Value = from + (to - from) * t;
		} else if (pingPong) {
			Value = to;
			to = from;
			from = Value;
			elapsed = 0;
		} else {
			Value = to;
			enabled = false;
			Destroy (this);
		}
	}

	float Ease (float t) {
		switch (easeType) {
		case "easeInOutExpo":
			return t < .5f ? (float)Math.Pow (2, 20 * t - 10) / 2 : (2 - (float)Math.Pow (2, 10 - 20 * t)) / 2;
		case "easeInOutBack":
			const float s = 1.70158f * 1.525f;
			t *= 2;
			if (t < 1) {
				return t * t * ((s + 1) * t - s) / 2;
			}
			t -= 2;
			return (t * t * ((s + 1) * t + s) + 2) / 2;
		default:
			return t;
		}
	}

	Vector3 Value {
		get {
			switch (kind) {
			case "move": return transform.position;
			case "scale": return transform.localScale;
			default: return transform.rotation.eulerAngles;
			}
		}
		set {
			switch (kind) {
			case "move": transform.position = value; break;
			case "scale": transform.localScale = value; break;
			default: transform.rotation = new Quaternion { eulerAngles = value }; break;
			}
		}
	}
}
