// Stand-in for the NGUI user-interface kit. Not NGUI's code: the checkbox, button, texture and tween
// widgets that src/ uses, with their state and timing; nothing is drawn.
using UnityEngine;

public class UICheckbox : MonoBehaviour {
	/// <summary>The checkbox whose change is being sent, as the receiver reads it.</summary>
	public static UICheckbox current;
	/// <summary>Set by the host as the editor would: who hears a change, and by which function.</summary>
	public GameObject eventReceiver;
	public string functionName;
	bool isCheckedNow;

	public bool isChecked {
		get { return isCheckedNow; }
		set {
			if (isCheckedNow == value) return;
			isCheckedNow = value;
			current = this;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver);
			current = null;
		}
	}

	void OnClick() {
		if (enabled) isChecked = !isChecked;
	}
}

public class UIButton : MonoBehaviour {
	/// <summary>A disabled button's collider is off, so no touch reaches it.</summary>
	public bool isEnabled {
		get { return collider != null && collider.enabled; }
		set { if (collider != null) collider.enabled = value; }
	}
}

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
}

/// <summary>A timed tween: Play(true) runs it from start to end after its delay, Play(false) back.</summary>
public abstract class UITweener : MonoBehaviour {
	public float delay;
	public float duration = 1f;
	float factor;
	float direction = 1f;
	float startTime;

	public void Play(bool forward) {
		direction = forward ? 1f : -1f;
		startTime = Time.time + delay;
		enabled = true;
	}

	void Update() {
		if (Time.time < startTime) return;
		factor = Mathf.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
		Sample(factor);
		if (factor == (direction > 0f ? 1f : 0f)) enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	public float alpha = 1f;
	protected override void Sample(float factor) { alpha = Mathf.Lerp(from, to, factor); }
}

public class UIButtonTween : MonoBehaviour {
	public GameObject tweenTarget;

	public void Play(bool forward) {
		foreach (UITweener tween in (tweenTarget ?? gameObject).GetComponentsInChildren<UITweener>(true)) tween.Play(forward);
	}
}
