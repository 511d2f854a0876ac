using System;
//ユーザーデータ解析のメインクラス

public class UserData {
	public SvShipAllData[] ships;//船データ	SvShipAllData[]
	public SvQuestAllData[] quests;			//Questの情報			SvQuestAllData[]
	public SvSoldierTeamObj[] soldiers; //ユーザーの司令部にいる一般提督のリスト	SvSoldierTeamObj[]
	public SvShipObjectOne[] shipObjs;			//船の施設のデータリスト	SvShipObjectParam
	public SvUserParam param;				//ユーザーのパラメータ解析したもの		SvUserParam
	/// <summary>
	/// Sea areas that have not yet been read.
	/// </summary>
	public int[] areas;//   既読になっていない海域エリア定義リスト配列
	public SvProductAllData[] products;		//Productのリスト	SvProductAllData[]
	public SvUnlockData[] unlocks;		//Unlockのリスト	SvUnlockData[]
	public SvLandmarkAllData[] landmarks;		//Landmarkのリスト	SvLandmarkAllData[]
	public SvItemData[] items;		//items		SvItemData[]
	public SvFriendProfileData[] friends;		//フレンドのリスト	SvFriendProfileData[]
	public SvFriendSummaryData friend;		//フレンドのサマリー情報 	SvFriendSummaryData
    /// <summary>
    /// Notification flags packed into an int, so test them as bits.
    /// </summary>
    public int new_badge_flags;            // 新着通知フラグ(解析完了)
    public SvUserCP cp;                        // CPの情報
    public SvExpedition expedition;            // 遠征情報を取得
    public SvCampaignData[] campaign;             // 開催中のキャンペーン情報
    /// <summary>
    /// The fleets available for sortie.
    /// </summary>
    public SvDeckData[] decks;                 // 出撃可能艦隊（Boost編成）
    public SvUserCpShopOfferItem[] offers;             // 開催中のCPオファー情報
    public SvUserCurrentRanking[] ranking;               // ランキング情報
    /// <summary>
    /// The login bonus flag and the special login bonus flag are kept separate.
    /// </summary>
    public int login_bonus;                    // ログインボーナスフラグ
    public int special_login_bonus;            // 特別ログインボーナスフラグ
    public int has_login_drama;                // ログインドラマ表示フラグ
    public SvRespMsg msg;                                // ゲーム内メッセージ
    public SvUserRentalInfo[] rentalInfo;                // レンタル情報
    /// <summary>
    /// Up to two GvG defence decks for each location, selected by index.
    /// </summary>
    public SvGvGDefenseDeckListData[] gvg_decks;               // GvGの防衛艦隊
    public SvUserLeagueData pvp;								// PvPリーグの情報
    public SvUserLeagueData ga;								// GAリーグの情報
    /// <summary>
    /// The status message for GvG.
    /// </summary>
    public SvGvGPublicityData gvg_pub;						// GvGの状況メッセージ
}

/// <summary>
/// Rental hero details used for display.
/// </summary>
public class SvUserRentalInfo {
	public string title;                        // データタイトル
	public string context;                      // 本文
	public int hero_id;                       // 英傑のID
	public int rarity;                        // 提督のレアリティ
    public int job_level;                     // 提督のジョブレベル
    public int awakening_type;               // 英傑の目覚めた時のバージョン
}

// メッセージ
public class SvRespMsg{
    public byte r;             // R
    public byte g;             // G
    public byte b;             // B
    /// <summary>
    /// Records whether the message is shown as a dialog.
    /// </summary>
    public int is_dialog;       // ダイアログ表示記録
    public string str;         // String
}

// SvProductParam
public class SvProductAllData{
    public long user_product_id; // プロダクトの特有のID
    public int type; // Productの基本情報でザックリした情報が入っている FOOD_MAXがMaxだったら使えるらしい
    public int max; // 最大値
    public long max_time; // 最大になる日時
    public int value; // 現在値
    /// <summary>
    /// For example, a producer with value 100, max 400 and per_hour 50 is full after 6 hours.
    /// </summary>
    public int per_hour; // 1時間あたりの回復量
}

/// <summary>
/// An item the user has unlocked.
/// </summary>
public class SvUnlockData{
	public int item_id;        //	開放したアイテムのID	int
	public int item_category; //	開放したアイテムのカテゴリ	int
	public string param_0;         // アイテムのIDだけど、これが入っている理由が不明
}


//0-2追加
public class SvLevelupData{
    public int level;                 //- プレイヤーレベル
    public int friend_max;            //- フレンド枠の上限値
    public int stamina_max;           //- スタミナの上限値
    public int friend_max_before;     //- フレンド枠の上限値(増える前の値)
    public int stamina_max_before;    //- スタミナの上限値(増える前の値)
}

/// <summary>
/// A running campaign and its time window.
/// </summary>
public class SvCampaignData{
	public int campaign_id;            // キャンペーンID
	public long start; // 開始時間
	public long end; // 終了時間
	public int is_guild_cmd;         // ギルド指揮キャンペーンフラグ
	/// <summary>
	/// 1 means hidden, and text is then returned empty.
	/// </summary>
	public int is_display;            // 表示の設定(非表示時は1を返却)
	public string text;               // (非表示時は空の値を返却)
	public int type;                  // キャンペーンのタイプ
	/// <summary>
	/// Extra values for the campaign whose meaning depends on type.
	/// </summary>
	public int param1;                // キャンペーン追加情報1
	public int param2;                // キャンペーン追加情報2
	public int param3;                // キャンペーン追加情報3
	public int param4;                // キャンペーン追加情報4
	public int param5;                // キャンペーン追加情報5
}


//0-2追加
public class SvGameFunctionData{
	public int enable_chat;                     // 001 チャット機能オン(会話モード)                       {0：off，1：on}
	public int enable_invite;                   // 002 招待画面へ遷移                                     {0: 不可, 1: 可能}
	public int enable_store;                    // 003 プレミアムキャラ入手画面へ遷移                     {0：off，1：on}
	public int enable_picture_book;             // 005 英傑データ（画面右下事典アイコン）                 {0：off，1：on}
	public int enable_pvp;                      // 006 PVPの利用                                          {0：off，1：on}
	public int enable_ranking;                  // 007 英傑データ（ランキングアイコン）                   {0：off，1：on}
	public int enable_noah;                     // 008 NOAHの利用                                         {0：off，1：on}
	public int enable_ga;                       // 009 GA機能オン                                         {0：off，1：on}
	public int enable_ga_replay;                // 010 GA再生機能                                         {0：no_replay，1：replay}
	public int enable_ship_physics;             // 011 船に物理挙動処理オン                               {0：off，1：on}
	public int enable_guild;                    // 012 ギルド表示する処理ON。                             {0：off，1：on}
	public int enable_send_cheat_data_ga;       // 013 GAのチートログ送受信（乱数シード含む）             {0: 送受信しない，1: 送受信する}
	public int enable_send_cheat_data_pvp;      // 014 PVPのチートログ送受信（乱数シード含む）            {0: 送受信しない，1: 送受信する}
	public int enable_send_cheat_data_quest;    // 015 クエストのチートログ送受信（乱数シード含む）       {0: 送受信しない，1: 送受信する}
	public int enable_use_post;                 // 016 PostData使用利用フラグ                             {0: 利用しない，1: 利用する}
	public int enable_league_pvp;               // 018 LeagueのPVPランキング利用可否（ランキングボタン）  {0: 利用しない、1: 利用する}
	public int enable_league_ga;                // 019 LeagueのGAランキング利用可否（ランキングボタン）   {0: 利用しない、1: 利用する}
	public int enable_pvp_replay;               // 020 PvPの戦闘ログのリプレイ機能有効化確認フラグ        {0: 利用しない、1: 利用する}
	public int enable_gvg_replay;               // 021 GvGの戦闘ログのリプレイ機能有効化確認フラグ
	public int enable_league_replay_log;        // 022 リーグの戦闘ログ機能有効化確認フラグ
	public int enable_sort_ranking_bottom;      // 023 下位ランキング(下位付近のランキング)の有効フラグ   {0: 利用しない、1: 利用する}
}

/// <summary>
/// 出撃艦隊の情報
/// </summary>
public class SvDeckData{
	public int type;                            // 1     sortie_typeの表記
	public int index;                         // 2     艦隊が保存されているIDの場所
	public SvSortieShipData[] deck;           // 3     出撃艦隊の情報

}

/// <summary>
/// 艦隊の一部の艦隊情報
/// </summary>
public class SvSortieShipData {
	public long ship_id;      // この艦隊情報を保有する船に割り当てられたuserShipId
	public int sortie_index;  // 出撃上の位置（EX:3位の艦隊とかそこら辺）
	public long hero_id;      // 指定の船に乗せる英傑のID
}

//0-2追加
public class SvUserCpShopOfferItem {              // 0-1追加
	public long uniq_id;                         // 項目別のユニークID
	public int offer_item_id;                   // 商品データのID
	public int offer_id;                        // 商品データのオファーID
	public string product_id;                    // iTunesプロダクトID
	public string img_name;                      // 商品画像名
	public string shop_img_name;                 // shopで最初に出す表示の画像
	public long expire_time;                    // 無料付与の期限
	public string message;                      // 無料付与中のメッセージ
	public string btn_msg;                       // ボタンのメッセージ
	/// <summary>
	/// Set once the grant has been given.
	/// </summary>
	public int confirmed;                       // 付与済フラグ
	/// <summary>
	/// 1 places the offer on home and 2 in the shop.
	/// </summary>
	public int place_id;                        // 表示位置(1->ホーム, 2->ショップ)
}

//0-2追加
public class SvUserCurrentRanking {                        // 0-1追加
	/// <summary>
	/// The id ranges keep the modes apart: 1 and 2 are PvP, and 10 to 12 are the GvG locations.
	/// </summary>
	public int id; 		// PVP:{1: PVPランキング,2: PVPデコマスランキング} GvG:{10: 第1陣地,11: 第2陣地,12: 第3陣地}
	public int rank;                         // ランキング順位
	public int point;                        // 直近のランキング更新ポイント
}


//パラメータ：ここから


//0-2追加
public class SvUserParam {
	public string name;                           // ユーザ名  string
	public int gold;                          // 金  int
	public int level;                         // レベル  int
	public int exp;                           // 経験値  int
	public int food;                          // 食料  int
	public int deco_point;                    // デココレクションポイント  int
	public int free_gacha_point;              // 無料ガシャポイント  int
    public int peridot_point;
	public int travel_point;                  // トラベルポイント  int
	public int stamina;                       // 現在のスタミナ  int
	public int stamina_max;                   // スタミナの最大値  int
	/// <summary>
	/// The time at which stamina is full; stamina_recovery_sec sets the regeneration rate.
	/// </summary>
	public long stamina_max_time;             // スタミナが最大になる日時  int
	public int stamina_recovery_sec;          // スタミナの回復速度  int
	public int pvp_cost;                      // PVPのコスト  int
	public int pvp_cost_max;                  // PVPのコストの最大値  int
	/// <summary>
	/// The time at which PvP cost is full again.
	/// </summary>
	public long pvp_cost_max_time;            // PVPのコストの回復が最大になる日時  int
	public int pvp_cost_recovery_sec;         // PVPのコストの回復速度  int
	public int ga_cost;                       // GAのコスト  int
	public int ga_cost_max;                   // GAのコストの最大値  int
	public long ga_cost_max_time;             // GAのコストの回復が最大になる日時  int
	public int ga_cost_recovery_sec;          // GAのコストの回復速度  int
	public int food_max;                      // 食料の所持上限  int
	public int gold_max;                      // 金の所持上限  int
	public int hero_max;                      // 提督の所持上限  int
	public int crew_max;                      // クルーの所持上限  int
	public int vip_point;                     // 現在のVIPポイント  int
	/// <summary>
	/// Current VIP points and the lifetime total are kept separately.
	/// </summary>
	public int vip_point_total;               // 累計VIPポイント  int
	public int vip_level;                     // VIPレベル  int
	public int guild_chain_stamina;           // ギルドチェインで消費するスタミナ  int
    public int dockyard_point;                // ドックヤードポイント
}
