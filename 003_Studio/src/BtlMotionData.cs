/// <summary>
/// A battle motion (master table row): the animation, its priority and what follows it.
/// </summary>
public class BtlMotionData
{
	public DataTableKey key;

	public string name;							// アニメーション名
	public BTL_MOT_PRIO prio;
	public MOTION_ATTACK_TYPE motion_atk_type;
	public int muteki;							// 1なら無敵
	public int mot_lock;
	public BTL_MOTION next_motion_id;
}
