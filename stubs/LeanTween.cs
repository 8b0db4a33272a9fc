// Stand-in for the LeanTween tweening library: the tweens that this game starts, advanced by the
// engine stand-in each frame by Time.deltaTime with their ease.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// LeanTweenType has only these four values, while the library's enum has many more ease types, so
/// naming any other one fails to compile against this stub.
/// </summary>
public enum LeanTweenType { linear, easeInOutExpo, easeInBack, easeOutBack }

public class LTDescr
{
	internal GameObject target;
	internal Func<Action<float>> begin;
	internal float time, delay, passed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool pingPong, clamp, backwards;
	Action<float> apply;
	public Action onComplete;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }
	public LTDescr setLoopClamp() { clamp = true; return this; }

	/// <summary>Advances the tween; true once it has ended.</summary>
	internal bool Advance(float dt)
	{
		if (!target) return true;
		if (delay > 0f) { delay -= dt; return false; }
		if (apply == null) apply = begin();
		passed += dt;
		float ratio = time > 0f ? Math.Min(passed / time, 1f) : 1f;
		apply(Ease(backwards ? 1f - ratio : ratio));
		if (ratio < 1f) return false;
		if (!pingPong && !clamp)
		{
			if (onComplete != null) onComplete();
			return true;
		}
		passed = 0f;
		backwards = pingPong && !backwards;
		return false;
	}

	float Ease(float r)
	{
		const float s = 1.70158f;
		switch (ease)
		{
		case LeanTweenType.easeInOutExpo:
			if (r <= 0f || r >= 1f) return r;
			return r < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * r - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * r + 10);
		case LeanTweenType.easeInBack:
			return r * r * ((s + 1) * r - s);
		case LeanTweenType.easeOutBack:
			r -= 1f;
			return r * r * ((s + 1) * r + s) + 1f;
		default:
			return r;
		}
	}
}

public static class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();

	internal static void update()
	{
		foreach (LTDescr t in tweens.ToList())
			if (t.Advance(Time.deltaTime)) tweens.Remove(t);
	}

	static LTDescr add(GameObject go, float time, Func<Action<float>> begin)
	{
		LTDescr d = new LTDescr { target = go, time = time, begin = begin };
		tweens.Add(d);
		return d;
	}

	static LTDescr vector(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> to)
	{
		return add(go, time, () =>
		{
			Vector3 from = get(), end = to(from);
			return r => set(from + (end - from) * r);
		});
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
	{
		return vector(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, f => to);
	}

	public static LTDescr moveLocalX(GameObject go, float x, float time)
	{
		return vector(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, f => new Vector3(x, f.y, f.z));
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		return vector(go, time, () => go.transform.localScale, v => go.transform.localScale = v, f => to);
	}

	public static LTDescr scaleX(GameObject go, float x, float time)
	{
		return vector(go, time, () => go.transform.localScale, v => go.transform.localScale = v, f => new Vector3(x, f.y, f.z));
	}

	public static LTDescr rotateY(GameObject go, float y, float time)
	{
		return vector(go, time, () => go.transform.eulerAngles, v => go.transform.eulerAngles = v, f => new Vector3(f.x, y, f.z));
	}

	public static LTDescr rotateZ(GameObject go, float z, float time)
	{
		return vector(go, time, () => go.transform.eulerAngles, v => go.transform.eulerAngles = v, f => new Vector3(f.x, f.y, z));
	}

	public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
	{
		return add(go, time, () => r => callOnUpdate(from + (to - from) * r));
	}
}
