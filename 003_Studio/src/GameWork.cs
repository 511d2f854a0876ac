/// <summary>
/// Work data handed between scenes (map to battle and back); Clear resets it on reboot.
/// </summary>
public class GameWork
{
	static readonly GameWork s_instance = new GameWork();

	public static BtlStartData s_btl_start_data = null;
	public static BtlResultData s_btl_result_data = new BtlResultData();
	public static MapStartData s_map_start_data = new MapStartData();

	public static GameWork Instance
	{
		get { return s_instance; }
	}

	public void Clear()
	{
		s_btl_start_data = null;
		s_btl_result_data = new BtlResultData();
		s_map_start_data = new MapStartData();
	}
}
