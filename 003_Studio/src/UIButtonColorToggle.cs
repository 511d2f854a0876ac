/*
 * Extends UIButton with an on/off value that switches the button between a toggle colour set and
 * its original colours, tinting through TweenColor. Clicking flips the value when enableToggle is
 * set, and each change re-applies the colour for the current hover or press state. Awake captures
 * the inspector default colour before OnInit runs, so the off state can restore it later.
 */
using UnityEngine;

public class UIButtonColorToggle : UIButton {
	public bool enableToggle = true;
	public Color toggleNormal = Color.white;
	public Color toggleHover = new Color(0.88235295f, 0.78431374f, 0.5882353f, 1f);
	public Color togglePressed = new Color(0.7176471f, 0.6392157f, 0.48235294f, 1f);
	
	private bool val;
	public bool startingValue;
	private Color initNormalColor;
	
	
	public bool ToggleValue {
		get {
			return val;	
		}
		set {
			// Only a real change re-tints, so assigning the current value starts no tween.
			if (val != value) {
				val = value;
				ApplyColor ();
			}
		}
	}
	
	void Awake() {
		// Must run before OnInit, which overwrites defaultColor with toggleNormal when the value
		// is already on.
		initNormalColor = defaultColor;
		if (!mInitDone) OnInit();
		ToggleValue = startingValue;
	}
	
	protected override void OnInit() {
		base.OnInit ();
		if (ToggleValue) {
			defaultColor = toggleNormal;
		}
		
	}
	
	private void ApplyColor() {
		Color c = Color.white;
		
		if (ToggleValue) {
			switch (mState)
			{
				case State.Normal: c = toggleNormal; break;
				case State.Hover: c = toggleHover; break;
				case State.Pressed: c = togglePressed; break;
				default: c = mColor; break;
			}
			defaultColor = toggleNormal;
		} else {
			switch (mState)
			{
				case State.Normal: c = initNormalColor; break;
				case State.Hover: c = hover; break;
				case State.Pressed: c = pressed; break;
				default: c = mColor; break;
			}
			defaultColor = initNormalColor;
		}
		
		TweenColor.Begin(tweenTarget, duration, c);
		
	}
	
	protected override void OnClick () {
		
		if (enableToggle) {
			ToggleValue = !ToggleValue;
		} 
		
		base.OnClick();
	}
	
	/// <summary>
	/// While on, state changes use the toggle colours and still swap sprites; while off, UIButton's
	/// own handling applies. With immediate set, the tween jumps to its target colour and is
	/// disabled.
	/// </summary>
	public override void SetState (State state, bool immediate) {
		if (ToggleValue) {
			if (!mInitDone) {
				mInitDone = true;
				OnInit();
			}
			
			
			if ( mState != state ) {
			
				mState = state;
				TweenColor tween;
				switch (mState)
				{
				case State.Hover:
					tween = TweenColor.Begin(tweenTarget, duration, toggleHover);
					break;
				case State.Pressed:
					tween = TweenColor.Begin(tweenTarget, duration, togglePressed);
					break;
				case State.Disabled:
					tween = TweenColor.Begin(tweenTarget, duration, disabledColor);
					break;
				default:
					tween = TweenColor.Begin(tweenTarget, duration, mColor);
					break;
				}
				
				if (immediate && tween != null) {
					tween.value = tween.to;
					tween.enabled = false;
				}
			}
			
			
			switch (state) {
			case State.Normal:
				SetSprite(normalSprite);
				break;
			case State.Hover:
				SetSprite(hoverSprite);
				break;
			case State.Pressed:
				SetSprite(pressedSprite);
				break;
			case State.Disabled:
				SetSprite(disabledSprite);
				break;
			}
		} else {
			base.SetState (state, immediate);
		}
	}
}
