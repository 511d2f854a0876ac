/// <summary>
/// The server's item categories, as ids.
/// </summary>
public class ServerItem
{
	public enum IdType
	{
		STAMINA_POTION = eItemType.EL_STAMINA_POTION,
	}
}
