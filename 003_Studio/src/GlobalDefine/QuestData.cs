namespace GlobalDefine
{
	/// <summary>
	/// Quests that other screens wait for, by quest id.
	/// </summary>
	public enum QuestData
	{
		CHAPTER_7_4 = 74,
	}
}
