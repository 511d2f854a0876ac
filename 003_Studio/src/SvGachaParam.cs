//実際に提供しているガシャ
public class SvGachaPack {
	public int id; //ガシャID
	public string name; //ガシャ名
	public SvGachaBanner banner; //ガシャバナー名
	/// <summary>
	/// First of the two pull options; each option has its own cost, pull count and consumed item.
	/// </summary>
	public SvGachaState state_1; //ガシャ回す代わりにする情報？ 番号が小さい方に処理が流れていく？
	public SvGachaState state_2;
	/// <summary>
	/// Kept as an int count rather than a flag, so any comparison should treat zero as the off
	/// case.
	/// </summary>
	public int num; //共通演出を入れるかどうかympにしかつかってない
	public string message; //ボタンの中とか
	public string term_message; //バナーの上でお知らせしているリンク
	public int disp_status; //ステータス見せるかどうか
	public int release_area; //ガシャを何区で実装されるか
	public int ticket_num; //チケット保有数
	public int is_ticket_only; //チケット専用のガシャかどうか
	/// <summary>
	/// The value -1 is meaningful here and is not an error, so checks must not assume the field is
	/// only 0 or 1.
	/// </summary>
	public int has_matome; //まとめてボタンがあるかどうか -1は指定しきゅう数が使えない限り無制限になっている
	public int priority; //管理用
	/// <summary>
	/// The type codes are not consecutive, so compare against the listed values and do not treat
	/// them as a range.
	/// </summary>
	public int gacha_type; //5	free	フリーガシャ、10	hero	英雄ガシャ、11	hero_rate_up	英雄ガシャ（確率UP有り)、15	item	アイテムガシャ, 17	mixed 混合ガシャ
	public int tab_type; //タブ
	/// <summary>
	/// Codes 0 to 4 rise from no effect up to the highest-grade effect, in the order given.
	/// </summary>
	public int direction_type; //演出タイプ	0	none	通常	KS	演出無し, 1	usually	通常	UK	通常演出, 2	rare	レア	RA	レア演出, 3	honor1	高級	HO1	高級演出, 4	honor2	最高級	HO2	最高級演出
	/// <summary>
	/// The value -1 means no group, so a valid id must be checked for before any lookup.
	/// </summary>
	public int group_gacha_id; //グループガシャ ID  -1は指定なし
	public int group_enable_id; //開催ガシャID -1は指定なし
	public SvGachaLineup[] lineup_list; //ラインナップリスト
	public string explanation; //詳しくの中身
	public string probability; //LoveKissガシャ用の詳しく
	/// <summary>
	/// A box-gacha state that sits apart from the two pull options above.
	/// </summary>
	public SvGachaBox box_gacha; // BOXガシャ情報
}

//バナー情報
public class SvGachaBanner {
	public int banner_type; //バナータイプ
	public string img_top; //トップの
	public string img_bg;  //背景
	public string img_1; //異名の掛け合わせのアレ
	public string img_2; // ×2ガシャ
	public string img_3; //PickUP
	public string img_4; //入手チャンス
	public string img_5; //確率UP
	public string message; //今がチャンスだ
}

//ラインナップの情報
public class SvGachaLineup {
	public long uniq_id;
	public int is_pickup; //ピックアップかどうか
	public int is_semi_pickup; //準pickupかどうか
	public SvGachaHero hero_data; //ヒーローの情報
	public SvItemData item_data; // アイテムガシャの物
	/// <summary>
	/// A count limit paired with num_crnt, which is read as the current count against this maximum.
	/// </summary>
	public int num_max;
	public int num_crnt;
	/// <summary>
	/// An index into the sub_boxes array of the enclosing box gacha.
	/// </summary>
	public int sub_box_index;
}

//英傑の情報
public class SvGachaHero {
	public int hero_id; //ヒーローのID
	public int rarity; //レアリティ
	public int level; //レベル
	public int atk; //攻撃
	public int hp;
	public int cannon_skill; //キャノンスキル
	public int cannon_interval; //キャノンの幅
}

//ガシャの情報
public class SvGachaState {
	public int point_type; //1とかだったら、2は10連つまり10を引く代わりに使う
	public int multi_num;
	public int point; //ガシャ回すのに必要なもの
	/// <summary>
	/// The price after any discount, kept separate from point so that the original price can still
	/// be shown.
	/// </summary>
	public int discounted_point; //割引後のガシャの値段
	public int item_category; //ソウルチケットも含めて消費するアイテムのカテゴリ
	public int item_id; //消費するアイテムのID
}

//BOXガシャの情報
public class SvGachaBox {
	public int left_num; //BOXガシャの残り残り抽選回数
	public string message;
	public SvGachaBoxSub[] sub_boxes; //BOXの種類
	public SvGachaBoxResetState reset_state; //リセットする時の情報
	public string webview_url;// 排出アイテム一覧URL
}

//ボックスの種類
public class SvGachaBoxSub {
	public string name;//ボックス名
	public int priority;
}

//ボックスのリセット状態
public class SvGachaBoxResetState {
	public int enable; //リセットできるかどうか
	public int item_category; //リセットに使うアイテムのカテゴリ
	public int item_id; //必要なアイテムID
	public int item_num; //必要なアイテムの個数
}
