// Stand-in for NGUI's UIPlayAnimation (NGUI widget kit): plays the Animation of its target.
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
	public Animation target;
	public string clipName;

	public void Play(bool forward, bool onlyIfDifferent)
	{
		Animation anim = target != null ? target : GetComponentInChildren<Animation>();
		if (anim == null) return;
		if (string.IsNullOrEmpty(clipName)) anim.Play();
		else anim.Play(clipName);
	}
}
