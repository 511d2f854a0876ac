// パラメータ：ここから
public class SvProductID {
	public string product_id;      // プロダクトID
	public string item_name;       // 商品名
	public int add_cp;            // 購入時にCP加算するか {0: 加算しない, 1: 加算する}
	/// <summary>
	/// Paid and free CP are counted separately.
	/// </summary>
	public int cp_buy;            // 有償CP量
	public int cp_free;           // 無償CP量
	public string img_name;          // 商品画像名称
	public SvCpShopItemLimited limited_item; // 購入制限情報
	public SvCpPrizepackData[] prizes;       // 購入時の報酬情報リスト
	/// <summary>
	/// 0 means given directly and 1 means held in storage.
	/// </summary>
	public int prize_add_type;    // 報酬の倉庫への配置タイプ {0: 貰え, 1: 預かり}
	/// <summary>
	/// 4 places the offer in the shop and 1 places it on home; no other values are listed.
	/// </summary>
	public int shopitem_type;     // オファーの表示位置 4: shop, 1: home
	public int priority;      // 表示位置
	/// <summary>
	/// A bit flag, so test it with masks and not with equality.
	/// </summary>
	public int group_id;      // 商品の{0: 通常,1: 貰える,2: 解放}を限定できるビットフラグ
	/// <summary>
	/// 1 skips the shop only and 2 skips treasure only.
	/// </summary>
	public int display_shop;  // storeに並べる段階で読み飛ばす場合は1（商店のみ）か2（宝箱のみ）を入れる
}

// 購入制限情報
public class SvCpShopItemLimited {
	/// <summary>
	/// 0 means no limit and 1 means the first purchase only.
	/// </summary>
	public int is_first_only;  // {0: 制限無し, 1: 初回のみ}
	public string message;          // 制限理由メッセージ
}

// 報酬情報
public class SvCpPrizepackData {
	public int prize_type;	 // 報酬タイプ
	public int prize_id;     // 報酬ID
	public int prize_num;    // 報酬個数
	public string prize_name; // 報酬名称
}
