// Stand-in for the LeanTween tweening library, which can't be had here: moves a local position,
// rotation or scale to its target over the given seconds on the engine clock.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutSine, easeInSine, easeInOutSine }

/// <summary>
/// Only setEase is offered here, with four sine or linear curves, whereas LeanTween's LTDescr also
/// has setDelay, setOnComplete, looping and many more easing types.
/// </summary>
public class LTDescr
{
	internal GameObject obj;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal double seconds, elapsed;
	internal LeanTweenType ease = LeanTweenType.linear;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }

	internal float Eased(float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case LeanTweenType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
			case LeanTweenType.easeInOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
			default: return t;
		}
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween() { Engine.frameUpdate += Update; }

	static LTDescr Add(GameObject obj, Func<Vector3> get, Action<Vector3> set, Vector3 to, float seconds)
	{
		LTDescr d = new LTDescr { obj = obj, get = get, set = set, from = get(), to = to, seconds = seconds };
		tweens.Add(d);
		return d;
	}

	/// <summary>One axis (0 = x, 1 = y) of the local position, or of the local rotation.</summary>
	static LTDescr Axis(GameObject obj, bool rotation, int axis, float to, float seconds)
	{
		Transform t = obj.transform;
		Func<Vector3> get = () => rotation ? t.localEulerAngles : t.localPosition;
		Vector3 target = get();
		if (axis == 0) target.x = to; else target.y = to;
		return Add(obj, get, v => { if (rotation) t.localEulerAngles = v; else t.localPosition = v; }, target, seconds);
	}

	public static LTDescr moveLocalX(GameObject obj, float to, float seconds) { return Axis(obj, false, 0, to, seconds); }
	public static LTDescr moveLocalY(GameObject obj, float to, float seconds) { return Axis(obj, false, 1, to, seconds); }
	public static LTDescr rotateX(GameObject obj, float to, float seconds) { return Axis(obj, true, 0, to, seconds); }
	public static LTDescr rotateY(GameObject obj, float to, float seconds) { return Axis(obj, true, 1, to, seconds); }

	public static LTDescr scale(GameObject obj, Vector3 to, float seconds)
	{
		Transform t = obj.transform;
		return Add(obj, () => t.localScale, v => t.localScale = v, to, seconds);
	}

	public static void cancel(GameObject obj) { tweens.RemoveAll(d => d.obj == obj); }

	static void Update()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.obj == null) { tweens.Remove(d); continue; }
			d.elapsed += Engine.frameSeconds;
			float t = d.seconds <= 0 ? 1 : (float)Math.Min(1, d.elapsed / d.seconds);
			float e = d.Eased(t);
			d.set(new Vector3(d.from.x + (d.to.x - d.from.x) * e, d.from.y + (d.to.y - d.from.y) * e, d.from.z + (d.to.z - d.from.z) * e));
			if (t >= 1) tweens.Remove(d);
		}
	}
}
