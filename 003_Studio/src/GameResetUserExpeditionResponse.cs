/// <summary>Reply of GameResetUserExpedition: the player's data it brings along (the expedition's resets left).</summary>
public class GameResetUserExpeditionResponse : ServerWebResponse
{
	public GameResetUserExpeditionResponse()
	{
		__type = "GameResetUserExpedition";
	}
}
