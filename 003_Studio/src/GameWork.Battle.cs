/// <summary>
/// The battle's work data: the start data that the sortie hands to the battle and the result that
/// the battle hands back.
/// </summary>
public partial class GameWork
{
	public static BtlStartData s_btl_start_data = null;
	public static BtlResultData s_btl_result_data = new BtlResultData();

	partial void ClearBattle()
	{
		s_btl_start_data = null;
		s_btl_result_data = new BtlResultData();
	}
}
