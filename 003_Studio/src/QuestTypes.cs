/// <summary>
/// The quest kinds of SvQuestData.type (compared as int) and the unlock conditions of
/// SvQuestData.activate_condition.
/// </summary>
public class QuestTypes
{
	public static class Enums
	{
		public const int CULTIVATE = 1;			// 海域開拓 (story)
		public const int DEFEAT_ENEMY = 2;
		public const int ITEM_CHALLENGE = 3;
		public const int AWAKENING = 4;			// 覚醒 (awaken_hero_personal_id)
		public const int PVP = 5;
		public const int EVENT = 7;
	}

	public enum ActivateCondition
	{
		NONE,
		Quest,			// activate_parameter: the quest to clear first
		GRANDS_QUEST,	// activate_parameter: the quest before it in the chain
	}
}
