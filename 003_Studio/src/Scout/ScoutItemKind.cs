namespace Scout
{
	/// <summary>
	/// Item kinds (item_type, ItemDef ids) that the scout purchase treats apart: Crew is a pirate
	/// (hero), Human a swabbie (crew).
	/// </summary>
	public static class ScoutItemKind
	{
		public const int Crew = ItemDef.HERO;
		public const int Human = ItemDef.CREW;
		public const int StaminaRecoverPotion = ItemDef.STAMINA_RECOVERY_POTION;
	}
}
