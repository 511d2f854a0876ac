using UnityEngine;
using Compose;

/// <summary>
/// The job change page of the compose scene (ComposeMain's JOBCHANGE page, where the job change
/// tutorial leads): the player chooses an awoken hero (HeroIconExtend_UnableSelect), which
/// JobChangeBaseHero shows with its type now and next, and JobChangeMaterial the items its next job
/// level takes. OK with too few of them is refused with the label the list shows; else the items are
/// taken, the hero's job level rises and the chat's timeline tells of it. A tap on the chosen hero
/// goes back to the choice.
/// </summary>
public class ComposeJobChange : ComposePage
{
	[SerializeField] private JobChangeBaseHero m_base_hero;
	[SerializeField] private JobChangeMaterial m_material;

	private SvUserHeroData m_hero;

	protected override void SelectBase()
	{
		m_hero = null;
		m_base_hero.SetMode(ComposeSelectType.JobChange, ComposeSelectMode.Base, null, true);
		m_material.SetMode(ComposeSelectType.JobChange, ComposeSelectMode.Base);
		ListHeroes(HeroIconExtend_UnableSelect.Situation.JobChangeBaseSelect, 0, OnClickHero);
	}

	private void OnClickHero(ComposeHeroIcon entry)
	{
		m_hero = entry.UserData;
		m_base_hero.SetHero(entry, null, true);
		m_base_hero.SetMode(ComposeSelectType.JobChange, ComposeSelectMode.Material, SelectBase, true);
		m_material.Reset();
		m_material.SetMaterial(m_hero);
		m_material.SetMode(ComposeSelectType.JobChange, ComposeSelectMode.Material);
	}

	protected override void OnClickOk()
	{
		if (m_hero == null) {
			return;
		}
		foreach (SvItemData material in BaseDataManager.GetSvHeroJobChangeData(m_hero.hero_id, m_hero.job_level + 1).materials) {
			SvItemData item = UserDataManager.GetItemData(material.category, material.id);
			if (item == null || item.num < material.num) {
				SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("JOB_CHANGE_LESS_MATERIAL"));
				return;
			}
		}
		long user_hero_id = m_hero.user_hero_id;
		Send(GameJobChangeUserHeroRequest.Create(user_hero_id), () => {
			SvUserHeroData hero = UserDataManager.Heroes[user_hero_id];
			ChatUtil.SubmitTimeLine_JobChange(hero);
			// The hero stays chosen while it has a job level to go.
			SelectBase();
			if (BaseDataManager.GetSvHeroJobChangeData(hero.hero_id, hero.job_level + 1) != null) {
				OnClickHero(Listed.Find(listed => listed.UserData == hero));
			}
		});
	}
}
