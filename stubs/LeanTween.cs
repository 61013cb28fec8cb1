// Stand-in for LeanTween: real tweens on the stand-in's frame loop.
using System;
using System.Collections.Generic;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>The eases the game names (Penner's equations); linear is the default.</summary>
public enum LeanTweenType
{
	linear,
	easeInQuad, easeOutQuad, easeInOutQuad,
	easeInCubic, easeOutCubic, easeInOutCubic,
	easeOutQuart, easeInOutQuart, easeInOutQuint,
	easeOutSine, easeInOutSine, easeOutCirc,
	easeInBack, easeOutBack,
}

/// <summary>One tween: timing, ease and callbacks. The start value is read when the delay is over.</summary>
public class LTDescr
{
	const double epsilon = 0.0001;

	internal GameObject gameObject;
	/// <summary>What must stay alive: the object or the component tweened; null for a delayedCall without object.</summary>
	internal Object owner;
	internal float time, delay;
	internal double elapsed;
	internal bool started, paused, dead, colorTween;
	internal LeanTweenType easeType = LeanTweenType.linear;
	internal AnimationCurve curve;
	/// <summary>Reads the start value.</summary>
	internal Action begin;
	/// <summary>Applies the eased ratio; returns what the float update callback gets.</summary>
	internal Func<float, float> apply;
	internal Color color;
	Action onComplete;
	Action<float> onUpdateFloat;
	Action<Color> onUpdateColor;

	internal LTDescr() { }

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEase(LeanTweenType easeType) { this.easeType = easeType; curve = null; return this; }
	/// <summary>The curve maps the 0..1 progress; a curve the harness left null eases linearly.</summary>
	public LTDescr setEase(AnimationCurve curve) { this.curve = curve; easeType = LeanTweenType.linear; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
	/// <summary>Gets the colour of a colour tween each update.</summary>
	public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }

	/// <summary>One frame: count the delay, then apply the eased value, call back, and complete at the end.</summary>
	internal void step()
	{
		elapsed += Player.frameTime;
		if (elapsed < delay - epsilon) return;
		if (!started) { started = true; begin?.Invoke(); }
		double run = elapsed - delay;
		bool done = run >= time - epsilon;
		float eased = ease(done ? 1f : Mathf.Clamp01((float)(run / time)));
		float reported = apply != null ? apply(eased) : eased;
		if (onUpdateFloat != null) LeanTween.safe(() => onUpdateFloat(reported));
		if (onUpdateColor != null && colorTween && !dead) LeanTween.safe(() => onUpdateColor(color));
		if (!done || dead) return;
		LeanTween.remove(this);
		if (onComplete != null) LeanTween.safe(onComplete);
	}

	float ease(float t)
	{
		if (curve != null) return curve.Evaluate(t);
		if (t >= 1f) return 1f;
		const float s = 1.70158f;
		switch (easeType)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return -t * (t - 2f);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: t -= 1f; return t * t * t + 1f;
			case LeanTweenType.easeInOutCubic: if (t < 0.5f) return 4f * t * t * t; t -= 1f; return 4f * t * t * t + 1f;
			case LeanTweenType.easeOutQuart: t -= 1f; return 1f - t * t * t * t;
			case LeanTweenType.easeInOutQuart: if (t < 0.5f) return 8f * t * t * t * t; t -= 1f; return 1f - 8f * t * t * t * t;
			case LeanTweenType.easeInOutQuint: if (t < 0.5f) return 16f * t * t * t * t * t; t -= 1f; return 1f + 16f * t * t * t * t * t;
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case LeanTweenType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case LeanTweenType.easeOutCirc: t -= 1f; return Mathf.Sqrt(1f - t * t);
			case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
			case LeanTweenType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			default: return t;
		}
	}
}

/// <summary>Tweens on the frame loop, run once a frame after Update, Invoke and coroutines, before LateUpdate.</summary>
public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Player.onUpdate += update;
		Player.onReset += cancelAll;
	}

	/// <summary>Steps a snapshot, so tweens made in callbacks start counting next frame; dropped ones are skipped.</summary>
	static void update()
	{
		foreach (LTDescr t in tweens.ToArray())
		{
			if (t.dead) continue;
			if (!ReferenceEquals(t.owner, null) && !t.owner) { remove(t); continue; }
			if (!t.paused) t.step();
		}
	}

	internal static void remove(LTDescr t) { t.dead = true; tweens.Remove(t); }

	/// <summary>Game callbacks: an exception is logged and counted, as Unity does, and the loop goes on.</summary>
	internal static void safe(Action action)
	{
		try { action(); }
		catch (Exception e) { Player.errors++; Player.log.WriteLine("Exception in a LeanTween callback: " + e); }
	}

	static LTDescr add(GameObject go, Object owner, float time, Action begin, Func<float, float> apply)
	{
		LTDescr t = new LTDescr { gameObject = go, owner = owner, time = time, begin = begin, apply = apply };
		tweens.Add(t);
		return t;
	}

	static float lerp(float a, float b, float e) { return e == 1f ? b : a + (b - a) * e; }
	static Vector3 lerp(Vector3 a, Vector3 b, float e) { return e == 1f ? b : a + (b - a) * e; }
	static Color lerp(Color a, Color b, float e) { return e == 1f ? b : new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e); }

	/// <summary>The target angle nearest the start, as LeanTween turns the short way.</summary>
	static float closestRot(float from, float to)
	{
		float minus = to - 360f, plus = to + 360f;
		float d = Mathf.Abs(to - from), dMinus = Mathf.Abs(minus - from), dPlus = Mathf.Abs(plus - from);
		if (d < dMinus && d < dPlus) return to;
		return dMinus < dPlus ? minus : plus;
	}

	/// <summary>A single number; the float update callback gets the value.</summary>
	static LTDescr number(GameObject go, Object owner, float to, float time, Func<float> get, Action<float> set, bool angle = false)
	{
		float from = 0f, target = to;
		return add(go, owner, time, () => { from = get(); if (angle) target = closestRot(from, to); },
			e => { float v = lerp(from, target, e); set(v); return v; });
	}

	/// <summary>A vector; the float update callback gets the eased ratio.</summary>
	static LTDescr vector(GameObject go, Vector3 to, float time, Func<Vector3> get, Action<Vector3> set)
	{
		Vector3 from = Vector3.zero;
		return add(go, go, time, () => from = get(), e => { set(lerp(from, to, e)); return e; });
	}

	/// <summary>A colour, also handed to the colour update callback; the float one gets the eased ratio.</summary>
	static LTDescr colour(GameObject go, Object owner, Color to, float time, Func<Color> get, Action<Color> set)
	{
		Color from = Color.white;
		LTDescr t = null;
		t = add(go, owner, time, () => from = get(), e => { t.color = lerp(from, to, e); set(t.color); return e; });
		t.colorTween = true;
		return t;
	}

	static Vector3 with(Vector3 v, int axis, float value) { if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value; return v; }

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform tr = gameObject.transform;
		return vector(gameObject, to, time, () => tr.position, v => tr.position = v);
	}

	/// <summary>Moves the anchored position.</summary>
	public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
	{
		RectTransform rt = rectTransform;
		return vector(rt.gameObject, to, time, () => rt.anchoredPosition, v => rt.anchoredPosition = v);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform tr = gameObject.transform;
		return vector(gameObject, to, time, () => tr.localPosition, v => tr.localPosition = v);
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time) { return movePosition(gameObject, 0, to, time); }
	public static LTDescr moveY(GameObject gameObject, float to, float time) { return movePosition(gameObject, 1, to, time); }
	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return moveLocalPosition(gameObject, 0, to, time); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return moveLocalPosition(gameObject, 1, to, time); }

	/// <summary>Moves the anchored position's y.</summary>
	public static LTDescr moveY(RectTransform rectTransform, float to, float time)
	{
		RectTransform rt = rectTransform;
		return number(rt.gameObject, rt.gameObject, to, time, () => rt.anchoredPosition.y, v => rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, v));
	}

	static LTDescr movePosition(GameObject go, int axis, float to, float time)
	{
		Transform tr = go.transform;
		return number(go, go, to, time, () => axis == 0 ? tr.position.x : tr.position.y, v => tr.position = with(tr.position, axis, v));
	}

	static LTDescr moveLocalPosition(GameObject go, int axis, float to, float time)
	{
		Transform tr = go.transform;
		return number(go, go, to, time, () => axis == 0 ? tr.localPosition.x : tr.localPosition.y, v => tr.localPosition = with(tr.localPosition, axis, v));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform tr = gameObject.transform;
		return vector(gameObject, to, time, () => tr.localScale, v => tr.localScale = v);
	}

	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		Transform tr = gameObject.transform;
		return number(gameObject, gameObject, to, time, () => tr.localScale.x, v => tr.localScale = with(tr.localScale, 0, v));
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		Transform tr = gameObject.transform;
		return number(gameObject, gameObject, to, time, () => tr.localScale.y, v => tr.localScale = with(tr.localScale, 1, v));
	}

	/// <summary>Turns the local Euler angles to the target, each the short way round.</summary>
	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		Transform tr = gameObject.transform;
		Vector3 from = Vector3.zero, target = to;
		return add(gameObject, gameObject, time, () =>
		{
			from = tr.localEulerAngles;
			target = new Vector3(closestRot(from.x, to.x), closestRot(from.y, to.y), closestRot(from.z, to.z));
		}, e => { tr.localEulerAngles = lerp(from, target, e); return e; });
	}

	/// <summary>Turns the local z angle to the target, the short way round.</summary>
	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Transform tr = gameObject.transform;
		return number(gameObject, gameObject, to, time, () => tr.localEulerAngles.z, v => tr.localEulerAngles = with(tr.localEulerAngles, 2, v), true);
	}

	/// <summary>Adds the angle about the axis to the starting local rotation; the float update callback gets the angle.</summary>
	public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float degrees, float time)
	{
		Transform tr = gameObject.transform;
		Quaternion start = Quaternion.identity;
		Vector3 n = axis.normalized;
		return number(gameObject, gameObject, degrees, time, () => { start = tr.localRotation; return 0f; }, v =>
		{
			float half = v * Mathf.Deg2Rad / 2f, sin = Mathf.Sin(half);
			tr.localRotation = new Quaternion(n.x * sin, n.y * sin, n.z * sin, Mathf.Cos(half)) * start;
		});
	}

	/// <summary>A number from one value to another; setOnUpdate gets it.</summary>
	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		return number(gameObject, gameObject, to, time, () => from, v => { });
	}

	/// <summary>As LeanTween does, the callback is the float update callback.</summary>
	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
	}

	/// <summary>A colour from one value to another; setOnUpdate(Action&lt;Color&gt;) gets it.</summary>
	public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
	{
		return colour(gameObject, gameObject, to, time, () => from, c => { });
	}

	/// <summary>Tweens the SpriteRenderer's colour, else a Graphic's.</summary>
	public static LTDescr color(GameObject gameObject, Color to, float time)
	{
		SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
		if (sprite) return colour(gameObject, sprite, to, time, () => sprite.color, c => sprite.color = c);
		return graphicColour(gameObject, to, time);
	}

	/// <summary>Tweens the colour of the Graphic on it.</summary>
	public static LTDescr color(RectTransform rectTransform, Color to, float time) { return graphicColour(rectTransform.gameObject, to, time); }

	static LTDescr graphicColour(GameObject go, Color to, float time)
	{
		Graphic graphic = go.GetComponent<Graphic>();
		if (!graphic) return colour(go, go, to, time, () => Color.white, c => { });
		return colour(go, graphic, to, time, () => graphic.color, c => graphic.color = c);
	}

	public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
	{
		CanvasGroup cg = canvasGroup;
		return number(cg.gameObject, cg, to, time, () => cg.alpha, v => cg.alpha = v);
	}

	/// <summary>Calls back after the time; cancel by object does not reach it.</summary>
	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return add(null, null, delayTime, null, null).setOnComplete(callback);
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		return add(gameObject, gameObject, delayTime, null, null).setOnComplete(callback);
	}

	/// <summary>Drops every tween on the object, without calling its onComplete.</summary>
	public static void cancel(GameObject gameObject)
	{
		if (ReferenceEquals(gameObject, null)) return;
		foreach (LTDescr t in tweens.ToArray()) if (ReferenceEquals(t.gameObject, gameObject)) remove(t);
	}

	public static void cancelAll()
	{
		foreach (LTDescr t in tweens) t.dead = true;
		tweens.Clear();
	}

	public static void pause(GameObject gameObject) { setPaused(gameObject, true); }

	public static void resume(GameObject gameObject) { setPaused(gameObject, false); }

	static void setPaused(GameObject go, bool paused)
	{
		if (ReferenceEquals(go, null)) return;
		foreach (LTDescr t in tweens) if (ReferenceEquals(t.gameObject, go)) t.paused = paused;
	}
}
