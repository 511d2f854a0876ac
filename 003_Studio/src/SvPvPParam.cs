/// <summary>
/// An opponent and their fleet for a PvP battle.
/// </summary>
public class SvPvPBattleData {
	public SvOpponentParam param;       // 対戦相手の情報
	public SvShipAllData[] ships;         // 対戦相手の艦隊
}

/// <summary>
/// Rank and decoration points set out ahead of the battle for both a win and a loss.
/// </summary>
public class SvPvPPointData {
	public int win_my_rank_point;       // 勝った時のランクポイント
	public int lose_my_rank_point;      // 負けた時のランクポイント
	public int win_my_deco_point;       // 勝った時のデコポ
	public int lose_my_deco_point;      // 負けた時のデコポ
}

//パラメータ：ここから
public class SvOpponentParam {
	public int user_id;         // 対戦するユーザーのID
	public string user_name;     // 名前
	public int level;          // 司令部のレベルだった気がする
	public int gold;           // ゴールド
	public int food;           // フード
}

//リーダーの情報渡してくる奴
public class SvPvPLeaderData {
	public int hero_id;             // リーダーのヒーローID
	public int hero_level;          // リーダーのヒーローのレベル
	public int hero_rarity;         // リーダーのヒーローのレアリティ
	public int hero_awakening;      // リーダーのヒーローの見た目
	public int hero_job_level;      // リーダーのヒーローのジョブレベル
}
// 攻撃部隊情報データが新たに増えます
//  0-1追加
// 防衛部隊情報データが新たに増えます
//  0-1追加
public class SvPvPBattleAttackLog {
	public long attack_log_id;    // 攻撃ログID
	public string name;           // 対戦相手の提督の名前を呼び出す
	public int user_id;           // 対戦相手のIDを呼び出す まだ直接管理では使用していない？
	public int level;             // 司令部のレベルらしい
	public int rank_point;        // ランクポイント
	/// <summary>
	/// A win or loss from the player's own side.
	/// </summary>
	public int is_succeed;        // 自分が勝ったか負けたか
	public int gold;              // 獲得黄金
	public int food;              // 獲得フード
	public int star;              // 獲得スター
	/// <summary>
	/// Shows whether rank_point changed in this battle.
	/// </summary>
	public int rank_point_changed;// ランクが変動しているのかどうか
	public int is_new;            // 新規か見てないログなのか　new! とかいう演出出るやつ
	public long battle_date;      // 戦闘を開始した日時。
	/// <summary>
	/// Only 1 allows replay, which uses replay_cmd.
	/// </summary>
	public int can_replay;        // 0-2追加 再生できる時は１
	public string replay_cmd;     // 0-2追加 リプレイコマンド
	public SvShipAllData[] atk_party;       // 攻撃側の艦隊情報
	public SvShipAllData[] def_party;       // 防衛側の艦隊情報
}

//  0-1追加
public class SvPvPBattleDefenceLog {
	public long defence_log_id;    // 防衛ログID
	public string name;            // 対戦相手の提督の名前を呼び出す
	public int user_id;            // 対戦相手のIDを呼び出す まだ直接管理では使用していない？
	public int level;             // 司令部のレベルらしい
	public int rank_point;         // ランクポイント
	public int is_succeed;         // レイドされて自分が勝ったか負けたか
	public int gold;              // 獲得黄金
	public int food;              // 獲得フード
	public int star;              // 獲得スター
	public int rank_point_changed; // ランクが変動しているのかどうか
	public int is_new;             // 新規か見てないログなのか　new! とかいう演出出るやつ
	public long battle_date;      // 戦闘を開始した日時。
	public int can_replay;        // 0-2追加 再生できる時は１
	public string replay_cmd;     // 0-2追加 リプレイコマンド
	public SvShipAllData[] atk_party;       // 攻撃側の艦隊情報
	public SvShipAllData[] def_party;       // 防衛側の艦隊情報
	/// <summary>
	/// This log carries both kinds of revenge entry, and this field tells them apart.
	/// </summary>
	public int revenge_type;        // 一応仇返しか仇返されかの両方が戦闘ログの中に含まれて来るようだ
}

//result 配列の要素
//  0-1追加
public class SvPvPResultData {
	public int opponent_rank_point_before;      // レイド前の相手のランクポイント
	public int opponent_rank_point;             // レイド後の相手のランクポイント
	public int opponent_rank;                   // 相手の最終ランク
	public int my_deco_point_before;            // レイド前の自分のデコポ
	public int my_deco_point;                   // レイド後の自分のデコポ
	public int my_rank_before;                  // 自分のレイド前のランク
	public int my_rank;                         // 自分のレイド後のランク
	public int my_rank_point_before;            // レイド前の自分のランクポイント
	public int my_rank_point;                   // レイド後の自分のランクポイント
}

// リプレイでは右のユーザーが攻撃側の艦隊情報、左のユーザーが防衛側の艦隊情報を格納すること！
// 艦隊情報はatk_partyとdef_partyに格納すること
public class SvPvPReplayLogData {
	public string replay_cmd;               // リプレイコマンド
	public SvShipAllData[] atk_party;                 // 攻撃側の艦隊情報データ
	public SvShipAllData[] def_party;                 // 防衛側の艦隊情報データ
}
