// Stand-in for NGUI's UIButtonScale (NGUI widget kit): scales its target while pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;

	Vector3 mScale;
	bool mStarted = false;

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (tweenTarget == null) tweenTarget = transform;
		if (!mStarted)
		{
			mStarted = true;
			mScale = tweenTarget.localScale;
		}
		// Unlike NGUI, release ignores hover and restores the start scale.
		TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? new Vector3(mScale.x * pressed.x, mScale.y * pressed.y, mScale.z * pressed.z) : mScale);
	}
}
