using System;
using UnityEngine;

/// <summary>
/// The profile sub menu of the guild info screen: the leader gets the editable profile menu, every
/// other member the read-only one. Showing it fills the profile from the guild data and plays the
/// menu's in tweens; hiding it plays the out tweens and deactivates it once they have stopped.
/// </summary>
public class GuildProfileMenu : MonoBehaviour
{
	public GuildProfileMenu_base m_current;

	private Procedure m_proc = new Procedure();

	public static GuildProfileMenu Create(int roll_status)
	{
		GuildProfileMenu_base menu = (roll_status == 1) ? GuildProfileMenu_Leader.Create() : GuildProfileMenu_Member.Create();
		GuildProfileMenu profile_menu = new GameObject("GuildProfileMenu").AddComponent<GuildProfileMenu>();
		menu.transform.parent = profile_menu.transform;
		menu.transform.localPosition = Vector3.zero;
		menu.transform.localScale = Vector3.one;
		profile_menu.m_current = menu;
		return profile_menu;
	}

	public void SetActive(bool is_active)
	{
		if (is_active)
		{
			base.gameObject.SetActive(true);
			m_proc.Func = new Action(Open);
		}
		else
		{
			m_proc.Func = new Action(Close);
		}
	}

	private void Update()
	{
		m_proc.Execute();
	}

	private void Open()
	{
		m_current.Setup();
		foreach (UITweener tween in m_current.TweensIn)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
		m_proc.Func = null;
	}

	private void Close()
	{
		foreach (UITweener tween in m_current.TweensOut)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
		m_proc.Func = new Action(WaitClose);
	}

	private void WaitClose()
	{
		foreach (UITweener tween in m_current.TweensOut)
		{
			if (tween.enabled)
			{
				return;
			}
		}
		base.gameObject.SetActive(false);
		m_proc.Func = null;
	}
}
