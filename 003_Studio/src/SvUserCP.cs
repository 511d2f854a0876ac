//CP情報
public class SvUserCP {
	public int cp_free;                  // 無償CP量
	public int cp_buy;                  // 有償CP量
	/// <summary>
	/// The total balance, shown next to the paid and free amounts.
	/// </summary>
	public int cp_total;                 // 総保有CP量
}
