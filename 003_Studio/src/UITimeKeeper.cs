using UnityEngine;

/// <summary>
/// The clock of the battle: the time left of the battle, or, before a chain round starts, the
/// wait before it.
/// </summary>
public class UITimeKeeper : BtlUIComponent
{
	public UILabel m_label;
	bool m_wait_mode;

	/// <summary>"m:ss" of a number of seconds (rounded up), put in the {0} of format when one is given.</summary>
	public static string FormatToTimeLeftText(float seconds, string format)
	{
		int total = Mathf.Max(0, Mathf.CeilToInt(seconds));
		string time = string.Format("{0}:{1:00}", total / 60, total % 60);
		return string.IsNullOrEmpty(format) ? time : format.Replace("{0}", time);
	}

	public override void Init()
	{
		m_wait_mode = false;
	}

	public void SetBattleMode()
	{
		m_wait_mode = false;
	}

	public void SetBattleWaitMode()
	{
		m_wait_mode = true;
	}

	public override void Exec()
	{
		if (m_label == null) return;
		GameParam param = BtlMain.GetBtlMain().m_game_param;
		m_label.text = FormatToTimeLeftText(m_wait_mode ? param.m_battle_wait_timer : param.m_timer, null);
	}
}
