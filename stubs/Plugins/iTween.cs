// Small working replacement of iTween (third-party tween library): MoveTo, MoveBy, ScaleTo and Stop with
// Hash arguments. A tween is an iTween component on its target that runs on scaled time, then removes
// itself and sends "onComplete" to "onCompleteTarget" (default: the target).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutExpo, easeInOutExpo }

	static List<iTween> tweens = new List<iTween> ();

	public string type;
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	Vector3 from, to;
	bool running, dead;

	// Keys are lower-cased, as iTween did, so "easeType" and "easetype" are the same key.
	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) h [args [i].ToString ().ToLower ()] = args [i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		MoveTo (target, Hash ("position", position, "time", time));
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, "move", "position"); }
	public static void MoveBy (GameObject target, Hashtable args) { Launch (target, args, "move", "amount"); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, "scale", "scale"); }

	public static void Stop () {
		foreach (iTween t in tweens.ToArray ()) if (t != null) t.Kill ();
	}

	static void Launch (GameObject target, Hashtable args, string type, string key) {
		iTween t = target.AddComponent<iTween> ();
		t.type = type;
		t.args = args;
		if (args.Contains ("time")) t.time = Convert.ToSingle (args ["time"]);
		if (args.Contains ("delay")) t.delay = Convert.ToSingle (args ["delay"]);
		if (args.Contains ("easetype")) t.easeType = (EaseType)args ["easetype"];
		t.to = (Vector3)args [key];
		tweens.RemoveAll (x => x == null);
		tweens.Add (t);
	}

	void Kill () {
		dead = true;
		tweens.Remove (this);
		Destroy (this);
	}

	// Runs once the delay is over: takes the start value and ends any running tween of the same kind.
	void Begin () {
		running = true;
		foreach (iTween t in tweens.ToArray ())
			if (t != this && t != null && t.running && t.gameObject == gameObject && t.type == type) t.Kill ();
		if (type == "scale") {
			from = transform.localScale;
		} else {
			from = transform.position;
			if (args.Contains ("amount")) to = from + to;
		}
	}

	void Update () {
		if (dead) return;
		if (!running) {
			delay -= Time.deltaTime;
			if (delay > 0f) return;
			Begin ();
		}
		elapsed += Time.deltaTime;
		float p = time > 0f ? elapsed / time : 1f;
		if (p < 1f) {
			Apply (Ease (p));
			return;
		}
		Apply (1f);
		Kill ();
		if (args.Contains ("oncomplete")) {
			GameObject target = args.Contains ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : gameObject;
			target.SendMessage ((string)args ["oncomplete"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply (float e) {
		Vector3 v = from + (to - from) * e;
		if (type == "scale") transform.localScale = v;
		else transform.position = v;
	}

	float Ease (float p) {
		switch (easeType) {
		case EaseType.easeOutExpo:
			return 1f - (float)Math.Pow (2, -10 * p);
		case EaseType.easeInOutExpo:
			p *= 2f;
			if (p < 1f) return 0.5f * (float)Math.Pow (2, 10 * (p - 1));
			return 0.5f * (2f - (float)Math.Pow (2, -10 * (p - 1)));
		}
		return p;
	}
}
