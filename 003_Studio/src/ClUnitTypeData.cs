/// <summary>
/// A unit type (master table row): how a soldier of the type moves, searches, attacks and is shown.
/// </summary>
public class ClUnitTypeData
{
	public DataTableKey key;

	public UNIT_TYPE unit_type;
	public BTL_MOVE_TYPE move_type;
	public ATK_TYPE atk_type;
	public ATK_RANGE_TYPE atk_range_type;
	public int attack_id;
	public AttackPowerRate attack_power;
	public BTL_TGT_TYPE tgt;
	public bool tgt_any;
	public SEARCH_TYPE search_type;
	public OBJ_FIND_TYPE find_type;
	public UNIT_AI_STOP unit_ai_stop;
	public bool do_counter;						// 反撃する
	public bool ocean_atk;						// 海中から攻撃できる
	public bool cannoneer;						// 砲撃手
	public float col_radius;
	public float hp_disp_time;
	public float hp_pos_y;
	public float tgt_cursor_pos_y;
	public float dmg_y;
	public int dead_eff;
	public string hit_se;
	public string icon_name;
}
