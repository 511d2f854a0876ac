using UnityEngine;

/// <summary>
/// Layersのレイヤー番号を管理するスクリプト
/// </summary>
public class LayersDefine {

	/// <summary>
	/// デフォルト = 0
	/// </summary>
	public const int DEFAULT = 0;
	/// <summary>
	/// バトルキャラクタ = 8
	/// </summary>
	public const int BTL_CHARA = 8;
	/// <summary>
	/// バトルキャラのシップ = 9
	/// </summary>
	public const int BTL_SHIP = 9;
	/// <summary>
	/// バトル中に生成される情報を飛ばすオブジェクト = 10
	/// </summary>
	public const int BTL_FLY_OBJ = 10;
	/// <summary>
	/// バトル中あたり判定に関係ないオブジェクト = 11
	/// </summary>
	public const int BTL_NO_COLLISION = 11;
	/// <summary>
	/// バトル海領域のレイヤー = 12
	/// </summary>
	public const int BTL_OCEAN = 12;
	/// <summary>
	/// バトル入力検知用コライダーに使用? = 13
	/// </summary>
	public const int BTL_TAP_AREA = 13;
	/// <summary>
	/// バトル中オブジェクト当たり判定確認用当たり判定 = 14
	/// </summary>
	public const int BTL_SHIP_HIT_COLLISION = 14;
	/// <summary>
	/// バトル中のスキルオブジェクト = 15
	/// </summary>
	public const int BTL_SKILL = 15;
	/// <summary>
	/// バトル中のスキルのやじるし = 16
	/// </summary>
	public const int BTL_SKILL_YAJIRUSI = 16;
	/// <summary>
	/// タップオブジェクト = 17
	/// </summary>
	public const int TAP_OBJECT = 17;
	/// <summary>
	/// UI3D = 18
	/// </summary>
	public const int UI_3D = 18;
	/// <summary>
	/// バトル中の地上スキル = 19
	/// </summary>
	public const int BTL_SKILL_GROUND = 19;
	/// <summary>
	/// ドラマ中UI = 22
	/// </summary>
	public const int UI_DRAMA = 22;
	/// <summary>
	/// システムUI = 23
	/// </summary>
	public const int UI_SYSTEM = 23;
	/// <summary>
	/// ダイアログUI = 24
	/// </summary>
	public const int UI_DIALOG = 24;
	/// <summary>
	/// メインUI = 25
	/// </summary>
	public const int UI_MAIN = 25;
	/// <summary>
	/// エディット中UI = 30
	/// </summary>
	public const int EDIT = 30;

}
