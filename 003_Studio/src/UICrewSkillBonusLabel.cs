using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The label of crew bonuses: those a hero gets from its crew on board, those one crew gives, or
/// those one crew gives at its next level (shown while it is being reinforced).
/// </summary>
public class UICrewSkillBonusLabel : MonoBehaviour
{
	[SerializeField]
	private UILabel m_label;

	/// <summary>
	/// The crew skill effects of the hero's crew, one line an effect, summed by effect.
	/// </summary>
	public void SetHeroBonus(long user_hero_id)
	{
		List<string> lines = new List<string>();
		if (UserDataManager.Soldiers.ContainsKey(user_hero_id)) {
			foreach (KeyValuePair<int, int> bonus in HeroUtil.GetCrewBonusDictinary(user_hero_id)) {
				string line = HeroUtil.GetCrewBonusStr(bonus.Key, bonus.Value);
				if (line.Length > 0) {
					lines.Add(line);
				}
			}
		}
		m_label.text = string.Join("\n", lines);
	}

	public void SetCrewBonus(long user_crew_id)
	{
		m_label.text = CrewUtil.GetCrewBonusStr(user_crew_id);
	}

	/// <summary>
	/// The crew's parameter bonuses at its next level; at the level cap, those it has.
	/// </summary>
	public void SetCrewBonusNextPlus(long user_crew_id)
	{
		SvUserCrewData crew;
		if (!UserDataManager.Crews.TryGetValue(user_crew_id, out crew)) {
			m_label.text = string.Empty;
			return;
		}
		int level = Mathf.Min(crew.level + 1, (int)BaseDataManager.GetDefineData(DefineDataType.CREW_MAX_LEVEL));
		string text = CrewUtil.GetHpPlusString(CrewUtil.GetHpPlus(crew, level));
		text += "\n" + CrewUtil.GetAtkPlusString(CrewUtil.GetAtkPlus(crew, level));
		text += "\n" + CrewUtil.GetCannonSkillPlusString(CrewUtil.GetCannonSkillPlus(crew, level));
		text += "\n" + CrewUtil.GetCannonIntervalPlusString(CrewUtil.GetCannonIntervalPlus(crew, level));
		m_label.text = text;
	}
}
