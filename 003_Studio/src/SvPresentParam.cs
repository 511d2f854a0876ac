// プレゼント情報
public class SvPresent{
	public long user_present_id;
	/// <summary>
	/// 1 means a new, unread gift.
	/// </summary>
	public int is_new; // 新規取得した未読メッセージの時　１
	public SvItemData[] reward_list; // 報酬リスト
	/// <summary>
	/// 1 only once the gift has been received.
	/// </summary>
	public int is_received; // 既読で受け取りを済ませたときだけ１
	public string title;
	public string body;
	public string other_msg; // その他のメッセージ
	public long received_time; // 受け取り日時
	public long limit_time;
	/// <summary>
	/// Set when the gift lends a hero for a limited time, with end_time as the deadline.
	/// </summary>
	public SvPresent_RentalHeroData rental_hero; // 配属期間情報
}
// 貸し出し英傑の情報

public class SvPresent_RentalHeroData{
	public int hero_id; // 英傑ID
	public int rarity;  // 英傑のレアリティ
	public int level;    // 貸し出されている英傑のレベル
	public int job_level;  // 貸し出されている英傑のジョブレベル
	public int awakening_type; // 貸し出されている英傑の見た目バージョン
	public long end_time; // 貸し出しの期限
}
