/*
 * Fills the off label by using the campaign text as a format string with param1 to param4 as its
 * arguments; nothing is reset on end.
 */
using UnityEngine;

/// <summary>
/// Campaign parts direct.
/// 直接値の増減の場合はこちらのスクリプトを使用する
/// 上限値と言った相対値のキャンペーンの表示は行わない
/// </summary>
public class CampaignPartsDirect : CampaignPartsBase {
	public UILabel m_off_label;

	protected override void CampainStart( SvCampaignData data )
	{
		m_off_label.text = string.Format( data.text, data.param1, data.param2, data.param3, data.param4 );
	}

	protected override void CampainEnd()
	{
		// 特に処理はなし
	}	
}
