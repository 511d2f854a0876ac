using UnityEngine;

/// <summary>
/// The life gauge of one side's fleet: the share of HP its ships and heroes have left.
/// </summary>
public class UIShipLife : BtlUIComponent
{
	public PLAYER_TYPE m_player_type;
	public UIProgressBar m_gauge;
	public UILabel m_label;

	public override void Init()
	{
		SetHP();
	}

	public override void Exec()
	{
		SetHP();
	}

	public void SetHP()
	{
		GameParam param = BtlMain.GetBtlMain().m_game_param;
		if (param.m_ship_hps == null) return;
		float ratio = param.m_ship_hps[(int)m_player_type].GetRatio();
		if (m_gauge != null) m_gauge.value = ratio;
		if (m_label != null) m_label.text = Mathf.CeilToInt(ratio * 100.0f) + "%";
	}
}
