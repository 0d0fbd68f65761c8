// Stand-in for the NGUI plug-in: the widgets, sprite animation, position tween and event delegate the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
}

// Steps through its frames while enabled; without loop it stops on the last one.
public class UISpriteAnimation : MonoBehaviour
{
	public int frames = 4, framesPerSecond = 12, frame;
	public bool loop = true;
	float time;

	public void Reset() { frame = 0; time = 0; }

	void Update()
	{
		time += Time.deltaTime;
		if (time < 1f / framesPerSecond) return;
		time = 0;
		if (++frame < frames) return;
		if (loop) frame = 0;
		else { frame = frames - 1; enabled = false; }
	}
}

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;

	public EventDelegate(Callback call) { callback = call; }
	public void Execute() { callback(); }
	public override bool Equals(object o) { return o is EventDelegate && ((EventDelegate)o).callback == callback; }
	public override int GetHashCode() { return callback.GetHashCode(); }
}

// Moves between its ends over duration after delay, then runs onFinished.
public class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut }
	public float delay, duration = 1;
	public Method method;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, wait;
	int direction;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }
	public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }
	public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

	void Play(int dir)
	{
		direction = dir;
		wait = delay;
		enabled = true;
	}

	void Update()
	{
		if (direction == 0) return;
		if (wait > 0) { wait -= Time.deltaTime; return; }
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		float v = factor;
		if (method == Method.EaseInOut) v -= (float)(Math.Sin(v * 2 * Math.PI) / (2 * Math.PI));
		Sample(v);
		if (factor != (direction > 0 ? 1 : 0)) return;
		direction = 0;
		foreach (EventDelegate del in onFinished.ToArray()) del.Execute();
	}

	protected virtual void Sample(float v) { }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float v) { transform.localPosition = from + (to - from) * v; }
}
