// Stand-in for the iTween extension methods and their EaseType: each hands on to iTween.
using System.Collections;
using UnityEngine;

public enum EaseType { OutCirc, OutQuint }

public static class iTweenExtensions
{
	static Hashtable Args(string key, object value, float time, float delay, EaseType? easeType)
	{
		var args = iTween.Hash(key, value, "time", time, "delay", delay);
		if (easeType == EaseType.OutCirc) args["easeType"] = iTween.EaseType.easeOutCirc;
		if (easeType == EaseType.OutQuint) args["easeType"] = iTween.EaseType.easeOutQuint;
		return args;
	}

	public static void MoveTo(this GameObject go, Vector3 position, float time, float delay, EaseType? easeType = null)
	{
		iTween.MoveTo(go, Args("position", position, time, delay, easeType));
	}

	public static void RotateTo(this GameObject go, Vector3 rotation, float time, float delay, EaseType? easeType = null)
	{
		iTween.RotateTo(go, Args("rotation", rotation, time, delay, easeType));
	}

	public static void ScaleTo(this GameObject go, Vector3 scale, float time, float delay)
	{
		iTween.ScaleTo(go, Args("scale", scale, time, delay, null));
	}

	public static void ScaleFrom(this GameObject go, Vector3 scale, float time, float delay)
	{
		iTween.ScaleFrom(go, Args("scale", scale, time, delay, null));
	}

	public static void ScaleAdd(this GameObject go, Vector3 amount, float time, float delay, EaseType? easeType = null)
	{
		iTween.ScaleAdd(go, Args("amount", amount, time, delay, easeType));
	}

	public static void ShakePosition(this GameObject go, Vector3 amount, float time, float delay)
	{
		iTween.ShakePosition(go, Args("amount", amount, time, delay, null));
	}

	public static void FadeTo(this GameObject go, float alpha, float time, float delay)
	{
		iTween.FadeTo(go, Args("alpha", alpha, time, delay, null));
	}
}
