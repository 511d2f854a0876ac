/// <summary>Reply of GamePurchaseProduct: the player's data it brings along (user_data).</summary>
public class GamePurchaseProductResponse : ServerWebResponse
{
	public GamePurchaseProductResponse()
	{
		__type = "GamePurchaseProduct";
	}
}
