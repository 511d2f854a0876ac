namespace GlobalDefine
{
	/// <summary>
	/// The kinds of quest a quest cell is drawn for (GameDef.QUEST_*): the event quests are drawn
	/// as the outland (sub) ones.
	/// </summary>
	public static class QuestKind
	{
		public const int OUTLAND = GameDef.QUEST_SUB;
		public const int HERO = GameDef.QUEST_CHARACTER;
		public const int EVENT = GameDef.QUEST_EVENT;
	}
}
