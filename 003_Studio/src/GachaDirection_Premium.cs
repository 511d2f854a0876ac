using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The paid-gacha reveal: after its assets are loaded it shows the drawn heroes one after the
/// other, marking those that the unlock data names as new; the skip button ends it early.
/// </summary>
public class GachaDirection_Premium : MonoBehaviour
{
	/// <summary>
	/// Seconds each hero stays on show.
	/// </summary>
	private const float SHOW_TIME = 1.5f;

	[SerializeField]
	private UILabel m_hero_name;

	[SerializeField]
	private GameObject m_new_mark;

	private GameObject m_skip_button;

	private bool is_loading;

	private bool is_playing;

	private bool is_skipped;

	public bool IsLoading
	{
		get
		{
			return is_loading;
		}
	}

	public bool IsPlaying
	{
		get
		{
			return is_playing;
		}
	}

	public void SetSkipButton(GameObject button)
	{
		m_skip_button = button;
		UIEventListener.Get(button).onClick = new UIEventListener.VoidDelegate(this.OnClickSkip);
		m_skip_button.SetActive(false);
	}

	public void Play(SvUserHeroData[] heroes, SvUnlockData[] new_flags)
	{
		is_loading = true;
		is_playing = true;
		is_skipped = false;
		StartCoroutine(Direction(heroes, new_flags));
	}

	private IEnumerator Direction(SvUserHeroData[] heroes, SvUnlockData[] new_flags)
	{
		// The reveal's assets load over one frame.
		yield return null;
		is_loading = false;
		m_skip_button.SetActive(true);
		foreach (SvUserHeroData hero in heroes)
		{
			if (is_skipped)
			{
				break;
			}
			m_hero_name.text = HeroUtil.GetName(hero.hero_id);
			m_new_mark.SetActive(IsNew(hero.hero_id, new_flags));
			float end_time = Time.time + SHOW_TIME;
			while (!is_skipped && Time.time < end_time)
			{
				yield return null;
			}
		}
		m_skip_button.SetActive(false);
		base.gameObject.SetActive(false);
		is_playing = false;
	}

	private static bool IsNew(int hero_id, SvUnlockData[] new_flags)
	{
		if (new_flags == null)
		{
			return false;
		}
		return Array.Exists(new_flags, (SvUnlockData i) => i.item_category == ItemDef.HERO && i.item_id == hero_id);
	}

	private void OnClickSkip(GameObject go)
	{
		is_skipped = true;
	}
}
