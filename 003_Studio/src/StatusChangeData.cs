/// <summary>
/// A status change (buff, debuff, poison, barrier ...; master table row).
/// </summary>
public class StatusChangeData
{
	public DataTableKey key;

	public STATUS_CHANGE_TYPE st_type;
	public float val;							// 効果量
	public int val2;							// 対象など(種類ごと)
	public int time;							// 効果時間(フレーム)、0なら無期限
	public int wait_time;
	public int damage_gap;						// 継続ダメージの間隔(フレーム)
	public int prio;
	public STATUS_CHANGE_SAME_TYPE multiple;	// 重ねがけ
	public int use_coef;						// 1なら攻撃側の効果倍率を使う
	public int buff_debuff;						// 1ならデバフ
	public int attack_grant_type;
	public int defeat_grant_type;
	public int at_id;							// 攻撃ID
	public int eff_play;
	public int eff_play_2;						// 終了時のエフェクト
}
