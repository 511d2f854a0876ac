/// <summary>
/// The fleet edit scene's test battle: the start data it hands to the battle, and the end of that
/// battle (nothing is reported to the server; the edit scene takes over again).
/// </summary>
public class EditMain : SceneObject
{
	public static BtlStartData s_btl_start_data;

	public static new EditMain Instance
	{
		get { return SingletonBase<SceneObject>.Instance as EditMain; }
	}

	public void EndBattle()
	{
		s_btl_start_data = null;
	}
}
