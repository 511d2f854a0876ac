/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvGABattleDefenceLog
{
	public int is_succeed;
	public int user_id;
	public string name;
	public int level;
	public int rank_point;
	public int gold;
	public int food;
	public int rank_point_changed;
	public long battle_date;
	public int can_replay;
	public SvGARoundLogData[] round_log_data;
	public long defence_log_id;
	public int is_new;
	public int revenge_type;
}
