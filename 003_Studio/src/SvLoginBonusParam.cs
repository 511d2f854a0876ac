// Parameter

public class SvLoginBonus{
	public int seq_no;
	public int month;
	public int type; // ログインボーナスの種類　１：カレンダー形式にするデータ,2:一日目に報酬を交換するもの
	public SvItemData[] reward_list;
	public int is_received;
	public int is_featured;
}

/// <summary>
/// Pairs the received SvLoginBonus with an array of SvLoginBonus entries for the calendar, and each
/// reference stays null unless assigned.
/// </summary>
public class SvLoginBonusSpecial{
	public string banner;
	public string period;
	public SvLoginBonus received_bonus;
	public SvLoginBonus[] bonus_calendar;
}
