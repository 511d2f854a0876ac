// Stand-in for NGUI's UIPlayTween (NGUI widget kit): plays the tweens of its target and runs onFinished once they have all finished.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	/// <summary>
	/// This stub never reads trigger; NGUI's UIPlayTween also plays itself on the chosen event,
	/// such as a click.
	/// </summary>
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool resetIfDisabled = false;
	public bool includeChildren = false;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	int mActive = 0;

	public void Play(bool forward)
	{
		mActive = 0;
		GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
		if (!go.activeInHierarchy) go.SetActive(true);

		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		if (playDirection == Direction.Reverse) forward = !forward;

		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			++mActive;
			if (resetOnPlay || (resetIfDisabled && !tw.enabled)) tw.ResetToBeginning();
			EventDelegate.Add(tw.onFinished, OnFinished, true);
			tw.Play(forward);
		}
		if (mActive == 0) EventDelegate.Execute(onFinished);
	}

	void OnFinished()
	{
		if (--mActive == 0) EventDelegate.Execute(onFinished);
	}
}
