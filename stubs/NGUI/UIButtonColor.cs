// Stand-in for NGUI's UIButtonColor (NGUI widget kit): tweens its target widget's colour to the state's colour.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.gray;
	public float duration = 0.2f;

	protected Color mColor;
	protected bool mInitDone = false;
	protected UIWidget mWidget;
	protected State mState = State.Normal;

	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mColor = value;
		}
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	protected void Awake() { if (!mInitDone) OnInit(); }

	protected void Start() { if (!isEnabled) SetState(State.Disabled, true); }

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		// Without a UIWidget this stub falls back to white, whereas NGUI next tries a Renderer's
		// material colour, then a Light's, and otherwise clears tweenTarget.
		mColor = mWidget != null ? mWidget.color : Color.white;
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone)
		{
			mInitDone = true;
			OnInit();
		}
		if (mState == state) return;
		mState = state;

		Color c;
		switch (state)
		{
			case State.Hover: c = hover; break;
			case State.Pressed: c = pressed; break;
			case State.Disabled: c = disabledColor; break;
			default: c = mColor; break;
		}
		TweenColor tc = TweenColor.Begin(tweenTarget, duration, c);
		if (instant && tc != null)
		{
			tc.value = tc.to;
			tc.enabled = false;
		}
	}
}
