// 特別クエスト
public class SvQuestSpecial{
	public int id; // ID
	public string drama_name; // ドラマタグ
	public int trigger_quest_id; // トリガーイベントのID
	public int[] quest_ids; // 関連クエストのリスト
	public long start; // 開始時間
	public long end; // 終了時間
}
