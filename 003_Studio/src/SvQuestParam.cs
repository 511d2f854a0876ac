//　クエストの全パラメータ
// クエストのメインで使われるクラス
public class SvQuestAllData {
	public int quest_id;                       // クエストのID
	public int time_left;                      // クエストの残り時間
	public int has_expiration;                  // クエストに受け取り期限があるかどうかのフラグ
	public long expiration_time;               // クエストの受け取り期限
	/// <summary>
	/// 1 from acceptance until clearing.
	/// </summary>
	public int is_accepted;                    // クエストを受けた直後(受け取り開始後、達成前)ならば 1 が入る
	/// <summary>
	/// 1 when the allow check passed on acceptance and the quest can now be finished.
	/// </summary>
	public int is_cleared;                     // クエストを受けるときallowをチェックし、受けたのちに終了できる状態にあったならば 1 が入る
	public int is_new;                         // 強調表示
	public int best_point;                     // クエストの最高獲得ポイント
	public string[] general_text; 					// 艦隊選択画面でここに表示する文章
	public int open_user_id;
}

//result 配列の要素
//  0-1追加
public class SvQuestResultData {
	public int win_gold;            // 獲得ゴールド
	public int win_food;            // 獲得フード
	public int win_cp;               // クリスタル獲得数
	/// <summary>
	/// Extra CP given for a three-star clear, on top of win_cp.
	/// </summary>
	public int win_3Star_cp;         // 3star獲得時追加クリスタル
	public int[] win_ship_list;             // 獲得した船のマスターIDのリスト
	public int win_landmark;        // 戦果ランドマーク
	public int take_gold;           // おそらく戦闘獲得resourceからの追加ゴールド
	public int take_food;           // 戦闘で獲得したリソースの追加フード
	/// <summary>
	/// Used to switch the quest effect when a new character is obtained.
	/// </summary>
	public int awakening_personal_id; // 新キャラを取得した時にそのキャラのクエストコードの演出の切り替えに使っている
	public SvItemData[] guild_cmd_reward; // ギルドコマンド報酬
	public SvAchievement hardModeAchv; // 突撃モードの実績の部分らしい
	public string event_effect_msg; // 一番上のメッセージを出す
	public SvQuestRewardData[] rewards; // 戦利品
	public SvQuestRewardCrewData[] crews; // 戦利クルーのリスト
}

// 戦利品情報データを新たに増やします
//  0-1追加
public class SvQuestRewardData {
	public SvItemData reward_data;         // 報酬の基本アイテムはコレ
	/// <summary>
	/// 0 means a chance reward and 1 means a fixed reward.
	/// </summary>
	public int is_fixed;                   // 固定報酬かどうか  {0: 確率報酬, 1: 固定報酬}
}

// 戦利クルー情報データを新たに増やします
//  クルーのIDリスト
public class SvQuestRewardCrewData {
	public long crew_id;               // クルーのID
	public int is_fixed;                // 固定報酬かどうか  {0: 確率報酬, 1: 固定報酬}
}

// 勝利条件
public class SvVictoryCondition {
	public int cond_tgt;                // 条件の対象
	public int ship_index;              // 船のインデックス
	public int tgt_index;               // 対象のインデックス
}
