/// <summary>
///  ギルドのメインとなるクラス
/// </summary>
public class SvGuildData{
	public int guild_id; // ギルドでのID
	public SvGuildHeader guild_header; // ギルドのスコア情報。常に固定で変更はなし
	public SvGuildProfile guild_profile; // ギルドの名前やらコメントやら。ギルド管理画面から変更可能。登録時と加入申請時もこれ
	public SvGuildMember[] guild_member; // ギルドメンバーのリスト
	public int guild_status; // 現状のギルドのステータス
	public int[] event_list; // ギルドのイベント情報。多分貢献度の表示とかそういうの。
	/// <summary>
	/// The user ids of people whose join requests are still waiting; the list may be empty.
	/// </summary>
	public int[] sent_user_ids; // ギルド申請中の人のリスト。承諾画面で申請を上げて来た人のユーザーID
	public long uniq_hero_id; // システムギルドのイベントで一緒に公開される一個目のヒーローを表示するデータ
	public long uniq_ship_id; // 二つ目のやつ。
}

// ギルド管理画面に概出してくる固定値
// 基本クライアントもこれを使いまわす
// トップページ上部表示もこれを使えば可能
public class SvGuildHeader{
	public long create_time;
	/// <summary>
	/// Three point totals are held side by side: all-time, current term, and current.
	/// </summary>
	public long total_guild_point;
	public long term_guild_point;
	public long guild_point;
	public int member_num;
	public int max_member_num;
	public int guild_level;
	public long last_access_time;
	public int guild_chain_point;
}

// ギルド管理画面から変更できるギルドの各項目
public class SvGuildProfile{
	public string guild_name; // ギルド名
	public int leader_user_id; // ギルドマスターのユーザーID
	public int attribute; //ギルド属性 たぶん使われていません
	/// <summary>
	/// Players whose level is below this value cannot join.
	/// </summary>
	public int level_condition; //ギルドレベル未満は参加不可
	/// <summary>
	/// The number of days a new member has to wait after joining before they can take part.
	/// </summary>
	public int rookie_condition; //ギルド加入後から指定の日を過ぎないと参加不可
	public int approve_status; // ギルドの承認どうするか
	public string comment; //ギルドの説明
	public string dictate_comment;
}

// ギルドのメンバーを表示する時に使われる奴
public class SvGuildMember{
	public int guild_id;
	public int user_id;
	public int hero_id;
	public int ship_id;
	public string user_name;
	public int user_level;
	public int hero_level;
	public int hero_rarity;
	public int hero_awakening_type;
	public int hero_job_level;
	public int ship_level;
	public long total_guild_point;
	public long term_guild_point;
	public long guild_point;
	public int decoration_point;
	public int peridot_point;
	public int travel_point;
	public int decoration_rank;
	public int peridot_rank;
	public int travel_rank;
	public string comment;
	public int present_status;
	public int todays_chat_gain_num;
	public int roll_status;
	public long last_access_time;
	public int hero_power;
	public int ship_power;
	public int guild_chain_point;
	/// <summary>
	/// Current GvG stamina, which is read against gvg_stamina_max on the next line.
	/// </summary>
	public int gvg_stamina;
	public int gvg_stamina_max;
	public int gvg_defense_deck_count;
	/// <summary>
	/// League standing for PvP, with the GA standing in the field after it.
	/// </summary>
	public SvUserLeagueData pvp;
	public SvUserLeagueData ga;
}

/// <summary>
/// One guild search hit, which carries a single member row instead of the full member list.
/// </summary>
public class SvGuildSearchResult{
	public int guild_id;
	public SvGuildHeader guild_header; // SvGuildHeader
	public SvGuildProfile guild_profile; // SvGuildProfile
	public SvGuildMember guild_member; // SvGuildMember
	public int guild_status;
}


/// <summary>
/// One guild shop line. The times are held in long fields, and buy_count sits alongside
/// stock_count.
/// </summary>
public class SvGuildShopItem{
	public int lineup_id;
	public SvItemData item;
	public int point_type;
	public int price;
	public int buy_count;
	public int stock_count;
	public int priority;
	public long tm_restock;
	public long term_start;
	public long term_end;
	public int is_feature;

	/// <summary>
	/// 0 means the item can be bought and 1 means it cannot; the reason shown to the player is in
	/// invalid_msg.
	/// </summary>
	public int invalid; // ショップ追加 0:購入可,1:購入不可
	public string invalid_msg; // ショップ追加 購入できない場合のメッセージ
}

/// <summary>
/// A guild command offered for sale, and the campaign it sets off.
/// </summary>
public class SvGuildShopCommand{
	public int command_id;           // Guild Command ID
	public int campaign_id;       // キャンペーンID
	/// <summary>
	/// A float, so a campaign can add a fraction of an hour.
	/// </summary>
	public float affect_hour;       // キャンペーンで追加設定時間
	public string command_name;     // ギルドコマンド名称
	public string command_detail;   // ギルドコマンド詳細
	public int point_type;        // ポイントタイプ
	public int price;             // 価格
	public int buy_count;         // 購入可能回数
	public int stock_count;       // 残り購入回数
	public int priority;          // 表示優先度
	public long tm_restock;      // 再販売までの秒数
	public long term_start;      // 販売開始日時
	public long term_end;       // 販売終了日時
	/// <summary>
	/// 0 means normal and 1 means picked up; no other values are listed.
	/// </summary>
	public int is_feature;       // ピックアップフラグ {0: 通常, 1: ピックアップ}
	public int group_id;          // ギルドコマンドグループID
}

//現在実行中のギルドキャンペーンデータ
//  0-1追加
public class SvGuildCampagin{
	public int campaign_id;               // キャンペーンID
	public int command_id;               // ギルドコマンドID
	public long expire_time;            // キャンペーン終了日時
}

//最近の出来事データ
//  0-1追加
public class SvGuildActiveLog{
	/// <summary>
	/// 1 only for the one special kind of action and 0 otherwise.
	/// </summary>
	public int is_common;       // 普通なら0、根回しの時だけ１
	public long action_time;           // 最近の出来事を発動した日時
	public string action_text;             // テキスト
}

//result_list 配列の要素
public class SvGuildRewardInfo{
	public int rank;      // 順位
	public SvRankingReward reward; // 順位報酬

}

/// <summary>
/// ギルドチェインで使う攻撃準備の時の情報
/// </summary>
public class SvGuildChainSaveData
{
	/// <summary>
	/// The enemy's ship HP and hero state are kept when preparing an attack, so that the battle
	/// starts from the saved values.
	/// </summary>
	public SvSaveShip[] enemy_ships;  //対戦相手の船
	public SvSaveHero[] enemy_heroes;  //対戦相手のヒーロー
}

/// <summary>
/// ギルドチェイン終了時のレスポンス
/// </summary>
public class SvGuildChainQuestResultData
{
	/// <summary>
	/// Chain points gained in this quest alone, not the running total.
	/// </summary>
	public int guild_chain_point; //今回のクエストで取得した安定度
}


/// <summary>
/// ギルドチェイン戦メンバーの戦闘ログ情報
/// </summary>
public class SvGuildChainBattleLog
{
	/// <summary>
	/// Log id for one chain attack, numbered per round.
	/// </summary>
	public long attack_log_id; //攻撃対戦ログID
	public int round; //何回目の戦闘か
	public string name; //ユーザー名
	public int user_id; //そのユーザーのID
	public int level; //ユーザーのレベル
	public int rank_point; //そのユーザーのランクポイント
	public int is_succeed; //勝てたかどうか
	public int hero_id; //ヒーローのID
	public int hero_rarity; //ヒーローのレアリティ
	public int hero_level; //ヒーローのレベル
	public int hero_job_level; //ヒーローのジョブレベル
	public int hero_awakening; //ヒーローのキャラパターン
	public int is_new;
	/// <summary>
	/// Start time of the battle, shown relative to the server_time in the reply head rather than to
	/// the device clock.
	/// </summary>
	public long battle_date; //戦闘を開始した日時。data_headで返却されるserver_timeと、ローカル時間を比較して表示。
	public SvShipAllData[] party; // 自身の部隊情報データ
	public SvShipAllData[] enemy; // 相手の部隊情報データ
}

/// <summary>
/// ギルドチェインボス(ラウンド)情報データ
/// </summary>
public class SvGuildChainRoundData
{
	public int round; //ラウンド数
	/// <summary>
	/// 1 when the round is a boss round and 0 otherwise.
	/// </summary>
	public int is_boss; //ラウンドがボスの場合は1
	public SvShipAllData[] party; //船へのデータ（敵艦隊の情報）
}


/// <summary>
/// GvGチェインで使う攻撃準備の時の情報
/// </summary>
public class SvGvGChainSaveData {
	public SvSaveShip[] enemy_ships;  //対戦相手の船
	public SvSaveHero[] enemy_heroes;  //対戦相手のヒーロー
}

/// <summary>
/// ギルドチェインボス(ラウンド)情報データ
/// </summary>
public class SvGvGChainRoundData
{
	public int round; //ラウンド数
	public SvShipAllData[] party; //船へのデータ（敵艦隊の情報）
}


public class SvGvGDefenseDeckListData {
	public int location_id; // 本拠地のID
	/// <summary>
	/// Only the values 1 and 2 are used as selectors.
	/// </summary>
	public int index; // 防衛艦隊のセレクター１～２
	public SvSortieShipData[] deck; // 艦隊のデータ
}

public class SvGvGDefenseDeckData {
	/// <summary>
	/// The position of this deck in the list of formations.
	/// </summary>
	public int index; // 編成艦隊一覧の何個目か
	public SvSortieShipData[] deck; // 艦隊のデータ
}

public class SvGvGMenberDefenseData{
	public string member_name; // メンバー名
	public SvShipAllData[] deck; // 防衛している艦隊データ
}


public class SvGvGDefender{
	public int user_id;          // 防衛しているユーザーID
	public int guild_id;         // ユーザーのギルドID
	public int location_id;      // 防衛している拠点ID
	/// <summary>
	/// Defenders fight in ascending order: the lowest value fights first and the highest fights
	/// last.
	/// </summary>
	public int order;            // 防衛順　これの最も少ないものが、スタート。もっとも高いものがラストに戦う事になっています。
	public string ship_tex;         // 防衛ユーザーの使用部隊のメイン部隊の旗の画像
	public string sink_tex;          // 防衛ユーザーの使用部隊のメイン部隊の旗（沈没状態）
}


public class SvGvGLocation{
	public int guild_id;             // 所有者のギルドID
	public int location_id;          // 本拠地ＩＤ
	/// <summary>
	/// The two fields below are measured against this maximum.
	/// </summary>
	public int point_max;              // 制圧に最大で必要なポイントの設定値
	public int point_robbed;          // 取得済みの実際の必要ポイント
	public int ship_defeat;          // 撃沈した船の数
	/// <summary>
	/// A combined sink count for the preparation phase and the attack phase.
	/// </summary>
	public int ship_max;              // 防衛準備と攻撃戦の両方の撃沈数の合計(最大値)
	public int bonus_color;          // 本拠地のマス目の中に表示する制圧ポイント
	public string texture;            // 本拠地のマス目の中に表示する本拠地画像のファイル名
	public string name;               // 所有者の名前
	/// <summary>
	/// 1 hides the remaining points and 0 shows them.
	/// </summary>
	public int hide_point; // 残りポイントを秘匿処理する 0:その他,1:秘匿
	/// <summary>
	/// 1 once the location has fallen and 0 before that.
	/// </summary>
	public int is_crush; // 0:陥落していない,1:陥落している
}


public class SvGvgMember{
	public int user_id;              // ユーザーID
	public int guild_id;             // ギルドID
	public string name;               // ユーザー名
	public int stamina_max;          // GvGスタミナの最大値
	/// <summary>
	/// Current GvG stamina, which should be read against stamina_max.
	/// </summary>
	public int stamina_crnt;         // GvGスタミナの現在値
}

public class SvGvGGuild{
	public int guild_id;
	public string guild_name;
	public SvGvGLocation[] locations; // 各プレイヤーと各ギルドＩＤで行われている全ての責め落としの情報を持つデータ
	public SvGvGDefender[] defenders;  // 各ギルドの防衛情報
	public SvGvgMember[] members;
	/// <summary>
	/// Together with point_numerator this makes a ratio. Check for zero before dividing.
	/// </summary>
	public int point_denominator;
	public int point_numerator;
	public int repeat_count;
}

public class SvGvGTermResult{
	/// <summary>
	/// Only set when the related active flag is 1, so any other value should be treated as absent.
	/// </summary>
	public int my_point;             // with_guild_gvg_dataのpoint_numerator.isActiveが１の時だけ取れる
	public int my_point_max;         // with_guild_gvg_dataのpoint_denomintor.isActiveが１の時だけ取れる
	public int my_revival;           // 復活券
	public int en_point;             // 敵の残りポイント
	public int en_point_max;         // 敵のポイントのMAX
	public int en_revival;           // 敵の復活券
	public string en_name;            // 敵の名前
	public string result_info_text;   // GvGの結果（最終日の結果？）
}

//order 1つのユーザが複数の陣地を占領した時、表示順序は1の方が先に表示される
//locations 自分の居る陣地は指定しない
//defenders 結果情報は指定しない
public class SvGvGSeasonResult{
	/// <summary>
	/// There may be more than one entry; every entry after the first is for a location that was
	/// captured.
	/// </summary>
	public SvGvGTermResult[] battle_result;    // battle_result複数存在する可能性あり。2つ目以降は占領された陣地の結果
	public SvItemData[] rewards;       // 報酬
	public int rank;                // ギルドの順位
}


public class SvGvGMap{
	public string defence_map_tex;    // あるか不明
	public string attack_map_tex;     // GvGの背景マップの画像ファイル名
	public string provision_bgm;      // 準備中のBGM
	public string battle_bgm;         // 戦闘中のBGM
	public string result_bgm;         // 結果画面のBGM
}

/// <summary>
/// Entries come newest first, so index 0 is the latest battle.
/// </summary>
public class SvGvgBattleLog{              // 戦闘ログ取得APIの戦果データのリスト（新しい戦闘から順に並ぶ）
	public long log_id;                    // ログ唯一のID
	public int location_id;                // ログ結果が発生した現場のID
	public int round;                      // ラウンド
	public int user_id;                    // 参加者のID
	public string name;                     // 参加者の名前
	public int level;                      // 参加者のプレイヤーレベル（司令部レベル）
	/// <summary>
	/// Final on a win; while a battle is still going, this holds a running figure.
	/// </summary>
	public int total_get_point;            // 勝つと取得できるポイント、戦闘中は途中計算の数値
	public int is_attack;                  // 攻撃かどうか
	public int is_succeed;                 // 成功したかどうか
	public int hero_id;                    // 参加者のヒーローID
	public int hero_rarity;                // 参加者のヒーローのレアリティ
	public int hero_level;                 // 参加者のヒーローのレベル
	public int hero_job_level;             // 参加者のヒーローのjob_level
	public int hero_awakening;             // ランクアップした時の英雄のバージョン
	public int is_new;                     // 新鮮なログですか
	public long battle_date;               // 戦闘を開始した日時。data_headで返却されるserver_timeと、ローカル時間を比較して表示。
	public SvShipAllData[] party;                      // 自軍の艦隊情報
	public SvShipAllData[] enemy;                      // 敵の艦隊情報
	public string replay_cmd;               // リプレイコマンド
	/// <summary>
	/// Only 1 allows replay; any other value should be treated as not replayable.
	/// </summary>
	public int can_replay;                 // １の時はリプレイ可能
	public string enemy_name;               // 敵の名前
}

public class SvGvgMapUpdate{
	public long uniq_id;   // バトルログID
	public int attack_id;  // 攻撃したユーザーID
	public int defense_guild;    // 防衛された側のギルドID
	public int defense_location_id; // 展開された側のギルドの本拠地ID
	/// <summary>
	/// How many times the user has joined the front line.
	/// </summary>
	public int round_id;     // ユーザーの戦線参加回数
	public int get_point;    // 攻撃して取れるポイント
	public int is_succeeded; // 攻めが成功したかどうか
	public string attacker_name;  // 攻撃したユーザーの名前
	public int attacker_user_id;  // 攻撃したユーザーのID
	public int attacker_hero_id;  // 攻撃したユーザーのヒーローID
	public int attacker_hero_aw;  // ヒーローのバージョン
	public int attacker_roll;     // マップの掲示板に表示されるのは何のログか
	public string defender_name;  // 防衛された側の名前
}

public class SvGvGPublicityData {
	/// <summary>
	/// -1 means before preparation starts and 0 means in progress.
	/// </summary>
	public int phase_id; // GvGのフェーズ -1で準備開始前 0で開始中
	public string gvg_msg; // 上部にバナーで表示してくるメッセージ -1以下であった場合はGvGバナーは表示しない
}
