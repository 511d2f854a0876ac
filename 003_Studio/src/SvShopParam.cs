//クリスタルの商品の方ではなくて、郷土の商品定義
public class SvUserPubShopItem {
	public int index;             // インデックス
	public int lineup_id;         // ラインナップID
	public int item_type;         // 購入する商品の種類
	public int item_id;           // 購入する商品のID
	public int item_num;          // 購入する商品の個数
	public int price;             // 金の値段
}

// 拠点の商品情報 0-1時点で利用されていない済
public class SvUserPremiumItemData {
	public int lineup_id; // ラインナップID
	public int item_type; // ガシャチケットとか、ものによって変わるある
	public int item_id; // ボックスのユニークなIDとか、ものによって変わるある
	public int item_num; // 個数
	public int point_type; // ガシャポイントとか　ものによって変わるある
	public int price; // それ用の通貨で値段指定
	public int shop_type; // オファーの場所かドックか
	/// <summary>
	/// The time until restock.
	/// </summary>
	public long tm_restock; // 通常ガシャのチケットにリセットがかかるまでの時間
	public int level; // 売れる上限
}
