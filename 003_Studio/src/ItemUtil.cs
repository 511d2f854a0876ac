/*
 * Turns item records (a kind or category, an id and a count) into the names, labels, limits and
 * actions that item screens show. GetItemName is the core lookup. It reads the ClItemData row for
 * the kind and picks a name source by the row's name_type, and GetSimpleItemText, CreateItemText
 * and the get-item dialogs build on it. Usability, button labels, explanations and maximum counts
 * come from the same row's item_def_id or name_type, from server base data, or from the user's
 * owned ships, heroes and items. GetMethodString searches quest tables to find where an item can
 * be obtained.
 */
using System;
using System.Collections.Generic;

public partial class ItemUtil
{
	/// <summary>
	/// Resolves the display name for an item kind and id. It starts from a fixed placeholder, and
	/// that placeholder is returned unchanged when the kind has no ClItemData row, when the
	/// name_type is unhandled, or when a per-id lookup such as ship, hero or training data returns
	/// null.
	/// </summary>
	public static string GetItemName(int item_kind, int item_id)
	{
		string itemName = "アイテム";
		ClItemData itemData = DataTableManager.GetData<ClItemData>(item_kind);
		if (itemData == null)
		{
			BtlFunc.DEBUG_WARNING("アイテムデータが見つかりません : " + item_kind);
			BtlFunc.DEBUG_BREAK();
			return itemName;
		}
		// The row's name_type selects the source, not the kind number. Some types use the row's
		// own localization key, some use a fixed key, and others look up per-id server data or
		// client tables.
		switch (itemData.name_type)
		{
		case ITEM_NAME_TYPE.NAME:
			itemName = Localization.Get(itemData.name_id);
			break;
		case ITEM_NAME_TYPE.SHIP:
		{
			SvShipData shipData = BaseDataManager.GetSvShipData(item_id);
			if (shipData != null)
			{
				itemName = shipData.ship_name;
			}
			break;
		}
		case ITEM_NAME_TYPE.SHIP_OBJECT:
		{
			SvShipObjectData shipObjData = BaseDataManager.GetSvShipObjectData(item_id);
			if (shipObjData != null)
			{
				itemName = shipObjData.obj_name;
			}
			break;
		}
		case ITEM_NAME_TYPE.HERO:
		{
			SvHeroData heroData = CharaHero.GetSvHeroData(item_id);
			if (heroData != null)
			{
				itemName = HeroUtil.GetName(heroData.id);
			}
			break;
		}
		case ITEM_NAME_TYPE.CREW:
			itemName = Localization.Get("ITEM_CREW");
			break;
		case ITEM_NAME_TYPE.LANDMARK:
		{
			ClLandmarkData clLandmarkData = DataTableManager.GetData<ClLandmarkData>(item_id);
			itemName = DataTableManager.GetText(clLandmarkData.name);
			break;
		}
		case ITEM_NAME_TYPE.STAMINA:
			// An item_id of 0 selects the full-stamina label, and any other id uses the plain
			// stamina label.
			if (item_id == 0)
			{
				itemName = Localization.Get("ITEM_STAMINA_FULL");
			}
			else
			{
				itemName = Localization.Get("ITEM_STAMINA");
			}
			break;
		case ITEM_NAME_TYPE.PVP:
			itemName = Localization.Get("ITEM_PVP");
			break;
		case ITEM_NAME_TYPE.HERO_WANTED_POSTER:
		{
			SvHeroData heroData2 = CharaHero.GetSvHeroData(item_id);
			if (heroData2 != null)
			{
				ClHeroData clHeroData = DataTableManager.GetData<ClHeroData>(item_id);
				SvUnitTypeData unitTypeData = BaseDataManager.GetBaseData().unitTypeList[clHeroData.unit_type_id];
				string strUnitType = HeroUtil.GetUnitTypeName(item_id, 0);
				// The row's localized text is a format string, and its {0} receives the hero name
				// followed by the unit type name in parentheses. For example, hero "A" with type
				// "B" fills it with "A(B)".
				itemName = string.Format(Localization.Get(itemData.name_id), HeroUtil.GetName(heroData2.id) + "(" + strUnitType + ")");
			}
			break;
		}
		case ITEM_NAME_TYPE.SHIP_DRAWING:
		{
			SvShipData drowingship = BaseDataManager.GetSvShipData(item_id);
			if (drowingship != null)
			{
				// The row's localized text is used as a format string that takes the ship name.
				itemName = string.Format(Localization.Get(itemData.name_id), drowingship.ship_name);
			}
			break;
		}
		case ITEM_NAME_TYPE.TRAINING_ITEM:
		{
			// Training, resource ticket and gacha ticket data are keyed by both kind and id, while
			// the ship and job change lookups use the id alone.
			SvItemTrainingData itemTraningData2 = BaseDataManager.GetItemTraningData(item_kind, item_id);
			if (itemTraningData2 != null)
			{
				itemName = itemTraningData2.name;
			}
			break;
		}
		case ITEM_NAME_TYPE.RESOURCE_TICKET:
		{
			SvItemResourceTicketData itemResourceTicketData = BaseDataManager.GetItemResourceTicketData(item_kind, item_id);
			if (itemResourceTicketData != null)
			{
				itemName = itemResourceTicketData.name;
			}
			break;
		}
		case ITEM_NAME_TYPE.GACHA_TICKET:
		{
			SvItemGachaTicketData itemGachaTicketData = BaseDataManager.GetGachaTicketData(item_kind, item_id);
			if (itemGachaTicketData != null)
			{
				itemName = itemGachaTicketData.name;
			}
			break;
		}
		case ITEM_NAME_TYPE.QUEST_RAID_KEY:
			itemName = Localization.Get(itemData.name_id);
			break;
		case ITEM_NAME_TYPE.JOB_CHANGE:
		{
			SvItemJobChangeData jobChangeData = BaseDataManager.GetItemJobChangeData(item_id);
			if (jobChangeData != null)
			{
				itemName = jobChangeData.name;
			}
			break;
		}
		case ITEM_NAME_TYPE.UNIQUE_CREW:
		{
			SvCrewUniqueData crdata = BaseDataManager.GetBaseData().crewUniqueList[item_id];
			itemName = crdata.name;
			break;
		}
		case ITEM_NAME_TYPE.KEY:
		{
			SvItemKeyData keyData = BaseDataManager.GetItemKeyData(item_id);
			itemName = keyData.name;
			break;
		}
		default:
			BtlFunc.DEBUG_WARNING("アイテム名前タイプが見つかりません : " + item_kind);
			BtlFunc.DEBUG_BREAK();
			break;
		}
		return itemName;
	}

	/// <summary>
	/// Builds a short one-line label for an item from an inline icon tag, its name and its count,
	/// laid out by category. Categories that are not listed give an empty string.
	/// </summary>
	public static string GetSimpleItemText(SvItemData item, int icon_size)
	{
		Func<int, int, string> IconTag = null;
		// Only sizes 20 and 32 have their own tag builders. Any other size, for example 16 or 48,
		// falls to the 24-pixel tag.
		switch (icon_size)
		{
		case 20:
			IconTag = IconTagDef.Get_20;
			break;
		default:
			IconTag = IconTagDef.Get_24;
			break;
		case 32:
			IconTag = IconTagDef.Get_32;
			break;
		}
		string text = string.Empty;
		// The category picks one of five layouts: icon with a bare count, name only, icon with "×"
		// and count, icon with name and "×" count, or name with "×" count.
		switch (item.category)
		{
		case 1:
		case 2:
		case 3:
		case 26:
		case 27:
		case 28:
		case 29:
		case 32:
		case 33:
		case 34:
			text = IconTag(item.category, item.id) + item.num;
			break;
		case 4:
		case 6:
		case 20:
		case 39:
			text = GetItemName(item.category, item.id);
			break;
		case 8:
		case 9:
		case 19:
		case 25:
		case 30:
		case 31:
		case 42:
			text = IconTag(item.category, item.id) + "×" + item.num;
			break;
		case 10:
		case 17:
		case 18:
		case 1000:
		case 2000:
			text = IconTag(item.category, item.id) + GetItemName(item.category, item.id) + "×" + item.num;
			break;
		case 35:
		case 100:
		case 200:
		case 300:
			text = GetItemName(item.category, item.id) + "×" + item.num;
			break;
		}
		return text;
	}

	/// <summary>
	/// Decides whether an item can be used now. Categories 17 and 18 depend on the player's
	/// progress, and every other category is usable when its ClItemData row has a nonzero
	/// item_def_id.
	/// </summary>
	public static bool CanUse(SvItemData item)
	{
		ClItemData itemData = DataTableManager.GetData<ClItemData>(item.category);
		switch (item.category)
		{
		case 18:
		{
			SvHeroData heroData = BaseDataManager.GetBaseData().heroList[item.id];
			// The item is usable once the held count reaches the hero's wanted_poster value. For
			// example, 30 held against 30 needed returns true.
			if (item.num >= heroData.wanted_poster)
			{
				return true;
			}
			break;
		}
		case 17:
		{
			// Looks for an owned ship built from this drawing that is above level 0 and below the
			// level cap. The next level's req_drawings must be nonzero and covered by the held
			// count. For example, a ship at level 3 whose level 4 needs 10 drawings passes with 12
			// held.
			foreach (SvShipAllData shipData in UserDataManager.Ships.Values)
			{
				SvShipData baseShipData = BaseDataManager.GetBaseData().shipList[item.id];
				if (shipData.level > 0 && shipData.level < SimDef.SHIP_LEVEL_MAX && shipData.ship_id == baseShipData.drawing_id)
				{
					SvShipLevelData levelData = BaseDataManager.GetSvShipLevelData(item.id, shipData.level + 1);
					if (levelData.req_drawings != 0 && item.num >= levelData.req_drawings)
					{
						return true;
					}
				}
			}
			break;
		}
		default:
			if (itemData.item_def_id == 0)
			{
				return false;
			}
			return true;
		}
		// Reached when category 17 or 18 does not meet its requirement.
		return false;
	}

	/// <summary>
	/// Picks the use-button label from the row's item_def_id rather than from the item category. An
	/// item_def_id with no case gets an empty string.
	/// </summary>
	public static string GetUseButtonText(SvItemData item)
	{
		ClItemData itemData = DataTableManager.GetData<ClItemData>(item.category);
		string text = string.Empty;
		switch (itemData.item_def_id)
		{
		case 8:
		case 9:
		case 30:
		case 1000:
		case 2000:
			text = Localization.Get("ITEM_BOX_BUTTON_USE");
			break;
		case 18:
			text = Localization.Get("ITEM_BOX_BUTTON_SCOUT");
			break;
		case 17:
			text = Localization.Get("ITEM_BOX_BUTTON_UPGRADE");
			break;
		case 10:
		case 26:
			text = Localization.Get("ITEM_BOX_BUTTON_PUB");
			break;
		case 100:
		case 200:
		case 300:
			text = Localization.Get("ITEM_BOX_BUTTON_TRAINING");
			break;
		case 43:
			text = Localization.Get("ITEM_BOX_BUTTON_EVENT");
			break;
		case 90:
			text = Localization.Get("ITEM_BOX_BUTTON_RAID_KEY");
			break;
		}
		return text;
	}

	/// <summary>
	/// Only item_def_id 1000 and 2000 get a multi-use label, formatted with num. All others return
	/// an empty string.
	/// </summary>
	public static string GetUseButtonTextMultiple(SvItemData item, int num)
	{
		ClItemData itemData = DataTableManager.GetData<ClItemData>(item.category);
		string text = string.Empty;
		switch (itemData.item_def_id)
		{
		case 1000:
		case 2000:
		{
			int snum = num;
			text = string.Format(Localization.Get("ITEM_BOX_BUTTON_MULTI_TICKET"), snum);
			break;
		}
		}
		return text;
	}

	/// <summary>
	/// Finds where an item can be obtained. It returns the first matching quest and puts that
	/// quest's area title in method_str, or it returns null with a fallback text. method_str is
	/// assigned on every path.
	/// </summary>
	public static SvQuestData GetMethodString(SvItemData item, out string method_str)
	{
		List<SvQuestData> story = QuestUtil.GetBaseQuestBySeries(DataTableManager.GetData<MapSeries>(1).GetIds());
		List<SvQuestData> ura = QuestUtil.GetBaseQuestBySeries(DataTableManager.GetData<MapSeries>(7).GetIds());
		List<SvQuestData> remove = QuestUtil.GetBaseQuestBySeries(DataTableManager.GetData<MapSeries>(6).GetIds());
		List<SvQuestData> free = QuestUtil.GetBaseQuestBySeries(DataTableManager.GetData<MapSeries>(8).GetIds());
		// Series 1, 7, 6 and 8 are joined in that order, so a quest from an earlier series wins
		// when several match.
		List<SvQuestData> list = new List<SvQuestData>();
		list.AddRange(story);
		list.AddRange(ura);
		list.AddRange(remove);
		list.AddRange(free);
		// First pass: a quest's special win item takes priority over any reward pack entry
		// anywhere in the list.
		foreach (SvQuestData q in list)
		{
			if (q.win_sp_item_kind == item.category && q.win_sp_item_id == item.id)
			{
				method_str = DataTableManager.GetData<MapArea>(q.area_id).GetTitle();
				return q;
			}
		}
		// Second pass checks reward packs, and counts a match only when the quest is currently
		// playable. A zero pack id and a missing or empty pack are skipped.
		foreach (SvQuestData q3 in list)
		{
			if (q3.reward_pack_id == 0)
			{
				continue;
			}
			SvItemData[] rewards = BaseDataManager.GetQuestRewardPackList(q3.reward_pack_id);
			if (rewards == null || rewards.Length <= 0)
			{
				continue;
			}
			SvItemData[] array = rewards;
			foreach (SvItemData r in array)
			{
				if (r.category == item.category && r.id == item.id && QuestUtil.CanPlayQuest(q3.id))
				{
					method_str = DataTableManager.GetData<MapArea>(q3.area_id).GetTitle();
					return q3;
				}
			}
		}
		// Here only the first id of series 2 and 3 is searched. Each quest is checked for both its
		// special win item and its reward pack, without the playability test.
		int[] exrequest_series = new int[2]
		{
			DataTableManager.GetData<MapSeries>(2).GetIds()[0],
			DataTableManager.GetData<MapSeries>(3).GetIds()[0]
		};
		list = QuestUtil.GetBaseQuestBySeries(exrequest_series);
		foreach (SvQuestData q4 in list)
		{
			if (q4.win_sp_item_kind == item.category && q4.win_sp_item_id == item.id)
			{
				method_str = DataTableManager.GetData<MapArea>(q4.area_id).GetTitle();
				return q4;
			}
			if (q4.reward_pack_id == 0)
			{
				continue;
			}
			SvItemData[] rewards2 = BaseDataManager.GetQuestRewardPackList(q4.reward_pack_id);
			if (rewards2 == null || rewards2.Length <= 0)
			{
				continue;
			}
			SvItemData[] array2 = rewards2;
			foreach (SvItemData r in array2)
			{
				if (r.category == item.category && r.id == item.id)
				{
					method_str = DataTableManager.GetData<MapArea>(q4.area_id).GetTitle();
					return q4;
				}
			}
		}
		// When no quest matches, category 18 falls back to the hero's poster acquisition text. If
		// no method is set, the generic text is used. If one is set, that text is used. If two are
		// set, the first applies before the change date and the second from then on.
		if (item.category == 18)
		{
			ClHeroData heroData = DataTableManager.GetData<ClHeroData>(item.id);
			if (heroData.poster_get_method1 == 0)
			{
				method_str = Localization.Get("ITEM_BOX_BUTTON_GET_METHOD_AMBIGUOUS");
			}
			else if (heroData.poster_get_method2 == 0)
			{
				method_str = DataTableManager.GetText(heroData.poster_get_method1);
			}
			else
			{
				// DateTime.Parse reads the stored date using the current culture and throws if the
				// string is not a valid date.
				DateTime changeDate = DateTime.Parse(heroData.poster_get_method_change_date);
				if (TimeUtil.Now < changeDate)
				{
					method_str = DataTableManager.GetText(heroData.poster_get_method1);
				}
				else
				{
					method_str = DataTableManager.GetText(heroData.poster_get_method2);
				}
			}
		}
		else
		{
			method_str = Localization.Get("ITEM_BOX_BUTTON_GET_METHOD_AMBIGUOUS");
		}
		return null;
	}

	/// <summary>
	/// Returns the cap shown for an item. Kind 17 gives the drawings needed, kind 18 gives the
	/// hero's poster requirement, and other kinds give the user's item max. The result is 0 when
	/// the hero or user item data is missing.
	/// </summary>
	public static int GetItemMax(int item_kind, int item_id)
	{
		int num = 0;
		if (item_kind == 17)
		{
			SvShipAllData shipData = GetShipIDUserShip(item_id);
			if (shipData != null)
			{
				SvShipData baseShipData = BaseDataManager.GetSvShipData(item_id);
				// Clamps the owned ship's level into the table indexes 1 to Length-1. For example,
				// level 9 with a 6-entry level table reads index 5.
				int clampi = BtlFunc.Clampi(shipData.level, 1, baseShipData.level.Length - 1);
				return baseShipData.level[clampi].req_drawings;
			}
			// A ship the user does not yet own reports the requirement of level entry 1.
			SvShipData baseShipData2 = BaseDataManager.GetSvShipData(item_id);
			return baseShipData2.level[1].req_drawings;
		}
		if (item_kind == 18)
		{
			SvHeroData heroData = CharaHero.GetSvHeroData(item_id);
			if (heroData != null)
			{
				return heroData.wanted_poster;
			}
		}
		else
		{
			SvItemData itemData = UserDataManager.GetItemData(item_kind, item_id);
			if (itemData != null)
			{
				return itemData.max;
			}
		}
		return num;
	}

	/// <summary>
	/// Scans the user's ships in order and returns the first whose ship_id matches, skipping null
	/// entries. It returns null if none match.
	/// </summary>
	public static SvShipAllData GetShipIDUserShip(int ship_id)
	{
		foreach (SvShipAllData value in UserDataManager.Ships.Values)
		{
			if (value != null && value.ship_id == ship_id)
			{
				return value;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the description text. item_def_id 17 and 18 are tested before name_type, so those
	/// rows use the drawing and wanted-poster texts whatever their name_type is.
	/// </summary>
	public static string GetItemExplanation(int item_kind, int item_id)
	{
		ClItemData itemData = DataTableManager.GetData<ClItemData>(item_kind);
		string explanationS = string.Empty;
		if (itemData == null)
		{
			BtlFunc.DEBUG_WARNING("アイテムデータが見つかりません : " + item_kind);
			BtlFunc.DEBUG_BREAK();
			return string.Empty;
		}
		if (itemData.item_def_id == 17)
		{
			ClShipData shipData = DataTableManager.GetData<ClShipData>(item_id);
			explanationS = DataTableManager.GetText(shipData.design_drawing_uid);
		}
		else if (itemData.item_def_id == 18)
		{
			explanationS = string.Format(Localization.Get("ITEM_EXPLANATION_WANTED_POSTER"), HeroUtil.GetName(item_id));
		}
		else if (itemData.name_type == ITEM_NAME_TYPE.TRAINING_ITEM)
		{
			SvItemTrainingData itemTraningData2 = BaseDataManager.GetItemTraningData(item_kind, item_id);
			if (itemTraningData2 != null)
			{
				explanationS = itemTraningData2.explanation;
			}
		}
		else if (itemData.name_type == ITEM_NAME_TYPE.RESOURCE_TICKET)
		{
			SvItemResourceTicketData itemResourceTicketData = BaseDataManager.GetItemResourceTicketData(item_kind, item_id);
			if (itemResourceTicketData != null)
			{
				explanationS = itemResourceTicketData.explanation;
			}
		}
		else if (itemData.name_type == ITEM_NAME_TYPE.GACHA_TICKET)
		{
			SvItemGachaTicketData itemGachaTicketData = BaseDataManager.GetGachaTicketData(item_kind, item_id);
			if (itemGachaTicketData != null)
			{
				explanationS = itemGachaTicketData.explanation;
			}
		}
		else if (itemData.name_type == ITEM_NAME_TYPE.HERO)
		{
			explanationS = HeroUtil.GetCaption(item_id);
		}
		else if (itemData.name_type == ITEM_NAME_TYPE.SHIP)
		{
			ClShipData shipData2 = DataTableManager.GetData<ClShipData>(item_id);
			explanationS = DataTableManager.GetText(shipData2.ship_caption_uid);
		}
		else if (itemData.name_type == ITEM_NAME_TYPE.SHIP_OBJECT)
		{
			ClShipObjectData shipObjData = DataTableManager.GetData<ClShipObjectData>(item_id);
			explanationS = DataTableManager.GetText(shipObjData.obj_caption_uid);
		}
		else if (itemData.name_type == ITEM_NAME_TYPE.JOB_CHANGE)
		{
			SvItemJobChangeData jobChangeData = BaseDataManager.GetItemJobChangeData(item_id);
			if (jobChangeData != null)
			{
				explanationS = jobChangeData.explanation;
			}
		}
		else if (itemData.name_type == ITEM_NAME_TYPE.KEY)
		{
			SvItemKeyData keyData = BaseDataManager.GetItemKeyData(item_id);
			explanationS = keyData.explanation;
		}
		else
		{
			// The value "NONE" marks a row with no description key. In that case the code logs a
			// warning and returns an empty string instead of passing the marker to
			// Localization.Get.
			if (itemData.explanation_id == "NONE")
			{
				BtlFunc.DEBUG_WARNING("アイテムデータの説明文テキストデータがありません。 : " + item_kind);
				BtlFunc.DEBUG_BREAK();
				return string.Empty;
			}
			explanationS = Localization.Get(itemData.explanation_id);
		}
		return explanationS;
	}

	/// <summary>
	/// Builds the line used in get-item dialogs. Listed categories show a 24-pixel icon and the
	/// count, and produce nothing when num is 0. Other categories show the name, and add "x", the
	/// count and a line break only when num is above 1. For example, 3 gives "Potionx3\n" and 1
	/// gives just the name.
	/// </summary>
	public static string CreateItemText(int item_category, int item_id, int num)
	{
		string text = string.Empty;
		switch (item_category)
		{
		case 26:
		case 27:
		case 29:
		case 30:
		case 32:
		case 1:
		case 2:
		case 3:
		case 19:
			if (num != 0)
			{
				text += IconTagDef.Get_24(item_category, item_id);
				text += num;
			}
			break;
		default:
			text += GetItemName(item_category, item_id);
			if (num > 1)
			{
				text = text + "x" + num;
				text += "\n";
			}
			break;
		}
		return text;
	}

	/// <summary>
	/// Training items are exactly categories 100, 200 and 300, and GetTrainingItemRarity checks
	/// this before its lookup.
	/// </summary>
	public static bool IsTrainingItem(int item_category)
	{
		switch (item_category)
		{
		case 100:
		case 200:
		case 300:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Returns 0 both for categories that are not training items and for training items with no
	/// server data.
	/// </summary>
	public static int GetTrainingItemRarity(int item_category, int item_id)
	{
		if (IsTrainingItem(item_category))
		{
			SvItemTrainingData traningData = BaseDataManager.GetItemTraningData(item_category, item_id);
			if (traningData != null)
			{
				return traningData.rarity;
			}
		}
		return 0;
	}

	/// <summary>
	/// Opens a confirm dialog showing one item followed by the got-item message. Both button labels
	/// use the OK text.
	/// </summary>
	public static void ShowItemGetDialog(int item_category, int item_id, int num, Action<WindowResponse.Reply> onClosed = null)
	{
		string text = CreateItemText(item_category, item_id, num);
		text += Localization.Get("QUEST_GOT_ITEM_MESSAGE");
		UIDialogData param = new UIDialogData(Localization.Get("QUEST_GOT_ITEM_DETAIL_TITLE"), text, DialogBase.Type.Confirm, Localization.Get("DIALOG_BUTTON_OK"), Localization.Get("DIALOG_BUTTON_OK"));
		DialogMessage.Open(param, null, onClosed);
	}

	/// <summary>
	/// Lists every non-null item with non-empty text, one per line. Then it lists those crew ids
	/// found in UserDataManager.Crews, and finally reports on crew capacity.
	/// </summary>
	public static void ShowItemGetDialog(SvItemData[] items, long[] crews = null, Action<WindowResponse.Reply> onClosed = null)
	{
		string message = string.Empty;
		SvItemData[] array = items;
		foreach (SvItemData itemData in array)
		{
			if (itemData != null)
			{
				string itemText = CreateItemText(itemData.category, itemData.id, itemData.num);
				if (!string.IsNullOrEmpty(itemText))
				{
					message = message + itemText + "\n";
				}
			}
		}
		if (crews != null && crews.Length > 0)
		{
			// The unset crew count is read once. When it exceeds crew_max, an over-capacity notice
			// is shown, and in that branch the closing got-item line is not added.
			int unsetCrewCount = CrewUtil.GetUnsetCrewCount();
			long[] array2 = crews;
			foreach (long id in array2)
			{
				if (UserDataManager.Crews.ContainsKey(id))
				{
					SvUserCrewData crewData = UserDataManager.Crews[id];
					message = message + IconTagDef.Get_24(7, 0) + crewData.name + " ★" + crewData.rarity + "\n";
				}
			}
			if (unsetCrewCount > UserDataManager.Param.crew_max)
			{
				SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("RESULT_CREW_GET_OVER"));
			}
			else
			{
				int i = UserDataManager.Param.crew_max - unsetCrewCount;
				// Fewer than 5 free slots shows the remaining count. For example, crew_max 100
				// with 97 unset crews reports 3.
				if (i < 5)
				{
					int rnum = i;
					SingletonBase<UIInstantMessage>.Instance.Add(string.Format(Localization.Get("RESULT_CREW_GET_REMAIN"), rnum));
				}
				message += Localization.Get("QUEST_GOT_ITEM_MESSAGE");
			}
		}
		else
		{
			message += Localization.Get("QUEST_GOT_ITEM_MESSAGE");
		}
		UIDialogData param = new UIDialogData(Localization.Get("QUEST_GOT_ITEM_DETAIL_TITLE"), message, DialogBase.Type.Confirm, Localization.Get("DIALOG_BUTTON_OK"), Localization.Get("DIALOG_BUTTON_OK"));
		DialogMessage.Open(param, null, onClosed);
	}

	/// <summary>
	/// Wraps an owned hero as a category 6 item, keyed by hero_id, with a count and max of 1.
	/// </summary>
	public static SvItemData ConvertUserHeroData2ItemData(SvUserHeroData source)
	{
		return new SvItemData
		{
			category = 6,
			id = source.hero_id,
			max = 1,
			num = 1
		};
	}

	/// <summary>
	/// Converts each element in order into a new array of the same length.
	/// </summary>
	public static SvItemData[] ConvertUserHeroData2ItemData(SvUserHeroData[] source)
	{
		SvItemData[] array = new SvItemData[source.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = ConvertUserHeroData2ItemData(source[i]);
		}
		return array;
	}
}
