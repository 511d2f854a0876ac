//検索結果のガシャの部分
public class SvUserScoutItemData {
	public int index;              // lineupに表示されているラインナップの順番
	public int lineup_id;          // ラインナップ一覧の検索結果で、ラインナップ一覧をめくるのに使われる
	public long param_id;          // 使用しているアイテムのID
	/// <summary>
	/// Tells what kind of id param_id holds.
	/// </summary>
	public int item_type;          // 検索対象のアイテムのIDのタイプ ss_com_s.xlsx参照
	public int num;                // 個数
	public int scout_category_type;// ガシャのタイプ
	public int resource_type;      // チケットを使った時
	public int group_id;           // カテゴリキー
	public int price;              // 金
}
