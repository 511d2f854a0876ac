/// 出撃前にクエスト情報に付加情報を追加する
///サーバーから取得できる艦情報とscript上で設定する情報を併合してLogを作成

/// <summary>
/// HPと編成情報用のデータ
/// </summary>
public class SvExpeditionSaveData
{
	public SvSaveShip[] my_ships;  //自分の船
	public SvSaveHero[] my_heroes;  //自分のヒーロー
	public SvSaveShip[] enemy_ships;  //対戦相手の船
	public SvSaveHero[] enemy_heroes;  //対戦相手のヒーロー
}

/// <summary>
/// 船（自分と敵で共通）
/// </summary>
public class SvSaveShip
{
	public long user_ship_id;  //自分の持っている船のID
	public int[] basic_facility_hp;  //艦の施設のHPリスト
	/// <summary>
	/// HP added by skills is kept apart from base HP.
	/// </summary>
	public int[] add_facility_hp; //（展開！等の特殊なスキルで増えた施設のHPリスト）

}

/// <summary>
/// 英傑（自分と敵で共通）
/// </summary>
public class SvSaveHero
{
	public long user_hero_id;   //自分の雇っている英傑のID
	public int hp;  //HP
	public int skill;  //ゲージ
	public int skill_wait; //スキルの溜まり待機ターン
}

/// <summary>
/// 遠征情報
/// </summary>
public class SvExpedition
{
	/// <summary>
	/// How many resets are left.
	/// </summary>
	public int available_reset_num;  //残りリセット可能回数
}
