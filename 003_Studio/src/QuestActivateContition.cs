/// <summary>
/// SvQuestData.activate_condition values that the sortie window checks.
/// </summary>
public enum QuestActivateContition
{
	/// <summary>Boss quest of a raid area: the sortie window shows the enemy's own texture.</summary>
	BAREYVE_BOSS = 7,
}
