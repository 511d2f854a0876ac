/// <summary>Reply of GameOpenArea: the player's data it brings along (user_data, its areas).</summary>
public class GameOpenAreaResponse : ServerWebResponse
{
	public GameOpenAreaResponse()
	{
		__type = "GameOpenArea";
	}
}
