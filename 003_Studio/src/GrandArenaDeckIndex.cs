/// <summary>
/// The grand arena's decks: DECK_OFFENSE and DECK_DEFENSE key UserDataManager.DeckList by deck type
/// (GameDef.DECK_TYPE_GA_ATTACK / _DEFENCE); DECK_Deck1..3 are the three decks (rounds) of each.
/// </summary>
public enum GrandArenaDeckIndex
{
	DECK_Deck1 = 0,
	DECK_Deck2 = 1,
	DECK_Deck3 = 2,
	DECK_OFFENSE = GameDef.DECK_TYPE_GA_ATTACK,
	DECK_DEFENSE = GameDef.DECK_TYPE_GA_DEFENCE,
}
