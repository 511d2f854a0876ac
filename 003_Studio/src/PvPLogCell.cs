/*
 * Shows one PvP battle taken from a defence or attack log and acts on it. The owning window calls
 * SetLogData with the type, both logs and itself, then SetText, which picks the log matching the
 * type and fills the labels through one private SetText. The click handlers read the same stored
 * log and window, so SetLogData must come before any click. Visit and revenge call the window's
 * UpdateNewLog before they act.
 */
using UnityEngine;

/// <summary>
/// One battle in the PvP log window (a defence or an attack): the opponent, when, won or lost, the
/// resources and rank points that moved; opened, it offers a visit to the opponent and a friend
/// request.
/// </summary>
public class PvPLogCell : OpenAjustCell
{
	[SerializeField] private UILabel m_name;
	[SerializeField] private UILabel m_level;
	[SerializeField] private UILabel m_rank_point;
	[SerializeField] private UILabel m_time;
	[SerializeField] private UILabel m_result;
	[SerializeField] private UICustomLabel m_resource_gold;
	[SerializeField] private UICustomLabel m_resource_food;
	[SerializeField] private UICustomLabel m_resource_rank;
	[SerializeField] private GameObject m_new_mark;
	[SerializeField] private UIButton m_button_visit;
	[SerializeField] private UIButton m_button_friend;
	[SerializeField] private UIButton m_button_revenge;

	private PVP_LOG_TYPE m_log_type;
	private SvPvPBattleDefenceLog m_log_defence;
	private SvPvPBattleAttackLog m_log_attack;
	private PvPLogWindow m_parent_window;

	public override void Awake()
	{
		base.Awake();

		// Handlers are added with += once in Awake; the buttons are optional and a missing one is
		// skipped.
		if (m_button_visit != null) UIEventListener.Get(m_button_visit.gameObject).onClick += OnClickVisitButton;
		if (m_button_friend != null) UIEventListener.Get(m_button_friend.gameObject).onClick += OnClickFriendButton;
		if (m_button_revenge != null) UIEventListener.Get(m_button_revenge.gameObject).onClick += OnClickRevengeButton;
	}

	public void SetLogData(PVP_LOG_TYPE log_type, SvPvPBattleDefenceLog log_defence, SvPvPBattleAttackLog log_attack, PvPLogWindow window)
	{
		m_log_type = log_type;
		m_log_defence = log_defence;
		m_log_attack = log_attack;
		m_parent_window = window;
	}

	public void SetText()
	{
		// A type whose log is null, or any other type, leaves every label as it was.
		if (m_log_type == PVP_LOG_TYPE.DEFENCE && m_log_defence != null)
		{
			// The int flag is_new becomes a bool here: 1 shows the new mark, any other value hides
			// it.
			SetText(m_log_defence.name, m_log_defence.level, m_log_defence.rank_point, m_log_defence.battle_date, m_log_defence.is_succeed,
				m_log_defence.gold, m_log_defence.food, m_log_defence.rank_point_changed, m_log_defence.is_new == 1);
		}
		else if (m_log_type == PVP_LOG_TYPE.ATTACK && m_log_attack != null)
		{
			SetText(m_log_attack.name, m_log_attack.level, m_log_attack.rank_point, m_log_attack.battle_date, m_log_attack.is_succeed,
				m_log_attack.gold, m_log_attack.food, m_log_attack.rank_point_changed, m_log_attack.is_new == 1);
		}
	}

	private void SetText(string name, int level, int rank_point, long battle_date, int is_succeed, int gold, int food, int rank_point_changed, bool is_new)
	{
		// m_level and m_new_mark may be unassigned; the other labels are used without a check.
		m_name.text = name;
		if (m_level != null) m_level.text = LeagueUtil.GetLvText(level);
		m_rank_point.text = rank_point.ToString();
		m_time.text = TimeUtil.Date2String(TimeUtil.GetDateTime(battle_date), TimeUtil.DATE_TYPE.DATETIME);
		// is_succeed 1 is a win of the player's own side.
		m_result.text = Localization.Get(is_succeed == 1 ? "LOG_CELL_WIN" : "LOG_CELL_LOSE");
		m_resource_gold.SetTagText("<icon=font_gold_icon_20> " + gold.ToString());
		m_resource_food.SetTagText("<icon=font_food_icon_20> " + food.ToString());
		// LOG_POINT is a format string that receives rank_point_changed, so a change of -12 is
		// written into it as -12.
		m_resource_rank.SetTagText("<icon=font_rank_arena_20> " + string.Format(Localization.Get("LOG_POINT"), rank_point_changed));
		if (m_new_mark != null) m_new_mark.SetActive(is_new);
		// Only a defence can be avenged, and only once (revenge_type 0), as the grand arena's log cell offers it.
		if (m_button_revenge != null)
		{
			m_button_revenge.gameObject.SetActive(m_log_type == PVP_LOG_TYPE.DEFENCE);
			// The && keeps revenge_type from being read for an attack cell, whose m_log_defence
			// may be null.
			m_button_revenge.isEnabled = m_log_type == PVP_LOG_TYPE.DEFENCE && m_log_defence.revenge_type == 0;
		}
	}

	private void OnClickRevengeButton(GameObject go)
	{
		SeManager.PlaySelect();

		// Revenge uses only the defence log, as only defence cells show the button.
		m_parent_window.UpdateNewLog();

		BtlStart.StartPvPRevenge(m_log_defence.defence_log_id, m_log_defence.user_id, m_log_defence.name);
	}

	private void OnClickFriendButton(GameObject go)
	{
		SeManager.PlaySelect();

		// Every type other than DEFENCE takes the attack log, and each side passes its own request
		// constant.
		if (m_log_type == PVP_LOG_TYPE.DEFENCE)
		{
			m_parent_window.SendFriendRequest(m_log_defence.user_id, m_log_defence.name, GameDef.APOLLO_FRIEND_REQ_PVP_DEFENCE_LOG);
		}
		else
		{
			m_parent_window.SendFriendRequest(m_log_attack.user_id, m_log_attack.name, GameDef.APOLLO_FRIEND_REQ_PVP_ATTACK_LOG);
		}
	}

	private void OnClickVisitButton(GameObject go)
	{
		SeManager.PlaySelect();

		m_parent_window.UpdateNewLog();

		if (m_log_type == PVP_LOG_TYPE.DEFENCE)
		{
			FriendUtil.VisitFriend(m_log_defence.user_id, m_log_defence.name, m_log_defence.level);
		}
		else
		{
			FriendUtil.VisitFriend(m_log_attack.user_id, m_log_attack.name, m_log_attack.level);
		}
	}
}
