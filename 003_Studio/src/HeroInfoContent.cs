using System;
using UnityEngine;

/// <summary>
/// The hero info shown in the hero list and the hero info window: the main part (name, level),
/// the parameters and the attachment (crew slot and skills), with arrows to step through a list.
/// </summary>
public class HeroInfoContent : MonoBehaviour
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Sim/hero_info_content.prefab";

	[SerializeField] private HeroInfoMainPart		m_main			= null;
	[SerializeField] private HeroInfoParameterPart	m_param			= null;
	[SerializeField] private HeroInfoAttachmentPart	m_attachment	= null;
	[SerializeField] private HeroInfoArrowButton	m_arrow_button	= null;

	private long m_selected_user_hero_id = -1;
	private Action<long> m_crew_slot_closed = null;

	public Action<long> mLockButtonDelegate;
	public Action mSellCompleteDelegate;

	public HeroInfoMainPart Main { get { return m_main; } }
	public HeroInfoParameterPart Param { get { return m_param; } }
	public HeroInfoAttachmentPart Attachment { get { return m_attachment; } }
	public long SelectedUserHeroID { get { return m_selected_user_hero_id; } }

	public static HeroInfoContent Create(Transform parent)
	{
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(ResourceLoader.Load(PREFAB_PATH));
		instance.transform.parent = parent;
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localScale = Vector3.one;
		return instance.GetComponent<HeroInfoContent>();
	}

	/// <summary>
	/// One of the player's heroes. Every caller passes the two flags after start_voice as false;
	/// they change nothing here. crew_slot_closed is kept for later Resets.
	/// </summary>
	public void Setup(long user_hero_id, bool start_voice, bool flag_2, bool flag_3, Action<long> crew_slot_closed)
	{
		SvUserHeroData hero = UserDataManager.Heroes[user_hero_id];
		m_selected_user_hero_id = user_hero_id;
		if (crew_slot_closed != null) {
			m_crew_slot_closed = crew_slot_closed;
		}

		m_main.Setup(hero);
		m_param.Setup(hero);
		m_attachment.Setup(hero, m_crew_slot_closed);

		if (start_voice) {
			HeroUtil.PlayHeroVoice(hero.hero_id, HERO_VOICE_ID.VOICE_1);
		}
	}

	/// <summary>
	/// Any hero by its master id (the picture book); the player need not own it.
	/// </summary>
	public void Setup(int hero_id, bool is_awaken, int job_level, int level, int rarity, Action closed, bool start_voice)
	{
		m_selected_user_hero_id = -1;
		if (rarity < 0) {
			rarity = HeroUtil.GetInitRarity(hero_id);
		}

		m_main.Setup(hero_id, job_level, level, rarity);
		m_param.Setup(hero_id, job_level, level, rarity);
		m_attachment.Setup(hero_id, level, job_level);

		if (start_voice) {
			HeroUtil.PlayHeroVoice(hero_id, HERO_VOICE_ID.VOICE_1);
		}
	}

	/// <summary>
	/// Shows the hero again, after its data changed (crew set, sold, locked).
	/// </summary>
	public void Reset(long user_hero_id, bool start_voice)
	{
		Setup(user_hero_id, start_voice, false, false, null);
	}

	/// <summary>
	/// The arrows step through the list: the hero stepped to is shown, then changed_hero is told.
	/// </summary>
	public void SetArrowButton(HeroList list, Action<HeroList.HeroListIcon> changed_hero)
	{
		m_arrow_button.Setup(m_param, list, (HeroList.HeroListIcon hero) => {
			Setup(hero.UserData.user_hero_id, true, false, false, null);
			if (changed_hero != null) {
				changed_hero(hero);
			}
		});
	}

	/// <summary>
	/// Nothing of the favourite is kept in the hero data, so there is nothing to send; done is
	/// called at once.
	/// </summary>
	public void FavoriteHerorequest(Action done)
	{
		if (done != null) {
			done();
		}
	}
}
