using System;

/// <summary>
/// Notice of help given while away: how many times other players borrowed the player's hero, and
/// the items that earned. Login sets it; Check shows it once, and IsDone tells when it has closed.
/// </summary>
public static class HelpedInfo
{
	private static int s_borrowed_num = 0;
	private static SvItemData[] s_item_reward_list = null;
	private static bool s_done = true;

	public static void SetBorrowedNum(int borrowed_num)
	{
		s_borrowed_num = borrowed_num;
	}

	public static void SetItemRewardList(SvItemData[] item_reward_list)
	{
		s_item_reward_list = item_reward_list;
	}

	public static bool IsDone()
	{
		return s_done;
	}

	/// <summary>
	/// With no borrowing there is nothing to show. Otherwise a dialog gives the count and the
	/// items earned, and the notice is cleared so it shows only once.
	/// </summary>
	public static void Check()
	{
		if (s_borrowed_num <= 0) {
			s_done = true;
			return;
		}
		s_done = false;
		string text = string.Format(Localization.Get("HELPED_INFO_CONTEXT"), s_borrowed_num);
		if (s_item_reward_list != null) {
			foreach (SvItemData item in s_item_reward_list) {
				text += "\n" + ItemUtil.CreateItemText(item.category, item.id, item.num);
			}
		}
		s_borrowed_num = 0;
		s_item_reward_list = null;

		var data = new UIDialogData(Localization.Get("HELPED_INFO_TITLE"), text, DialogBase.Type.Confirm, Localization.Get("DIALOG_BUTTON_OK"));
		DialogMessage.Open(data, null, (WindowResponse.Reply rep) => { s_done = true; }, false);
	}
}
