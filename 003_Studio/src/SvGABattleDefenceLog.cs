/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvGABattleDefenceLog
{
	public int is_succeed;
	public int user_id;
	public string name;
	public int level;
}
