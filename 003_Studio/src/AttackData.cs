/// <summary>
/// An attack (master table row): the hits and flying objects it is made of, its target and
/// its motions, sounds and effects.
/// </summary>
public class AttackData
{
	public DataTableKey key;

	public ATK_TGT atk_tgt;						// 攻撃対象
	public int[] hit;							// AttackHitData のID
	public int[] fly;							// AttackFlyData のID
	public string fly_hit;						// 飛び道具の当たる対象
	public int multi_hit;						// 1なら多段ヒット
	public int hit_count;						// 同じ相手に当たる回数
	public int hit_gap;							// 多段ヒットの間隔(フレーム)
	public int not_awake;						// 0なら当たった相手を起こす

	public BTL_MOTION damage_motion;			// 当たった相手のモーション
	public BTL_MOTION dead_motion;				// 倒した相手のモーション
	public float dead_time;

	public int[] eff_play;						// 攻撃エフェクト
	public int tgt_effect;						// 主目標へのエフェクト
	public string hit_se;
	public string[] se_id;
	public int[] se_frame;
}
