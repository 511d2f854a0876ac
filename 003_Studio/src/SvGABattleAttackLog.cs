/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class SvGABattleAttackLog
{
	public int is_succeed;
	public int user_id;
	public string name;
	public int level;
}
