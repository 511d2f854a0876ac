/*
 * While the campaign runs it shows param1 percent of the original number, and it restores the
 * original when the campaign ends.
 */
using UnityEngine;

public class CampaignPartsPercent : CampaignPartsBase {

	public UICustomLabel m_number_label;
	public UILabel m_off_label;

	protected override void CampainStart( SvCampaignData data )
	{
		m_off_label.text = data.param1 + "%\nOFF";
		// Integer maths: 250 with param1 30 gives 7500 / 100 = 75.
		m_number = m_org_number * data.param1 / 100;
		string result = SimFunc.GetResourcesStr ( m_number );
		m_number_label.SetTagText ( string.Format ( m_format, result.GetTextColorCode ( ColorType.CampaignNo ) ) );
	}

	protected override void CampainEnd()
	{
		m_number = m_org_number;
		string str_number = SimFunc.GetResourcesStr ( m_org_number );
		m_number_label.SetTagText ( string.Format ( m_format, str_number ) );
	}	
}
