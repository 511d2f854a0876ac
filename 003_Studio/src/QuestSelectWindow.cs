/// <summary>
/// The quest/deck select window; the sortie window uses its deck modes: the grand arena's attack
/// and defence decks, by their deck type (UserDataManager.DeckList's key).
/// </summary>
public class QuestSelectWindow
{
	public enum Mode
	{
		ATTACK = GameDef.DECK_TYPE_GA_ATTACK,
		DEFENCE = GameDef.DECK_TYPE_GA_DEFENCE,
	}
}
