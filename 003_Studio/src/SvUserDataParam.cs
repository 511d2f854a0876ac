/// ココカラサーバパラメータ
///=======================

// ユーザーのメインPvPランキング
public class SvRankingPlayer {
	public int user_id;               // ランク内のプレイヤーのID
	public string name;               // プレイヤー名
	public int level;                 // プレイヤーレベル
	public int point;                 // ランキングのポイント
	public long last_attack_time;     // PvPの最後の攻撃した時間
	public long time;                 // 日時
	public int rank;                  // 順位
	public int hero_id;               // ランク提督のヒーローID
	public int hero_rarity;           // ランク提督のヒーローレアリティ
	public int hero_level;            // ランク提督のヒーローレベル
	public int hero_awakening;        // ヒーローのバージョン
	/// <summary>
	/// Each ranked player carries two SvUserLeagueData objects, one for PvP and one for GA, and
	/// either is null if never assigned.
	/// </summary>
	public SvUserLeagueData pvp; // PvPリーグ情報
	public SvUserLeagueData ga;  // GAリーグ情報
	public int hero_job_level; //ヒーローのジョブレベル
}
//  29-1追加 報酬情報格納用クラス
public class SvRankingReward{
	/// <summary>
	/// The two ranks mark a from-to range, so 1 and 10 covers places one through ten.
	/// </summary>
	public int start_rank;              // 報酬対象のランキング（何位から）
	public int end_rank;                // 報酬対象のランキング（何位まで）
	public SvItemData[] items;        // プレゼントで貰える内容
}

/// <summary>
/// Pairs a user id with that user's fleet, stored as an array of SvShipAllData.
/// </summary>
public class SvPvPParty {
	public int user_id; // ユーザーID
	public SvShipAllData[] party; // SvShipAllData
}

/// <summary>
/// Guild version of SvRankingPlayer with the same point, time, rank and hero fields, but keyed by
/// guild_id and with no league data.
/// </summary>
public class SvRankingGuild {
    public int guild_id;
    public string name;
    public int level;
    public int point;
    public long time;
    public int rank;
    public int hero_id;
    public int hero_rarity;
    public int hero_level;
    public int hero_awakening;
};
