/// <summary>
/// The lowest rarity of the high rarity band.
/// </summary>
public enum HighRarityDef
{
	HERO = GameDef.RARITY_5,
}
