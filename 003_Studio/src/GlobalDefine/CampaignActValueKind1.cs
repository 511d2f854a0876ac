namespace GlobalDefine
{
	/// <summary>
	/// The quest kind a campaign's scope names (its act value 1): the chest event's enemy
	/// territory quests.
	/// </summary>
	public enum CampaignActValueKind1
	{
		ENEMY_TERRITORY = GameDef.QUEST_CHEST_EVENT,
	}
}
