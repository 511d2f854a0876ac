using System.Linq;
using UnityEngine;
using Situation = HeroIconExtend_UnableSelect.Situation;

/// <summary>
/// The training page of the compose scene (ComposeMain's TRAINING page): the player chooses a base
/// hero, then heroes to train it with, as HeroIconExtend_UnableSelect lets them be chosen; OK trains
/// the base with them: the base shows its new level, hit points and attack, and the materials are
/// gone from the list. A tap on the base goes back to its choice. ComposeEvolve takes the same steps.
/// </summary>
public class ComposeTraining : ComposePage
{
	[SerializeField] private Transform m_base_root;
	[SerializeField] private UILabel m_base_status;

	private HeroIcon m_base;

	protected virtual Situation BaseSituation
	{
		get { return Situation.TrainingBaseSelect; }
	}

	protected virtual Situation MaterialSituation
	{
		get { return Situation.TrainingConsumeSelect | Situation.Locked; }
	}

	protected override void SelectBase()
	{
		ShowBase(null);
		ListHeroes(BaseSituation, 0, entry => {
			ShowBase(entry.UserData);
			SelectMaterials();
		});
	}

	private void SelectMaterials()
	{
		ListHeroes(MaterialSituation, m_base.UserData.user_hero_id, OnClickMaterial);
	}

	/// <summary>
	/// A material tapped is chosen (numbered in the order of choice), or no longer chosen.
	/// </summary>
	protected virtual void OnClickMaterial(ComposeHeroIcon entry)
	{
		entry.SelectMode = HeroIcon.Marker.Multi;
		entry.SelectedNum = (entry.SelectedNum > 0) ? 0 : Listed.Max(listed => listed.SelectedNum) + 1;
	}

	protected virtual ServerWebRequestFunctions CreateRequest(long user_hero_id, long[] material_user_hero_ids)
	{
		return GameTrainingUserHeroRequest.Create(user_hero_id, material_user_hero_ids);
	}

	protected override void OnClickOk()
	{
		long[] materials = Listed.Where(listed => listed.SelectedNum > 0).Select(listed => listed.UserData.user_hero_id).ToArray();
		if (m_base == null || materials.Length == 0) {
			return;
		}
		long user_hero_id = m_base.UserData.user_hero_id;
		Send(CreateRequest(user_hero_id, materials), () => {
			ShowBase(UserDataManager.Heroes[user_hero_id]);
			SelectMaterials();
		});
	}

	/// <summary>
	/// Shows the base hero (none: null) with its level, hit points and attack.
	/// </summary>
	private void ShowBase(SvUserHeroData hero)
	{
		if (m_base != null) {
			Destroy(m_base.gameObject);
			m_base = null;
		}
		m_base_status.text = string.Empty;
		if (hero == null) {
			return;
		}
		m_base = ShowHero(hero, m_base_root);
		m_base.eventClicked = icon => SelectBase();
		m_base_status.text = HeroUtil.GetHeroLvText(hero.level)
			+ "\n" + HeroUtil.GetHeroHpText(HeroUtil.GetHP(hero.hero_id, hero.rarity, hero.level, hero.evolve_count, hero.job_level))
			+ "\n" + HeroUtil.GetHeroAtkText(HeroUtil.GetATK(hero.hero_id, hero.rarity, hero.level, hero.evolve_count, hero.job_level));
	}
}
