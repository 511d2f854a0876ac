using UnityEngine;

/// <summary>
/// A character model standing in the home port or on a ship in a window: it idles when shown.
/// </summary>
public class SimChara : MonoBehaviour
{
	public const string IDLE_MOTION = "idle";

	public void PlayIdleMotion()
	{
		Animation anim = GetComponentInChildren<Animation>();
		if (anim != null) anim.Play(IDLE_MOTION);
	}
}
