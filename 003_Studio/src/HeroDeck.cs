/// <summary>
/// The sortie deck types, as the decks' type (UserDataManager.DeckList keys).
/// </summary>
public static class HeroDeck
{
	public enum DeckMode
	{
		GA = 3,
	}
}
