/// <summary>
/// A flying object of an attack (master table row): its start offset, target kind, range
/// and the attack it sets off when it lands.
/// </summary>
public class AttackFlyData
{
	public DataTableKey key;

	public FLY_TGT_TYPE tgt_type;
	public float mx;							// 発射位置オフセット
	public float my;
	public float mz;
	public float range_radius;					// 負なら使わない
	public float range_h_min;					// -9999より小さければ使わない
	public float range_h_max;
	public int bom_at_id;						// 着弾時の攻撃ID
	public FLY_TYPE fly_type;					// 飛び方
	public float speed;							// 秒速
	public float distance;						// 飛ぶ距離
	public bool pierce_flg;						// 貫通する
	public bool pierce_skill_flg;				// スキルの貫通
}
