// Small working replacement of the iTween tween library, which no package registry serves: MoveTo
// and ScaleTo with the keys that the HUD passes. A tween is a script on its target: it waits its
// delay, takes its start value then, eases the named axes to their values over its time, and then
// sends its oncomplete message to its oncompletetarget (by default the target).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutBack, easeInBack }

	public enum LoopType { none }

	Hashtable args;
	bool scale, begun;
	Vector3 from;
	float elapsed;

	public static Hashtable Hash(params object[] keysAndValues) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < keysAndValues.Length; i += 2) hash[keysAndValues[i]] = keysAndValues[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool scale) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
	}

	float Get(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	// The value at fraction t of the time; the end value itself once the time is over.
	static float Eased(float from, float to, EaseType ease, float t) {
		const float s = 1.70158f;
		if (t >= 1) return to;
		if (ease == EaseType.easeInBack) return from + (to - from) * t * t * ((s + 1) * t - s);
		t -= 1;
		return from + (to - from) * (t * t * ((s + 1) * t + s) + 1);
	}

	void Update() {
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0f);
		if (elapsed < delay) return;
		if (!begun) {
			begun = true;
			from = scale ? transform.localScale : transform.position;
		}
		float t = (elapsed - delay) / Get("time", 1f);
		EaseType ease = args["easeType"] is EaseType given ? given : EaseType.easeOutBack;
		Vector3 value = from;
		if (args.ContainsKey("x")) value.x = Eased(from.x, Get("x", 0f), ease, t);
		if (args.ContainsKey("y")) value.y = Eased(from.y, Get("y", 0f), ease, t);
		if (scale) transform.localScale = value; else transform.position = value;
		if (t < 1) return;
		Destroy(this);
		if (args["oncomplete"] is string message) ((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage(message);
	}
}
