/// <summary>
/// レスポンスコード.
/// </summary>
public class ResCode
{
	/**
	 * Common SVCM CL
	 */

	/// <summary>
	/// 不正な引数エラー
	/// </summary>
	public const int ILLEGAL_ARGUMENT = 10000;

	/// <summary>
	/// CP不足
	/// </summary>
	public const int LESS_CP = 10100;
	/// <summary>
	/// ゴールド不足
	/// </summary>
	public const int LESS_GOLD = 10101;
	/// <summary>
	/// スタミナ不足
	/// </summary>
	public const int LESS_STAMINA = 10102;
	/// <summary>
	/// ペリドポイント不足
	/// </summary>
	public const int LESS_VIP_POINT = 10104;

	/// <summary>
	/// ユーザー名不正
	/// </summary>
	public const int INVALID_USER_NAME = 10200;


	/// <summary>
	/// Codes in the 10000s are common errors; the thousands digit groups the other codes by
	/// feature, such as 20000 for friends and 50000 for the shop.
	/// </summary>
	public const int ERR_USER_INVALID_COMMENT = 10201; // ユーザーコメント不正

	////////////////////

	/**
	 * Friends
	 */

	/// <summary>
	/// 既に申請済みエラー
	/// </summary>
	public const int FRIEND_ALREADY_REGISTED = 20000;
	/// <summary>
	/// 自分宛エラー
	/// </summary>
	public const int FRIEND_REQUEST_SELF = 20001;
	/// <summary>
	/// 申請上限エラー
	/// </summary>
	public const int FRIEND_OFFER_MAX_OVER = 20002;
	/// <summary>
	/// 申請が無い場合エラー
	/// </summary>
	public const int FRIEND_REQUEST_NOT_FOUND = 20003;
	/// <summary>
	/// 自分が上限の場合エラー
	/// </summary>
	public const int FRIEND_MAX_OVER = 20004;
	/// <summary>
	/// 相手が上限の場合エラー
	/// </summary>
	public const int FRIEND_TARGET_MAX_OVER = 20005;
	/// <summary>
	/// 削除対象のフレンドがいない場合エラー
	/// </summary>
	public const int FRIEND_NOT_FOUND = 20006;

	////////////////////

	/**
	 * Shop
	 */

	/// <summary>
	/// 指定したカタログが存在しない場合のエラー
	/// </summary>
	public const int SHOP_CATALOG_NOT_FOUND = 50000;
	/// <summary>
	/// 限定商品の購入制限数になった場合の
	/// </summary>
	public const int SHOP_CATALOG_LIMIT_OVER = 50001;
	/// <summary>
	/// 購入回数制限数になった場合のエラー
	/// </summary>
	public const int SHOP_CATALOG_BUY_LIMIT_OVER = 50002;


	/// <summary>
	/// CP不正
	/// </summary>
	public const int CP_ERROR = 50201;
	/// <summary>
	/// CP要求不正
	/// </summary>
	public const int CP_ADD_BUY = 50202;
	/// <summary>
	/// CP要求不正
	/// </summary>
	public const int CP_ADD_FREE_IMM = 50203;
	/// <summary>
	/// CP要求不正
	/// </summary>
	public const int CP_ADD_FREE_REQ = 50204;
	/// <summary>
	/// CP要求不正
	/// </summary>
	public const int CP_ADD_COVER_REQ = 50205;
	/// <summary>
	/// CP要求不正
	/// </summary>
	public const int CP_ADD_EXEC = 50206;
	/// <summary>
	/// CP超過
	/// </summary>
	public const int CP_ADD_OVER_LIMIT = 50207;
	/// <summary>
	/// 年齢制限
	/// </summary>
	public const int CP_ADD_NEED_AGE = 50208;

	/// <summary>
	/// 既に購入済み
	/// </summary>
	public const int CP_OFFER_ALREADY_PURCHASE = 503001;

	////////////////////

	/// <summary>
	/// サーバー(ATOM)接続エラー
	/// </summary>
	public const int ATOM_SERVER_CONNECTION_ERROR = 107000;

	/// <summary>
	/// サーバー(ATOM)パラメーター不正エラー
	/// </summary>
	public const int ATOM_SERVER_PARAMETER_NG = 107001;

	////////////////////

	/// <summary>
	/// Reward内部エラー
	/// </summary>
	public const int ATOM_REWARD_INTERNAL_ERROR = 107010;
	/// <summary>
	/// Rewardギフトボックスがいっぱい
	/// </summary>
	public const int ATOM_REWARD_GIFTBOX_FULL = 107011;

	////////////////////

	/// <summary>
	/// Reward二重進呈エラー(AtomId=107020のRPC)
	/// </summary>
	public const int ATOM_REWARD_PREINST_DOUBLE = 107020;
	/// <summary>
	/// Reward事前登録者プレゼント対象者条件不満足エラー(AtomId=107020)
	/// </summary>
	public const int ATOM_REWARD_PREINST_NO_REWARD = 107021;

	////////////////////

	/// <summary>
	/// Reward二重進呈エラー(AtomId=107030のRPC)
	/// </summary>
	public const int ATOM_REWARD_CAMP_DOUBLE = 107030;
	/// <summary>
	/// Reward事前登録者プレゼント対象者条件不満足エラー(AtomId=107030)
	/// </summary>
	public const int ATOM_REWARD_CAMP_NO_REWARD = 107031;
	/// <summary>
	/// Rewardキャンペーン上限到達(同時にご招待に達した場合)
	/// </summary>
	public const int ATOM_REWARD_CAMP_MAX_REACHED = 107032;

	////////////////////

	/// <summary>
	/// Reward自分を招待しようとした場合のエラー
	/// </summary>
	public const int ATOM_REWARD_INVITE_MYSELF = 107040;

	/// <summary>
	/// Reward指定したUUIDを招待してるがまだ未受諾の場合
	/// </summary>
	public const int ATOM_REWARD_INVITE_ALREADY_INVITED = 107041;

	/// <summary>
	/// Reward指定したUUIDにすでに招待されてる場合
	/// </summary>
	public const int ATOM_REWARD_INVITE_EACH_OTHER = 107042;

	/// <summary>
	/// Rewardアプリをインストスールしていないユーザへの招待紐付き時にAtom未登録だった場合
	/// </summary>
	public const int ATOM_REWARD_INVITE_INVITER_NOT_EXIST = 107043;

	/// <summary>
	/// Reward招待人数が上限に達した場合
	/// </summary>
	public const int ATOM_REWARD_INVITE_MAX = 107044;

	////////////////////

	/// <summary>
	/// 入力エラー
	/// </summary>
	public const int PARAMETER = 1001;

	/// <summary>
	/// 食料が足らないエラー
	/// </summary>
	public const int LESS_FOOD = 1002;

	/// <summary>
	/// 基礎データが存在しないエラー
	/// </summary>
	public const int BASE_DATA_NOT_EXIST = 1003;

	/// <summary>
	/// ゲームデータが存在しないエラー
	/// </summary>
	public const int DATA_NOT_EXIST = 1004;

	/// <summary>
	/// ゲーム側ユーザーマスターにいないエラー
	/// </summary>
	public const int DATA_NOT_USERS = 1005;

	/// <summary>
	/// 時間切れエラー
	/// </summary>
	public const int EXPIRED = 1006;

	/// <summary>
	/// セッション占有エラー
	/// </summary>
	public const int IS_LOCKED = 1007;

	/// <summary>
	/// CP連動 不正エラー
	/// </summary>
	public const int CP_NOT_MATCH_SVCL = 1008;

	/// <summary>
	/// アイテム不足
	/// </summary>
	public const int LESS_ITEM = 1009;

	/// <summary>
	/// デコポイント不足
	/// </summary>
	public const int LESS_DECORATION_POINT = 1010;

	/// <summary>
	/// 遠洋的幸福エナジー不足
	/// </summary>
	public const int LESS_FREE_GACHA_POINT = 1011;

	/// <summary>
	/// 保有キャラ制限オーバー
	/// </summary>
	public const int HERO_LIMIT_OVER = 1012;

	/// <summary>
	/// 保有仲海制限オーバー
	/// </summary>
	public const int CREW_LIMIT_OVER = 1013;

	/// <summary>
	/// 売却上限数オーバーエラー
	/// </summary>
	public const int SELL_NUM_OVER = 1014;

	/// <summary>
	/// 強制ログアウトエラー
	/// </summary>
	public const int FORCE_RELOGIN = 1015;

	/// <summary>
	/// ペリドポイント不足
	/// </summary>
	public const int LESS_PERIDOT_POINT = 1016;

	/// <summary>
	/// ニャンタレポイント不足
	/// </summary>
	public const int LESS_TRAVEL_POINT = 1017;

	////////////////////

	/// <summary>
	/// クエスト未開放エラー
	/// </summary>
	public const int QUEST_NOT_OPEN = 1101;

	/// <summary>
	/// ループ不可エラー
	/// </summary>
	public const int QUEST_ENABLE_LOOP = 1102;

	/// <summary>
	/// 戦闘終了パラメータNGエラー
	/// </summary>
	public const int QUEST_BATTLE_ALREADY_FINISHED = 1103;

	/// <summary>
	/// バトル終了時に宝箱パラメータNGエラー
	/// </summary>
	public const int QUEST_NEED_TREASURE_BOX = 1104;

	/// <summary>
	/// 遠征リセットできないエラー
	/// </summary>
	public const int QUEST_CANNOT_EXPEDITION_RESET = 1105;

	/// <summary>
	/// クエスト挑戦不可
	/// </summary>
	public const int QUEST_CANNOT_EXECUTE = 1106;
	
	/// <summary>
	/// シェアドクエスト未開放エラー
	/// </summary>
	public const int SHARED_QUEST_NOT_OPEN = 1107;

	////////////////////

	/// <summary>
	/// 船既に居るエラー
	/// </summary>
	public const int SHIP_ALREADY_BUILT = 1201;

	/// <summary>
	/// 船既に建造中エラー
	/// </summary>
	public const int SHIP_ALREADY_BUILDING = 1202;

	/// <summary>
	/// 船が無く購入しようとした場合エラー
	/// </summary>
	public const int SHIP_NOT_BUILDING = 1203;

	////////////////////

	/// <summary>
	/// 船オブジェクト既に居るエラー
	/// </summary>
	public const int SHIP_OBJ_ALREADY_BUILT = 1301;

	/// <summary>
	/// 船オブジェクト既に建造中エラー
	/// </summary>
	public const int SHIP_OBJ_ALREADY_BUILDING = 1302;

	/// <summary>
	/// 船オブジェクトが無く購入しようとした場合エラー
	/// </summary>
	public const int SHIP_OBJ_NOT_BUILDING = 1303;

	////////////////////

	/// <summary>
	/// PVPバトル終了チェックエラー
	/// </summary>
	public const int PVP_BATTLE_ALREADY_FINISHED = 1401;

	/// <summary>
	/// PVPバトル情報不正
	/// </summary>
	public const int PVP_BATTLE_WRONG = 1402;

	/// <summary>
	/// PVPバトル情報不正(ゴールド)
	/// </summary>
	public const int PVP_BATTLE_WRONG_GOLD = 1403;

	/// <summary>
	/// PVPバトル情報不正(食糧)
	/// </summary>
	public const int PVP_BATTLE_WRONG_FOOD = 1404;

	/// <summary>
	/// PVPバトル相手不正
	/// </summary>
	public const int PVP_BATTLE_OPPONENT_INVALID = 1405;

	/// <summary>
	/// PVPバトルパラメータNGエラー
	/// </summary>
	public const int PVP_BATTLE_REQUIRE_CONSUME_PVP_COST = 1406;

	////////////////////

	/// <summary>
	/// GAバトル終了チェックエラー
	/// </summary>
	public const int GA_BATTLE_ALREADY_FINISHED = 1451;

	/// <summary>
	/// GAバトル情報不正
	/// </summary>
	public const int GA_BATTLE_WRONG = 1452;

	/// <summary>
	/// GAバトル情報不正(ゴールド)
	/// </summary>
	public const int GA_BATTLE_WRONG_GOLD = 1453;

	/// <summary>
	/// GAバトル情報不正(食糧)
	/// </summary>
	public const int GA_BATTLE_WRONG_FOOD = 1454;

	/// <summary>
	/// GAバトル相手不正
	/// </summary>
	public const int GA_BATTLE_OPPONENT_INVALID = 1455;

	/// <summary>
	/// GAバトルパラメータNGエラー
	/// </summary>
	public const int GA_BATTLE_REQUIRE_CONSUME_GA_COST = 1456;

	/// <summary>
	/// 攻撃デッキの保存がされていなかった時に返す
	/// </summary>
	public const int GA_NO_ATTACK_DECK = 1457;

	/// <summary>
	/// 防衛デッキの保存がされていなかった時に返す
	/// </summary>
	public const int GA_NO_DEFENSE_DECK = 1458;

	////////////////////

	/// <summary>
	/// ガチャBOX空エラー
	/// </summary>
	public const int GACHA_BOX_EMPTY = 1501;

	////////////////////

	public const int AWAKENING_LEVEL_ALREADY_MAX = 1601;    // ユニット覚醒レベル最大で不正エラー
	/// <summary>
	/// Codes from 1601 to 1609 cover awakening, story-progress, evolution, combine and job-change
	/// errors.
	/// </summary>
	public const int COMMU_DRAMA_PROGRESS_NOT_MATCH = 1602; // 会話ドラマ進行度が一致していないエラー

	public const int EVOLUTION_NOT_LEVEL_MAX = 1603;	// 合成ベースをレベル最大まで上げていないエラー
	public const int EVOLUTION_MATERIAL_SAME = 1604;	// 合成ベースと素材が同じエラー
	public const int EVOLUTION_RARITY_NOT_SAME = 1605;	// 合成ベースと素材の星の数が同じではないエラー
	public const int EVOLUTION_RARITY_MAX = 1606;		// 指定したキャラクターの星が5なので合成出来ないエラー
	public const int EVOLUTION_MATERIAL_SHORT = 1607;	// 素材が足らないエラー
	public const int COMBINE_RARITY_NOT_MATCH = 1608;	// コンバインしようとしているアイテムや船の覚醒レベルが一致していないエラー
	public const int JOB_CHANGE_MAX = 1609;	//転職上限到達
	/// <summary>
	/// The 1700 range covers errors for campaigns and premium-shop timing.
	/// </summary>
	public const int CAMPAIGN_EXPIRE = 1701;	// キャンペーンの終了日が過ぎているエラー
	public const int PREMIUM_ITEM_EXPIERD = 1702;	// プレミアショップのアイテムの販売期間が終了している場合のエラー
	public const int PREMIUM_ITEM_RESTOCK_NOT_YET = 1703;	// プレミアショップのアイテムが入荷されていない場合のエラー
	public const int CAMPAIGN_EXPIER_TITLE = 1704;	// 称号のキャンペーン期間外の場合のエラー


	/// <summary>
	/// 友好の輪メンバー最大エラー
	/// </summary>
	public const int FRIEND_MAX = 17001;
	/// <summary>
	/// 送信される新規紐付けリクエスト最大エラー(24時間)
	/// </summary>
	public const int FRIEND_REQUEST_MAX = 17002;
	/// <summary>
	/// 相手の友好の輪メンバー最大の場合エラー
	/// </summary>
	public const int OPPONENT_FRIEND_MAX = 17003;
	/// <summary>
	/// 相手に送られてきている新規紐付けリクエスト最大の場合エラー
	/// </summary>
	public const int OPPONENT_FRIEND_RECEIVABLE_MAX = 17004;
	/// <summary>
	/// 相手が紐付け済みの場合エラー
	/// </summary>
	public const int ALREADY_FRIEND = 17005;
	/// <summary>
	/// 自分が友好の輪一杯でAccept出来ないエラー
	/// </summary>
	public const int CANNOT_FRIEND_ACCEPT = 17006;
	/// <summary>
	/// Denyの500件エラー発生時エラー
	/// </summary>
	public const int CANNOT_FRIEND_DENY = 17007;
	/// <summary>
	/// 検索対象ユーザーID未入力エラー
	/// </summary>
	public const int CANNOT_FIND_FRIEND = 17008;

	/// <summary>
	/// 対象ユーザーが自分自身だった場合のエラー
	/// </summary>
	public const int CANNOT_REQUEST_MYSELF = 17009;

	/// <summary>
	/// コンバインベースと素材が同じ場合エラー
	/// </summary>
	public const int COMBINE_SAME_BASE_AND_MATERIAL = 18001;

	/// <summary>
	/// コンバインした仲海がリーダーで使用できないエラー
	/// </summary>
	public const int COMBINE_LEADER_CAN_NOT_USE_MATERIAL = 18002;

	/// <summary>
	/// This code signals a state, not a failure, so handlers must not treat it as an error.
	/// </summary>
	public const int SCOUT_AUTO_REFRESHABLE = 19001; // スカウト画面でオートリフレッシュが可能 ※エラーではない

	/// <summary>
	/// ガチャのDrawLotを取得出来なかった場合
	/// </summary>
	public const int FATAL_GACHA_LOT_FAILED = -201;

	/// <summary>
	/// ガチャ処理内で作成するListMapの構造不正
	/// </summary>
	public const int FATAL_INVALID_LIST_MAP = -202;

	/// <summary>
	/// ガチャ結果配列の不正
	/// </summary>
	public const int FATAL_INVALID_CARD_ARRAY = -203;
	
	/// <summary>
	/// ガチャ種別が不正
	/// </summary>
	public const int FATAL_INVALID_TYPE = -204;

	/// <summary>
	/// ガチャのIDが不正
	/// </summary>
	public const int FATAL_INVALID_GACHA_ID = -205;


	/// <summary>
	/// ガチャ処理全般で発生しうるエラー
	/// </summary>
	public const int GACHA_ERROR = 40000;

	/// <summary>
	/// クリアチケット不足
	/// </summary>
	public const int GACHA_LESS_CLEAR_TICKET = 40003;

	/// <summary>
	/// チケット制のガチャで割引の場合ゴールドがはいっているエラー
	/// </summary>
	public const int GACHA_TICKET_ONLY = 40011;
	
	/// <summary>
	/// 前回の連続抽選で抽選した回数が、連続抽選した回数で指定した回数未満である場合
	/// </summary>
	public const int GACHA_CONTINUOUS_DISCOUNT_FINISH = 40013;


	/// <summary>
	/// 40014 and 40015 continue the gacha range that starts at 40000.
	/// </summary>
	public const int GACHA_LIMIT_COUNT_OVER	= 40014;	// 抽選回数が上限を超えていた場合のエラー
	public const int GACHA_FINISH			= 40015;	// ガチャが終了していた場合のエラー


	/**
	 * チャット
	 */

	/// <summary>
	/// 認証エラー
	/// </summary>
	public const int CHAT_AUTH_ERROR = 1801;

	/// <summary>
	/// ルームエラー
	/// </summary>
	public const int CHAT_GROUPROOM_NOT_EXIST = 1802;

	/// <summary>
	/// 既にルームが存在するエラー
	/// </summary>
	public const int CHAT_GROUPROOM_CREATE_ALREADY_EXIST = 1803;

	////////////////////

	// 仲海のリーダー不可エラー
	public const int LEADER_CAN_NOT_DELETE = 1901;
	
	/// <summary>
	/// The 1900 range covers crew leader and job-change restrictions.
	/// </summary>
	public const int UNABLE_JOB_CHANGE = 1902;

	////////////////////

	// プレゼントの期限が過ぎた場合
	public const int PRESENT_EXPIRED = 2001;

	////////////////////
	// ギルド関連エラー
	////////////////////

	public const int GUILD_ALREADY_SENT_USER    	= 2101;	// 同じユーザーにリクエストを送ろうとしている場合のエラー
	/// <summary>
	/// The 2100 range covers guild membership, guild shop and guild command errors.
	/// </summary>
	public const int GUILD_ALREADY_SENT_MAX     	= 2102;	// 24時間に送信できるリクエスト数が上限に達した場合
	public const int GUILD_DUPLICATE_CREATION		= 2103;	// ギルド作成を重複して行おうとした場合のエラー
	public const int GUILD_LEVEL_CONDITION_ERROR	= 2104;	// ギルド作成レベル条件不足
	public const int GUILD_NAME_MAX_LENGTH_OVER		= 2105;	// ギルド名が上限文字数オーバー
	public const int GUILD_COMMENT_MAX_LENGTH_OVER	= 2106;	// コメントが上限文字数オーバー
	public const int GUILD_NAME_NG_WORD				= 2107;	// ギルド名にNGワードが含まれている場合のエラー
	public const int GUILD_COMMENT_NG_WORD			= 2108;	// コメントにNGワードが含まれている場合のエラー
	public const int GUILD_PERMISSION_DENIED		= 2109;	// パーミションが誰でもではないのに、ギルド情報更新、脱退、ギルドコマンド命令実行リクエストを送った場合
	public const int GUILD_ITEM_SHOP_RESTOCK_NOT_YET	= 2110;	// プレミアショップのアイテムが入荷されていない場合のエラー
	public const int GUILD_LESS_MY_GUILD_POINT		= 2111;	// ギルド活動ポイント不足の場合のエラー
	public const int GUILD_LESS_GUILD_POINT			= 2112;	// ギルドポイント不足の場合のエラー
	public const int GUILD_SHOP_ITEM_OUT_OF_STOCK	= 2113;	// ギルドショップのアイテムの在庫が無い場合のエラー
	public const int GUILD_SHOP_ITEM_EXPIERD		= 2114;	// ギルドショップのアイテムの販売期間が終了している場合のエラー
	public const int GUILD_SHOP_COMMAND_ALREADY_ACTIVE	= 2115;	// ギルドショップのコマンドが有効の場合のエラー
	public const int GUILD_SHOP_COMMAND_OUT_OF_STOCK	= 2116;	// ギルドショップのコマンドの在庫が無い場合のエラー
	public const int GUILD_SHOP_COMMAND_EXPIERD		= 2117;	// ギルドショップのコマンドの販売期間が終了している場合のエラー
	public const int GUILD_APPROVE_OFF = 2118;				// ギルドマスターが加入申請の自動承認をONにしていない場合のエラー
	public const int GUILD_REQUEST_RECEIVE_MAX = 2119;		// 申請を出されている側が申請を受ける場合にエラー
	public const int GUILD_REQUEST_SEND_MAX = 2120;			// 申請を出す側が申請を行う場合にエラー
	public const int GUILD_MEMBER_MAX = 2121;				// 上限人数エラー
	public const int GUILD_DUPLICATE_REQUEST = 2122;		// 1分間の間に同じ人に申請エラー
	public const int GUILD_REQUEST_OFF = 2123;				// チームの申請がオフの場合のエラー
	public const int GUILD_ALREADY_JOINED = 2124;			// 既にギルド加入状態の場合のエラー
	public const int GUILD_ALREADY_LEFT = 2125;				// 既にギルド脱退状態の場合のエラー
	public const int GUILD_REQUEST_REJECT = 2126;			// システムで拒否された場合のエラー
	public const int GUILD_PERMISSION_DENIED_FORCE_TITLE = 2127; // 強制称号中にも関わらず、称号キャンペーンを再開しようとした場合のエラー
	public const int GUILD_COMMAND_CAMPAIGN_EXPIRE = 2128; // ギルドショップにて購入したコマンドの使用期限外の場合のエラー
	public const int GUILD_DICTATE_COMMENT_MAX_LENGTH_OVER = 2129; // 勅告の文字数が上限を超えている場合のエラー

	/// <summary>
	/// The 2200 range covers the guild chain battle.
	/// </summary>
	public const int GUILD_CHAIN_MULTIPLE_SORTIE	= 2201; // ギルド鎖戦と通常攻略以外に複数では挑戦出来ない場合のエラー
	public const int GUILD_CHAIN_STATUS_CHANGED		= 2202; // 準備中状態の場合に挑戦出来ない場合のエラー
	public const int GUILD_CHAIN_TIME_OVER			= 2203; // 確認時間中の場合に戦闘終了が出来ない場合のエラー
	public const int GUILD_CHAIN_NOT_FOUND			= 2204; // 開催中のギルド鎖戦が取得できなかった場合のエラー
	public const int GUILD_CHAIN_ALL_END			= 2205; // ギルド鎖戦が全部終了した場合のエラー
	public const int GUILD_CHAIN_PERMISSION_DENIED	= 2206; // ギルド鎖戦がパーミション設定により挑戦できない場合のエラー
	public const int GUILD_CHAIN_GUILD_NOT_FOUND	= 2207; // ギルド鎖戦で対戦相手のギルドが見つからなかった場合のエラー

	/// <summary>
	/// The 2300 range covers guild battles.
	/// </summary>
	public const int GVG_MULTIPLE_SORTIE			= 2301; // ギルド合戦と行動ターン以外の行動をしようとした場合のエラー
	public const int GVG_STATUS_CHANGED				= 2302; // 準備中状態の場合に行動出来ない場合のエラー
	public const int GVG_TIME_OVER					= 2303; // 確認時間中の場合に戦闘終了が出来ない場合のエラー
	public const int GVG_EVENT_NOT_FOUND			= 2304; // 開催中のギルド合戦が取得できなかった場合のエラー
	public const int GVG_ALL_END					= 2305; // ギルド合戦が全部終了した場合のエラー
	public const int GVG_PERMISSION_DENIED			= 2306; // ギルド合戦がパーミション設定により挑戦できない場合のエラー
	public const int GVG_GUILD_NOT_FOUND			= 2307; // ギルド合戦で対戦相手のギルドが見つからなかった場合のエラー
	public const int GVG_DEFENSE_DECK_LIMIT			= 2308; // ギルド合戦防衛隊の上限を超えている場合のエラー
	public const int GVG_PHASE_PERMISSION_DENIED	= 2309; // ギルド合戦がフェーズ設定により開催期間外の場合のエラー
	public const int GVG_GUILD_CHANGE				= 2310; // ギルド合戦が変更されていた場合のエラー
	public const int GVG_RIVAL_NOT_FOUND			= 2311; // ギルド合戦で該当の敵がいなかった場合のエラー

	/// <summary>
	/// No resource is granted on 3000; on 3001 the purchase was already delivered, so a retry must
	/// not grant it again.
	/// </summary>
	public const int GOPAY_PURCHASE_PENDING			= 3000; // GOPAYの購入試行時にPending状態だった場合に発生するエラー。リソースは付与されない。 	
	public const int GOPAY_PURCHASE_DELIVERED		= 3001; // GOPAYの購入済みリソースの復旧時にすでにDelivered状態になっていた場合に発生するエラー。
}
