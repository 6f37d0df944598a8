// Stand-in for the NGUI widgets, buttons, sliders and tweens the scripts use (nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
	public UIAtlas atlas;
}

public class UISpriteData
{
	public string name;
	public int width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		foreach (var s in spriteList) if (s.name == name) return s;
		return null;
	}
}

public class UISlider : MonoBehaviour
{
	float current = 1;
	public List<Action> onChange = new List<Action>();

	public float value
	{
		get { return current; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == current) return;
			current = v;
			NGUI.Run(onChange);
		}
	}

	public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<Action> onClick = new List<Action>();
	public List<Action<bool>> onPress = new List<Action<bool>>();
	/// <summary>
	/// A plain flag in this stub; in NGUI isEnabled is a property that reads and toggles the
	/// button's collider.
	/// </summary>
	public bool isEnabled = true;

	public void Click()
	{
		if (!isEnabled) return;
		var prev = current;
		current = this;
		try { NGUI.Run(onClick); }
		finally { current = prev; }
	}

	public void Press(bool pressed)
	{
		if (!isEnabled) return;
		var prev = current;
		current = this;
		try { foreach (var a in onPress.ToArray()) NGUI.Run(() => a(pressed)); }
		finally { current = prev; }
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public float delay;
	public float tweenFactor;
	bool forward = true;
	float delayLeft;

	public void Play() { Play(true); }

	public void Play(bool forward)
	{
		this.forward = forward;
		delayLeft = delay;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		tweenFactor = forward ? 0 : 1;
		OnUpdate(tweenFactor);
	}

	void Update()
	{
		// Delay and steps use Time.deltaTime, so these tweens halt when Time.timeScale is 0,
		// unlike NGUI tweens, which ignore the time scale by default.
		if (delayLeft > 0) { delayLeft -= Time.deltaTime; return; }
		float step = duration > 0 ? Time.deltaTime / duration : 1;
		tweenFactor = Mathf.Clamp01(tweenFactor + (forward ? step : -step));
		OnUpdate(tweenFactor);
		if (forward ? tweenFactor >= 1 : tweenFactor <= 0) enabled = false;
	}

	protected virtual void OnUpdate(float factor) { }
}

public class TweenAlpha : UITweener
{
	public float from = 1;
	public float to = 1;

	public float value
	{
		get { var w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1; }
		set { var w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
	}

	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor) { value = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor) { value = Vector3.Lerp(from, to, factor); }
}

static class NGUI
{
	// Runs handlers as NGUI's event dispatch does: an exception is logged, the others still run.
	internal static void Run(List<Action> handlers)
	{
		foreach (var a in handlers.ToArray()) Run(a);
	}

	internal static void Run(Action a)
	{
		try { a(); }
		catch (Exception e) { Debug.LogException(e); }
	}
}
