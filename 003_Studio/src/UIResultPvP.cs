using UnityEngine;

/// <summary>
/// The PvP part of the result: the opponent, and the player's rank and points before and after.
/// </summary>
public class UIResultPvP : MonoBehaviour
{
	public UILabel m_opponent_label;
	public UILabel m_rank_label;
	public UILabel m_rank_point_label;
	public UILabel m_deco_point_label;

	public UIResult m_owner;
	public SvPvPResultData m_result;

	/// <summary>"current (+diff)" of a point count; the difference is coloured up or down.</summary>
	public static string CreatePointText(int before, int current)
	{
		int diff = current - before;
		if (diff == 0) return current.ToString();
		string color = (diff > 0) ? "[ffff00]" : "[9393ff]";
		return string.Format("{0} ({1}{2}{3}[-])", current, color, (diff > 0) ? "+" : string.Empty, diff);
	}

	public void Open(UIResult owner, ConnectBase connector, SvPvPResultData result, SvOpponentParam opponent)
	{
		m_owner = owner;
		m_result = result;
		gameObject.SetActive(true);
		if (m_opponent_label != null && opponent != null) m_opponent_label.text = opponent.user_name;
		if (result == null) return;
		if (m_rank_label != null) m_rank_label.text = result.my_rank.ToString();
		if (m_rank_point_label != null) m_rank_point_label.text = CreatePointText(result.my_rank_point_before, result.my_rank_point);
		if (m_deco_point_label != null) m_deco_point_label.text = CreatePointText(result.my_deco_point_before, result.my_deco_point);
	}
}
