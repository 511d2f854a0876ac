/*
 * Base for each search step. It holds the in and out tween groups and forwards navigation to the
 * GuildSearch owner, which is assigned in the owner's Awake. When m_use_tween_in_reverse is set,
 * leaving a step plays its in-tweens backwards instead of the out group.
 */
using System;
using UnityEngine;

public abstract class GuildSearchState : MonoBehaviour
{
	[SerializeField] private Tweener m_tween_in;
	[SerializeField] private Tweener m_tween_out;
	[SerializeField] private bool m_use_tween_in_reverse;

	[Serializable]
	protected class Tweener
	{
		[SerializeField] private UITweener[] m_tweens;

		public void Play(bool play_forward)
		{
			foreach(UITweener tweener in m_tweens)
			{
				tweener.Play(play_forward);
			}
		}

		public void Reset()
		{
			foreach(UITweener tweener in m_tweens)
			{
				tweener.ResetToBeginning();
			}
		}

		/// <summary>
		/// Counts as playing while any tweener component is still enabled, since NGUI tweeners
		/// disable themselves when finished. An empty array gives false.
		/// </summary>
		public bool IsPlaying()
		{
			foreach(UITweener tweener in m_tweens)
			{
				if(tweener.enabled)
				{
					return true;
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Set by GuildSearch.Awake; NextState and BackState throw if they are called before that.
	/// </summary>
	public GuildSearch GuildSearch { protected get; set; }

	public void NextState()
	{
		GuildSearch.NextState();
	}

	public void BackState(bool is_reflesh = false)
	{
		GuildSearch.BackState(is_reflesh);
	}

	/// <summary>
	/// Resets only the in-tweens, which GuildSearch does for every step except the starting one.
	/// </summary>
	public void ResetTween()
	{
		m_tween_in.Reset();
	}

	public void PlayTweenIn(bool play_forward)
	{
		m_tween_in.Play(play_forward);
	}

	public void PlayTweenOut(bool play_forward)
	{
		if(m_use_tween_in_reverse)
		{
			m_tween_in.Play(!play_forward);
		}
		else
		{
			m_tween_out.Play(play_forward);
		}
	}

	public bool IsPlayTweenIn()
	{
		return m_tween_in.IsPlaying();
	}

	public bool IsPlayTweenOut()
	{
		if(m_use_tween_in_reverse)
		{
			return m_tween_in.IsPlaying();
		}

		return m_tween_out.IsPlaying();
	}

	abstract public void Setup();
	abstract public void Reflesh();
}
