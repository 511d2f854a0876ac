/// <summary>
/// Work data handed between scenes (map to battle and back), kept by the boot scene's object;
/// Clear resets it at boot and on reboot.
/// </summary>
public class GameWork : SingletonBase<GameWork>
{
	public static BtlStartData s_btl_start_data = null;
	public static BtlResultData s_btl_result_data = new BtlResultData();
	public static MapStartData s_map_start_data = new MapStartData();

	public void Clear()
	{
		s_btl_start_data = null;
		s_btl_result_data = new BtlResultData();
		s_map_start_data = new MapStartData();
	}
}
