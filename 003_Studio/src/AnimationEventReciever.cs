/*
 * Forwards animation-event strings to onAnimationEvent subscribers, and plays the named sound
 * through SeManager only while enable_se is true.
 */
using UnityEngine;

public class AnimationEventReciever : MonoBehaviour
{
	public bool enable_se = true;

	public event System.Action<string> onAnimationEvent;
	public void OnEvent(string param)
	{
		if (onAnimationEvent != null)
		{
			onAnimationEvent(param);
		}
	}

	public void OnSe(string se_name)
	{
		if (enable_se)
		{
			SeManager.PlaySE(se_name);
		}
	}
}
