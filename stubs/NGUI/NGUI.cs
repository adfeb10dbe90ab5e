// Replacement for the NGUI user-interface plug-in: widgets (labels, sprites), buttons, the UI root and
// camera, a grid that lays out, a slider that reports, atlases and fonts with replacements, and
// position, rotation and colour tweens that run on real time and call back when they end.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	/// <summary>No art here, so the widget keeps its size.</summary>
	public void MakePixelPerfect() { }
}

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public string spriteName = string.Empty;

	public virtual Type type { get { return Type.Simple; } set { } }
}

public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}

/// <summary>Taps do not reach a button that is not enabled.</summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UICamera : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

/// <summary>Lays its active children out in order, a cell apart.</summary>
public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int column = maxPerLine > 0 ? i % maxPerLine : i, row = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
			i++;
		}
	}
}

/// <summary>A change of value sends OnSliderChange(value) to its object.</summary>
public class UISlider : MonoBehaviour
{
	[SerializeField] float value = 1f;

	public float sliderValue
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == this.value) return;
			this.value = v;
			gameObject.SendMessage("OnSliderChange", v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>
/// Moves from 'from' (factor 0) to 'to' (factor 1) over duration seconds of real time, after delay.
/// At the end it stops and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public GameObject eventReceiver;
	public string callWhenFinished = string.Empty;

	float factor;
	float direction = 1f;
	bool begun;
	float beginAt;
	float lastTime;

	protected abstract void Apply(float factor);

	/// <summary>Runs towards 'to' when forward, else towards 'from', from where it stands.</summary>
	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, waiting for the delay again.</summary>
	public void Reset()
	{
		begun = false;
		factor = direction < 0f ? 1f : 0f;
		Apply(factor);
	}

	/// <summary>Turns around: back towards 'from' once it has moved, else forward.</summary>
	public void Toggle()
	{
		direction = factor > 0f ? -1f : 1f;
		enabled = true;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		if (!begun)
		{
			begun = true;
			beginAt = now + delay;
			lastTime = now;
		}
		float step = now - lastTime;
		lastTime = now;
		if (now < beginAt) return;
		factor += direction * (duration > 0f ? step / duration : 1f);
		if (direction > 0f ? factor < 1f : factor > 0f)
		{
			Apply(factor);
			return;
		}
		factor = Mathf.Clamp01(factor);
		Apply(factor);
		begun = false;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float f) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), f); }
}

/// <summary>Tweens the colour of the widget on its object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Apply(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, f);
	}
}

public static class NGUITools
{
	/// <summary>Sets the object alone: its children keep their own state. A null object does nothing.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
