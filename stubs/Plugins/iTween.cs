// Stand-in for the iTween plug-in: each tween is a component on its target that changes the target
// over the frames with its easing and, when it ends, sends onComplete to the target object.
// A new tween of the same kind on an object stops the one running there, as iTween does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeInCubic, easeOutCirc, easeOutQuint, easeOutExpo }

	enum Kind { Move, MoveBy, Rotate, Scale, ScaleAdd, Shake, Fade }

	static GameObject cameraFade;
	Kind kind;
	Hashtable args;
	bool running;
	float clock, eased;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		// An odd count throws here on the missing value, whereas iTween's Hash logs an error and
		// returns null.
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Does nothing in this stub, whereas iTween's Init starts a zero-length tween on the target.
	/// </summary>
	public static void Init(GameObject target) { }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void ScaleAdd(GameObject target, Hashtable args) { Launch(target, Kind.ScaleAdd, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args); }

	/// <summary>Sets the scale at once and tweens back to the current one.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		var scale = target.transform.localScale;
		target.transform.localScale = (Vector3)args["scale"];
		args["scale"] = scale;
		ScaleTo(target, args);
	}

	/// <summary>Adds the full-screen fade overlay, once however often it is called.</summary>
	public static void CameraFadeAdd()
	{
		if (cameraFade != null) return;
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
	}

	public static void CameraFadeTo(float amount, float time)
	{
		if (cameraFade != null) FadeTo(cameraFade, Hash("alpha", amount, "time", time));
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number(string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	Vector3 Axes(Vector3 v)
	{
		return new Vector3(Number("x", v.x), Number("y", v.y), Number("z", v.z));
	}

	float Alpha
	{
		get { var r = gameObject.GetComponentsInChildren<Renderer>(); return r.Length > 0 ? r[0].material.color.a : 1f; }
		set
		{
			foreach (var r in gameObject.GetComponentsInChildren<Renderer>())
			{
				var c = r.material.color;
				r.material.color = new Color(c.r, c.g, c.b, value);
			}
		}
	}

	void Begin()
	{
		running = true;
		foreach (var other in GetComponents<iTween>())
			if (other != this && other.running && other.kind == kind)
			{
				other.enabled = false;
				Destroy(other);
			}
		switch (kind)
		{
			case Kind.Move:
				from = transform.position;
				to = args.Contains("position") ? (Vector3)args["position"] : Axes(from);
				break;
			case Kind.MoveBy:
				from = transform.position;
				to = from + transform.rotation * Axes(Vector3.zero);
				break;
			case Kind.Rotate:
				from = transform.eulerAngles;
				to = args.Contains("rotation") ? (Vector3)args["rotation"] : Axes(from);
				break;
			case Kind.Scale:
				from = transform.localScale;
				to = (Vector3)args["scale"];
				break;
			case Kind.ScaleAdd:
				from = transform.localScale;
				to = from + (Vector3)args["amount"];
				break;
			case Kind.Shake:
				from = transform.position;
				break;
			case Kind.Fade:
				from = new Vector3(Alpha, 0, 0);
				to = new Vector3(Number("alpha", 0f), 0, 0);
				break;
		}
	}

	void Update()
	{
		clock += Time.deltaTime;
		float delay = Number("delay", 0f), time = Number("time", 1f);
		if (clock < delay) return;
		if (!running) Begin();
		float p = time <= 0f ? 1f : Mathf.Clamp01((clock - delay) / time), e = Ease(p);
		switch (kind)
		{
			case Kind.Move:
				transform.position = Vector3.Lerp(from, to, e);
				break;
			case Kind.MoveBy:
				transform.position += (to - from) * (e - eased);
				eased = e;
				break;
			case Kind.Rotate:
				transform.eulerAngles = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x) * e,
					from.y + Mathf.DeltaAngle(from.y, to.y) * e, from.z + Mathf.DeltaAngle(from.z, to.z) * e);
				break;
			case Kind.Scale:
			case Kind.ScaleAdd:
				transform.localScale = Vector3.Lerp(from, to, e);
				break;
			case Kind.Shake:
				var amount = (Vector3)args["amount"] * (1f - p);
				transform.position = from + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x),
					UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z));
				break;
			case Kind.Fade:
				Alpha = Mathf.Lerp(from.x, to.x, e);
				break;
		}
		if (p < 1f) return;
		enabled = false;
		Destroy(this);
		if (args.Contains("onComplete")) gameObject.SendMessage((string)args["onComplete"]);
	}

	float Ease(float p)
	{
		switch (args.Contains("easeType") ? (EaseType)args["easeType"] : EaseType.easeOutExpo)
		{
			case EaseType.linear: return p;
			case EaseType.easeOutQuad: return 1f - (1f - p) * (1f - p);
			case EaseType.easeInCubic: return p * p * p;
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (p - 1f) * (p - 1f));
			case EaseType.easeOutQuint: return 1f - (1f - p) * (1f - p) * (1f - p) * (1f - p) * (1f - p);
			default: return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
		}
	}
}
