// A small replacement for the NGUI widgets that the game's scripts use: labels, an input field,
// a slider, three tweens and a camera look-up. Written from the scripts' calls alone.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIInput : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

/// <summary>
/// Moves a value from its start to its end over duration seconds while playing, then sends
/// callWhenFinished to eventReceiver, as the inspector wires it.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	private float factor;
	private float direction;

	public void Reset()
	{
		factor = 0f;
		Sample(0f);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		// A tween of no length lands at once.
		if (duration <= 0f)
			Advance(0f);
	}

	private void Update()
	{
		if (direction != 0f)
			Advance(Time.deltaTime);
	}

	private void Advance(float delta)
	{
		factor = duration > 0f ? Mathf.Clamp01(factor + direction * delta / duration) : (direction > 0f ? 1f : 0f);
		Sample(factor);
		if (factor == (direction > 0f ? 1f : 0f))
		{
			direction = 0f;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished);
		}
	}

	protected abstract void Sample(float t);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white, color = Color.white;
	protected override void Sample(float t) { color = Color.Lerp(from, to, t); }
}

public static class NGUITools
{
	/// <summary>The first camera whose culling mask holds the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera cam in Camera.allCameras)
			if ((cam.cullingMask & (1 << layer)) != 0)
				return cam;
		return null;
	}
}
