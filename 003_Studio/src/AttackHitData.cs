/// <summary>
/// One hit of an attack (master table row): its hit area, frames, damage and knock-back.
/// </summary>
public class AttackHitData
{
	public DataTableKey key;

	public HIT_TGT hit_target;					// 当たる対象
	public ATTACK_COLI_TYPE katati;				// 当たりの形
	public float radius;
	public float width;
	public float height;
	public float y_min;
	public float y_max;
	public float rot_y;
	public float off_x;
	public float off_y;
	public float off_z;

	public int start_f;							// 当たり開始フレーム
	public int end_f;							// 当たり終了フレーム

	public DAMAGE_TYPE damage_type;
	public DAMAGE_HIT damage_hit;
	public int damage;
	public float damage_param_1;
	public float damage_param_2;
	public int rand_percent;
	public float unit_damage;					// 対キャラ倍率
	public float obj_damage;					// 対船オブジェクト倍率
	public float monster_damage;				// 対モンスター倍率
	public float fly_damage;					// 対飛行倍率

	public int status_change;					// 付与する状態変化ID

	public int change_hit_id;					// 条件を満たした時に使うヒットID
	public ATTACK_CHANGE_TYPE change_type;
	public float change_val;

	public string damage_mot;					// くらいモーション
	public int[] damage_eff_chara;				// くらいエフェクト
	public HUKI_MUKI_TYPE huki_rot_type;		// ふきとび向き
	public float tate;							// ふきとび速度
	public float yoko;
	public float takasa;
	public float d_tate;						// 死亡時のふきとび速度
	public float d_yoko;
	public float d_takasa;
}
