/// <summary>
/// A special quest that the clearing of its trigger quest opens, while its time is on: the
/// insertion dialog tells the player of it, and when that dialog has closed the map opens the
/// quest (GameOpenSpecialQuestRequest with QuestData.id).
/// </summary>
public class SpecialQuestTrigger
{
	private bool m_done = false;

	public SvQuestSpecial QuestData { get; private set; }

	public SpecialQuestTrigger(SvQuestSpecial quest)
	{
		QuestData = quest;
		DialogBase dialog = DialogMessage.Open(DIALOG_KIND.SPECIAL_QUEST_TREASURE, null, (WindowResponse.Reply rep) => { m_done = true; });
		if (dialog == null) {
			m_done = true;
		}
	}

	public bool IsDone()
	{
		return m_done;
	}

	/// <summary>
	/// The first special quest on now whose trigger quest the player has cleared and whose quests
	/// the player has not been given yet; null when none.
	/// </summary>
	public static SvQuestSpecial GetValidQuestData()
	{
		foreach (SvQuestSpecial quest in GetTriggered()) {
			if (!IsOpened(quest)) {
				return quest;
			}
		}
		return null;
	}

	/// <summary>
	/// The first special quest on now whose trigger quest the player has cleared, opened or not;
	/// null when none.
	/// </summary>
	public static SvQuestSpecial GetGuideQuestData()
	{
		foreach (SvQuestSpecial quest in GetTriggered()) {
			return quest;
		}
		return null;
	}

	private static System.Collections.Generic.IEnumerable<SvQuestSpecial> GetTriggered()
	{
		SvQuestSpecial[] list = BaseDataManager.GetBaseData().questSpecialList;
		if (list == null) {
			yield break;
		}
		long now = TimeManager.CurrentTime;
		foreach (SvQuestSpecial quest in list) {
			if (quest.start > now || now >= quest.end) {
				continue;
			}
			SvQuestAllData trigger;
			if (UserDataManager.Quests.TryGetValue(quest.trigger_quest_id, out trigger) && trigger.is_cleared == 1) {
				yield return quest;
			}
		}
	}

	private static bool IsOpened(SvQuestSpecial quest)
	{
		if (quest.quest_ids == null) {
			return false;
		}
		foreach (int id in quest.quest_ids) {
			if (UserDataManager.Quests.ContainsKey(id)) {
				return true;
			}
		}
		return false;
	}
}
