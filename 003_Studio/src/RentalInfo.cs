/*
 * Shows queued rental-hero results one confirm dialog at a time. Stack adds entries, Check takes
 * one and opens its dialog, and the dialog's OK reply calls Check again through s_responseHero, so
 * the queue drains one entry per reply. s_done is false while a chain runs and becomes true once
 * Check finds the queue empty.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// レンタル英雄受取結果(エラー)ダイアログ 
/// </summary>
public class RentalInfo
{
	/// <summary>
	/// Shared reply handler for every dialog opened here; it ignores the reply and moves on to the
	/// next queued entry.
	/// </summary>
	static System.Action<WindowResponse.Reply> s_responseHero = delegate(WindowResponse.Reply reply) {
		Check ();
		return;
	};
	private static Queue<SvUserRentalInfo> s_queue = new Queue<SvUserRentalInfo>();
	/// <summary>
	/// Starts true, so IsDone reports finished before anything has been queued.
	/// </summary>
	private static bool s_done = true;

	/// <summary>
	/// キューに詰める
	/// </summary>
	/// <param name="rental_infos"></param>
	public static void Stack(SvUserRentalInfo[] rental_infos)
	{
		if (rental_infos == null)
			return;

		foreach (SvUserRentalInfo rental_info in rental_infos) {
			// Queue.Contains compares with Equals, so stacking the same entries twice queues each
			// of them once.
			if (!s_queue.Contains (rental_info)) {
				s_queue.Enqueue (rental_info);
			}
		}
	}

	/// <summary>
	/// キュー処理が完了したか取得
	/// </summary>
	/// <returns></returns>
	public static bool IsDone()
	{
		return s_done;
	}

	/// <summary>
	/// キューからダイアログ表示処理
	/// </summary>
	public static void Check()
	{
		if (s_queue.Count > 0)
		{
			// 表示処理中であることを保持
			s_done = false;
			// キューから取り出してダイアログ開く
			SvUserRentalInfo rental_info = s_queue.Dequeue();
			OpenDialog(rental_info);
		}
		else
		{
			s_done = true;
		}
	}
	
	// ダイアログ表示
	private static void OpenDialog(SvUserRentalInfo rental_info)
	{
		string hero_text = CreateHeroText (rental_info);
		// A null or empty hero text drops the entry without showing a dialog.
		if (!String.IsNullOrEmpty (hero_text)) {
			// 表示データ作成.
			var dialog_data = new UIDialogData (rental_info.title, string.Format (rental_info.context, hero_text), DialogBase.Type.Confirm, Localization.Get ("DIALOG_BUTTON_OK"), null);
			// ダイアログ表示.
			DialogMessage.Open (dialog_data, null, s_responseHero, false, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);
		} else {
			// A run of entries with no hero text chains through Check and OpenDialog until one
			// opens a dialog or the queue empties.
			Check ();
		}
	}

	private static string CreateHeroText (SvUserRentalInfo rental_info)
	{
		int hero_id = rental_info.hero_id;
		if (BaseDataManager.GetBaseData ().heroList.ContainsKey (hero_id)) {

			int rarity = rental_info.rarity;
			int awakening_type = rental_info.awakening_type;
			int job_level = rental_info.job_level;

			// 英雄データ.
			ClHeroData hero_data = DataTableManager.GetData<ClHeroData> (hero_id);
			if (hero_data == null)
				return null;
			// 艦種データ.
			ClUnitTypeData type_data = DataTableManager.GetData<ClUnitTypeData> (hero_data.unit_type_id);
			if (type_data == null)
				return null;
			SvHeroData hero = BaseDataManager.GetBaseData ().heroList [hero_id];
			bool is_job_changed = HeroUtil.IsJobChanged (job_level);
			string icon_tag = IconTagDef.Get_24 (type_data.unit_type, (ColorTypeDef)hero.color, HeroUtil.IsAwoken ((HeroAwakeningTypeDef)awakening_type), is_job_changed);
			string hero_name = HeroUtil.GetName (hero_id);
			// 転職済みか記号変更
			string rarity_text = is_job_changed ? "<icon=font_rarity_icon_jc_24>" : "<icon=font_rarity_icon_24>";

			// The localized format gets icon tag, hero name, rarity symbol and rarity number as
			// {0} to {3}; OpenDialog then puts the result into the entry's context format.
			return string.Format (
				Localization.Get ("RENTAL_INFO_DIALOG_HERO_DETAIL"),
				icon_tag,
				hero_name,
				rarity_text,
				rarity
			);
		} else {
			UnityEngine.Debug.LogWarning (string.Format ("英雄ID:{0}は存在しません.", hero_id));
			return null;
		}
	}
}
