// Stand-in for iTween, the outside tweening library: a small working replacement with the calls that
// src/ makes. Each tween is a component on its target that the player loop runs every frame; it
// starts from the target's state at its first frame. A tween given no ease runs linearly.
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInOutQuart, easeOutQuint, easeInExpo }

	private string kind;
	private Hashtable args;
	private EaseType ease;
	private float time, elapsed;
	private bool local;
	private Vector3 from, to;

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	// The rotation shakes within amount, less and less, and is back where it was after time.
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) {
		Launch(target, "shake", new Hashtable { { "amount", amount }, { "time", time } });
	}

	static void Launch(GameObject target, string kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	void Start() {
		time = Convert.ToSingle(args["time"]);
		object easetype = args["easetype"];
		ease = easetype is string name ? (EaseType)Enum.Parse(typeof(EaseType), name) : easetype is EaseType given ? given : EaseType.linear;
		local = args.ContainsKey("islocal") && (bool)args["islocal"];
		if (kind == "value") {
			from = new Vector3(Convert.ToSingle(args["from"]), 0, 0);
			to = new Vector3(Convert.ToSingle(args["to"]), 0, 0);
		}
		else if (kind == "move") {
			from = local ? transform.localPosition : transform.position;
			to = (Vector3)args["position"];
		}
		else if (kind == "scale") {
			from = transform.localScale;
			to = (Vector3)args["scale"];
		}
		else {
			from = transform.eulerAngles;
			to = (Vector3)args["amount"];
		}
	}

	void Update() {
		elapsed += Time.deltaTime;
		float done = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		Vector3 value = from + (to - from) * Ease(ease, done);
		if (kind == "value") {
			object shown = args["from"] is int ? (object)(int)Math.Round(value.x) : value.x;
			gameObject.SendMessage((string)args["onupdate"], shown);
		}
		else if (kind == "move") {
			if (local) transform.localPosition = value;
			else transform.position = value;
		}
		else if (kind == "scale") transform.localScale = value;
		else {
			Vector3 shake = new Vector3(to.x * Random.Range(-1f, 1f), to.y * Random.Range(-1f, 1f), to.z * Random.Range(-1f, 1f));
			transform.eulerAngles = from + shake * (1 - done);
		}
		if (done >= 1) enabled = false;
	}

	static float Ease(EaseType ease, float t) {
		switch (ease) {
			case EaseType.easeInOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * (t - 1) * (t - 1) * (t - 1) * (t - 1);
			case EaseType.easeOutQuint: return (t - 1) * (t - 1) * (t - 1) * (t - 1) * (t - 1) + 1;
			case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * (t - 1));
			default: return t;
		}
	}
}
