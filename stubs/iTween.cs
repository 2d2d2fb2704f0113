/*
 * Stand-in for the iTween plug-in: a component on the target that moves it (MoveTo: "position" with
 * "time" or "speed", "delay"), scales it (ScaleTo) or sets its AudioSource's volume (AudioTo:
 * "volume", "time", "delay") over scaled time, in a straight line. Other keys are ignored. A tween
 * that starts ends any running tween of the same kind on the target.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Vector3 from, to;
	float fromVolume, toVolume, time, speed, delay, elapsed;
	bool running;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Add(target, "scale", Hash("scale", scale, "time", time)); }

	public static void AudioTo(GameObject target, Hashtable args) { Add(target, "audio", args); }

	static void Add(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.to = (Vector3)(args["position"] ?? args["scale"] ?? Vector3.zero);
		tween.toVolume = Number(args, "volume");
		tween.time = Number(args, "time");
		tween.speed = Number(args, "speed");
		tween.delay = Number(args, "delay");
	}

	static float Number(Hashtable args, string key) { return args[key] == null ? 0f : Convert.ToSingle(args[key]); }

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!running) Begin();
		float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		if (kind == "move") transform.position = Vector3.Lerp(from, to, t);
		else if (kind == "scale") transform.localScale = Vector3.Lerp(from, to, t);
		else GetComponent<AudioSource>().volume = fromVolume + (toVolume - fromVolume) * t;
		if (t >= 1f) Destroy(this);
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in gameObject.GetComponentsInChildren<iTween>())
			if (other != this && other.gameObject == gameObject && other.running && other.kind == kind) Destroy(other);
		from = kind == "move" ? transform.position : transform.localScale;
		fromVolume = kind == "audio" ? GetComponent<AudioSource>().volume : 0f;
		if (speed > 0f) time = (to - from).magnitude / speed;
	}
}
