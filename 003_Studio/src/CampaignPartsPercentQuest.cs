/// <summary> クエストタイプごとに体力、AP、SPが％変化するキャンペーン用 </summary>
public class CampaignPartsPercentQuest : CampaignPartsBase 
{
	public UICustomLabel m_number_label;
	public UILabel m_off_label;

	/// <summary> 効果値の表示実施 </summary>
	/// <param name="format">装飾情報</param>
	/// <param name="number">表示する対象の数値</param>
	/// <param name="quest_type">クエストタイプ</param>
	public void SetNumber ( string format, int number, int area_id, int quest_type, int quest_id )
	{
		m_area_id = area_id;
		m_quest_id = quest_id;
		m_quest_type = quest_type;
		SetNumber ( format, number );
	}

	/// <summary> キャンペーン開始 </summary>
	/// <param name="data"> キャンペーンデータ </param>
	protected override void CampainStart ( SvCampaignData data )
	{
		m_off_label.text = data.param1 + "%\nOFF";
		// 体力、AP、SPは数がへるので、マイナスする
		m_number = m_org_number - ( m_org_number * data.param1 / 100 );
		string str_number = SimFunc.GetResourcesStr ( m_number );
		m_number_label.SetTagText ( string.Format ( m_format, str_number.GetTextColorCode ( ColorType.CampaignNo ) ) );
	}

	/// <summary> キャンペーン終了 </summary>
	protected override void CampainEnd()
	{
		m_number = m_org_number;
		string str_number = SimFunc.GetResourcesStr ( m_org_number );
		m_number_label.SetTagText ( string.Format ( m_format, str_number ) );
	}
}
