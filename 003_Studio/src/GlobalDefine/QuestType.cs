namespace GlobalDefine
{
	/// <summary>
	/// Quest kinds (GameDef.QUEST_*) with their own cost: the guild chain quest.
	/// </summary>
	public static class QuestType
	{
		public const int GUILD_CHAIN = GameDef.QUEST_GUILD_CHAIN;
	}
}
