/*
 * Tab list window with a campaign element that SetCampaign shows and IsCampainActive reports.
 */
using UnityEngine;

public class AchievementTabWindow : ScrollListWithTabWindow
{
	public CampaignPartsDirect m_campain;

	public UILabel m_text_full_complete;

	public void SetCampaign()
	{
		m_campain.gameObject.SetActive(value: true);
	}

	public bool IsCampainActive()
	{
		return m_campain.gameObject.activeSelf;
	}
}
