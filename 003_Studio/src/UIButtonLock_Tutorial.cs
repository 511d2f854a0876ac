using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lock over a button that an in-game tutorial opens: while the tutorial of unlockTrigger can
/// still run and is not playing, the button cannot be pressed and the lock mark shows. A lock that
/// is switched off (enabled = false) leaves its button free.
/// </summary>
public class UIButtonLock_Tutorial : MonoBehaviour
{
	[SerializeField] private UIButton m_button;
	[SerializeField] private GameObject m_lock_mark;

	public TutorialIngameDef unlockTrigger = TutorialIngameDef.None;

	static readonly List<UIButtonLock_Tutorial> s_locks = new List<UIButtonLock_Tutorial>();

	void OnEnable()
	{
		if (!s_locks.Contains(this)) s_locks.Add(this);
		Apply();
	}

	void OnDisable()
	{
		s_locks.Remove(this);
		SetLock(false);
	}

	/// <summary>Locks or frees the button for the tutorial progress now.</summary>
	public void Apply()
	{
		SetLock(enabled && unlockTrigger != TutorialIngameDef.None
			&& TutorialManager.ExistseIngameTutorial(unlockTrigger)
			&& !TutorialManager.IsIngameTutorialPlaying(unlockTrigger));
	}

	/// <summary>Every lock shown now follows the tutorial progress.</summary>
	public static void ApplyAllLocks()
	{
		foreach (var l in s_locks.ToArray()) l.Apply();
	}

	private void SetLock(bool locked)
	{
		UIButton button = m_button != null ? m_button : GetComponent<UIButton>();
		if (button != null) button.isEnabled = !locked;
		if (m_lock_mark != null) m_lock_mark.SetActive(locked);
	}
}
