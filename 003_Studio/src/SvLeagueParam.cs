//20：PvP/GAリーグの追加処理

//パラメータ：ここから
public class SvLeagueRankingPlayer {
	public int user_id;       // ユーザID
	public string name;        // プレイヤー名
	public int level;         // プレイヤーレベル
	public int rank;          // 順位
	public int point;         // 今日得たポイント
	
	public int hero_id;       // 提督のID
	public int hero_rarity;   // 提督のレアリティ
	public int hero_level;    // 提督のレベル
	public int hero_awakening;// 提督の見た目バージョン
	public int hero_job_level;// 提督のジョブレベル
	/// <summary>
	/// Values 3 and 4 exist only here; SvUserLeagueData lists codes 0 to 2.
	/// </summary>
	public int rank_status;   // ランク変動ステータス {0: 変動なし, 1: 昇格, 2: 降格, 3: 上位入賞: 4: 下位落ち}
}

//リーグ結果報酬
public class SvLeagueRankingReward {
	public int start_rank;        // 報酬条件（何位から）
	public int end_rank;          // 報酬条件（何位まで）
	public int end_rank_point;    // 報酬条件（ボーダー値）
	public SvItemData[] items;  // 報酬リスト
}

/// <summary>
/// A player's standing in one league.
/// </summary>
public class SvUserLeagueData {
	public int term_id;       // リーグ期間
	public int league_id;     // ユーザーが所属するリーグ
	public string block_name;  // ブロック名
	public int rank;          // 順位
	public int point;         // 獲得ポイント
	/// <summary>
	/// Measured from the start of the league, not from the previous day.
	/// </summary>
	public int rankup_point;  // リーグ開始からくらべた獲得ポイント差
	public int check_result;   // 昇進降格結果を確認したかどうかのフラグ
	public int open_state;    // PVPかギルチェの解禁状態
	public int capacity;      // 在籍数
	public int rank_status;   // ランク変動ステータス {0: 変動なし, 1: 昇格, 2: 降格}
}


/// <summary>
/// One league term and the user's place in it.
/// </summary>
public class SvLeagueTerm {
	public int term_id;                // リーグのtermId
	public string name;                 // リーグの名前。GvGの場合は参加GvGグループ名を出す
	public int[] leagues;              // リーグのリスト
	public long reward_grant_time;  // 報酬付与日時
	public SvUserLeagueData league_data; // ユーザーのリーグ情報
}

public class SvLeagueReplayLog {              //戦闘リストで渡されたログをリプレイ出来る
	public long log_id;                    // ログ唯一のID
	/// <summary>
	/// 0 when no replay command exists, because older commands expire and cause errors.
	/// </summary>
	public int can_replay;                 // １の時はリプレイ可能。リプレイコマンドが存在しない時は0を指定する(cmdは古いものから失効するとエラー)
	public long battle_date;               // リーグ対戦日時。data_headで返却されるserver_timeと、ローカル時間を比較して表示。
	public SvLeagueReplayLogPlayer atk_player; // 攻撃の一般提督
	public SvLeagueReplayLogPlayer def_player; // 防衛の一般提督
	/// <summary>
	/// PvP uses a single log, while GA is split into rounds.
	/// </summary>
	public SvPvPReplayLogData pvp_log;      // 通常のPvPで使われるリプレイのコマンドをここに
	public SvGARoundLogData[] ga_log;       // GAのリプレイのコマンド
}

/// <summary>
/// リーグ戦のリプレイに表示するプレイヤー情報
/// </summary>
public class SvLeagueReplayLogPlayer { 
	public int user_id;                    // ユーザーID
	public string name;                     // 名前
	public int level;                      // 提督のレベル
	/// <summary>
	/// 1 is a win and 0 is a loss.
	/// </summary>
	public int is_win;                     // 1:勝利, 0:敗北
	public int rank;                       // ランク
}


// リーグ戦の終了データ
public class SvLeagueResult{
	public SvUserLeagueData before; // 自分のそれまでの成績
	public SvUserLeagueData after; // 今日獲得した成績
	public SvLeagueRankingReward reward; // 報酬データ
	public long start; // リーグ開始時間
	public long end; // リーグ終了時間
}


public class SvLeagueMenu{
	public int open_state;    // 解禁状態
	public SvUserLeagueData league; // リーグの情報
	public string caption; // 見出し
	public int rank_up_num; // 昇格人数
	public int rank_down_num; // 降格人数
}
