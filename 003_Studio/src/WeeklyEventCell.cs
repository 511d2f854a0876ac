using UnityEngine;

/// <summary>
/// Row in the weekly mission list: the daily mission row for a weekly mission, whose reward is
/// claimed through AchievementWindow.GetWeeklyMissionReward.
/// </summary>
public class WeeklyEventCell : DailyEventCell
{
	protected override void OnClickButton(GameObject obj)
	{
		SeManager.PlayJingle("ME_03", false);
		m_window.GetWeeklyMissionReward(m_mission, this.gameObject);
	}
}
