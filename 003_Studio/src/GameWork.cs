/// <summary>
/// Work data handed between scenes (map to battle and back), kept by the boot scene's object;
/// Clear resets it at boot and on reboot. The battle's data stands in GameWork.Battle.cs.
/// </summary>
public partial class GameWork : SingletonBase<GameWork>
{
	public static MapStartData s_map_start_data = new MapStartData();

	public void Clear()
	{
		ClearBattle();
		s_map_start_data = new MapStartData();
	}

	partial void ClearBattle();
}
