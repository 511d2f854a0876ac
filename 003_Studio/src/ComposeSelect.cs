using System;
using UnityEngine;

/// <summary>
/// The moves of the compose screens' icons between the list and the base slot.
/// </summary>
public static class ComposeSelect
{
	private const float MOVE_TIME = 0.2f;

	/// <summary>
	/// Moves the icon to the world position; entering (is_enter) eases out at the slot, going back
	/// eases in. finished runs when it has arrived.
	/// </summary>
	public static void AutoMoveIcon(IconBase icon, Vector3 position, bool is_enter = true, Action finished = null)
	{
		TweenPosition tween = UITweener.Begin<TweenPosition>(icon.gameObject, MOVE_TIME);
		tween.worldSpace = true;
		tween.from = icon.transform.position;
		tween.to = position;
		tween.method = is_enter ? UITweener.Method.EaseOut : UITweener.Method.EaseIn;
		if (finished != null) {
			tween.SetOnFinished(new EventDelegate(() => finished()));
		}
	}
}
