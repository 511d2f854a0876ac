/// <summary>
/// Flattens one SvGvgMapUpdate attack record into plain fields. GvGDataWork builds one per map log,
/// and GvGMap loads each attacker hero's small texture from these and hands the array to its update
/// player for replay.
/// </summary>
public class GvgAttackLogWork {
	public int attack_id;//攻撃ID
	public int defense_location_id;//防衛場所ID
	/// <summary>
	/// The guild that owns the attacked location, copied from the record's defense_guild field.
	/// </summary>
	public int defense_guild_id;
	public string attacker_name;   //攻撃者名
	public int attacker_user_id;   //攻撃者ユーザID:ハンドラで使う
	public int attacker_hero_id;   //攻撃者ヒーローID:サムネ
	public int attacker_hero_aw;   //攻撃者守護絵使用枚数:アシストか否か
	public int attacker_roll;      //攻撃者出目:表示
	public string defender_name;   //守備者名
	public int round_id;           //何回目の攻撃か:1なら初撃
	public int get_point;          //一撃のダメージ
	public int is_succeeded;       //是か否か

	public GvgAttackLogWork( SvGvgMapUpdate log ){
		this.attack_id			= log.attack_id;
		this.defender_name		= log.defender_name;
		this.defense_location_id= log.defense_location_id;
		this.defense_guild_id   = log.defense_guild;
		this.get_point			= log.get_point;
		this.is_succeeded		= log.is_succeeded;
		this.round_id			= log.round_id;
		this.attacker_name		= log.attacker_name;
		this.attacker_hero_aw	= log.attacker_hero_aw;
		this.attacker_hero_id	= log.attacker_hero_id;
		this.attacker_user_id   = log.attacker_user_id;
		this.attacker_roll		= log.attacker_roll;
	}
}
