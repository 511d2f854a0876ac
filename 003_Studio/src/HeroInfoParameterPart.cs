using UnityEngine;

/// <summary>
/// Parameters of the hero info: HP, attack and the ship's cannon with the crew's bonus, the
/// experience to the next level and the crew count. Tapping the character shows its preview,
/// which fades in and out.
/// </summary>
public class HeroInfoParameterPart : MonoBehaviour
{
	[SerializeField] private UILabel m_hp				= null;
	[SerializeField] private UILabel m_atk				= null;
	[SerializeField] private UILabel m_cannon_skill		= null;
	[SerializeField] private UILabel m_cannon_interval	= null;
	[SerializeField] private UILabel m_next_exp			= null;
	[SerializeField] private UILabel m_crew_num			= null;
	[SerializeField] private GameObject m_picture_book_button	= null;
	[SerializeField] private GameObject m_sell_button			= null;
	[SerializeField] private GameObject m_preview				= null;
	[SerializeField] private TweenAlpha m_preview_fade			= null;

	public UIEventListener m_chara_tex_button = null;

	public GameObject PictureBookButton { get { return m_picture_book_button; } }
	public GameObject SellButton { get { return m_sell_button; } }

	/// <summary>
	/// True while the preview fades in or out; the window and arrows wait for it.
	/// </summary>
	public bool IsPreviewFading {
		get { return m_preview_fade != null && m_preview_fade.enabled; }
	}

	void Awake()
	{
		m_preview.SetActive(false);
		m_chara_tex_button.onClick = OnClickChara;
	}

	/// <summary>
	/// A player's hero: its values with the bonus of the crew on board.
	/// </summary>
	public void Setup(SvUserHeroData hero)
	{
		long id = hero.user_hero_id;
		m_hp.text = HeroUtil.GetHeroHpText(hero.hp + HeroUtil.GetIncrementHpCalculatedCrew(id));
		m_atk.text = HeroUtil.GetHeroAtkText(hero.atk + HeroUtil.GetIncrementATKCalculatedCrew(id));
		m_cannon_skill.text = HeroUtil.GetHeroCannonSkillText(hero.cannon_skill, HeroUtil.GetIncrementCannonSkillCalculatedCrew(id));
		m_cannon_interval.text = HeroUtil.GetHeroCannonIntervalText(hero.cannon_interval, HeroUtil.GetIncrementCanonIntervalCalculatedCrew(id));
		m_next_exp.text = HeroUtil.GetNextLevelRequierExp(hero, hero.level).ToString();
		m_crew_num.text = HeroUtil.GetCrewNum(id) + "/" + HeroUtil.GetCrewCapacity(id);
		m_crew_num.gameObject.SetActive(true);
		m_sell_button.SetActive(true);
	}

	/// <summary>
	/// Any hero (picture book): the values of that level and rarity, with no crew.
	/// </summary>
	public void Setup(int hero_id, int job_level, int level, int rarity)
	{
		m_hp.text = HeroUtil.GetHeroHpText(HeroUtil.GetHP(hero_id, rarity, level, 0, job_level));
		m_atk.text = HeroUtil.GetHeroAtkText(HeroUtil.GetATK(hero_id, rarity, level, 0, job_level));
		m_cannon_skill.text = HeroUtil.GetHeroCannonSkillText(HeroUtil.GetHeroCannonSkillValue(hero_id, level, rarity, 0, job_level));
		m_cannon_interval.text = HeroUtil.GetHeroCannonIntervalText(HeroUtil.GetHeroCannonIntervalValue(hero_id, level, rarity, 0, job_level));
		m_next_exp.text = HeroUtil.GetNextLevelRequierExp(hero_id, level, rarity, 0).ToString();
		m_crew_num.gameObject.SetActive(false);
		m_sell_button.SetActive(false);
	}

	private void OnClickChara(GameObject go)
	{
		if (IsPreviewFading) return;
		bool show = !m_preview.activeSelf;
		m_preview.SetActive(true);
		m_preview_fade.onFinished.Clear();
		if (!show) {
			m_preview_fade.onFinished.Add(new EventDelegate(() => m_preview.SetActive(false)));
		}
		m_preview_fade.Play(show);
	}

	public void DestroyModelPreview()
	{
		m_preview_fade.enabled = false;
		m_preview.SetActive(false);
	}
}
