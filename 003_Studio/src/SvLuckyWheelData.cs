//20：追加対応
public class SvLuckyWheelData {
	public int item_category;//報酬アイテム
	public int itemid;//報酬アイテムid
	public int itemnum;//報酬アイテム数
}
