/*
 * Builds the item tab of the item box. It gathers the user's owned items from a fixed set of
 * categories, plus event chest items tied to active campaigns, and feeds them to a dynamic
 * scrolling list. It also wires each cell's button to the matching use action. LoadItemData must
 * run before CreateCell, which sizes the list from m_items; ScrollInCallBack then fills each
 * visible cell, and a click goes through OnClickButtonDelegate, which confirms and sends a use
 * request, shows a warning, or switches scene. After a successful use, UseItem either asks the
 * window to rebuild the whole list (count reached zero) or refreshes that cell and every ticket
 * cell's use counts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// アイテムボックスにアイテムを取得する実装クラス
public class ItemBoxTabItem : ItemBoxTab
{
	private List<SvQuestData> m_quests;

	// コンストラクタ
	public ItemBoxTabItem() { }
	private void MargeDictionary(Dictionary<int, SvItemData> src, Dictionary<int, SvItemData> dst)
	{
		foreach (int itemKey in src.Keys) {
			dst[src[itemKey].category * 1000 + itemKey] = src[itemKey];
		}
	}
	// アイテムリスト作成
	public override void LoadItemData()
	{
		// Category keys read from UserDataManager.Items; their order here sets the display order
		// of the list.
		int[] typeArray = { 
			8,9,10,1000,2000,26,
			100,300,200,30,90,35
		};

		m_items = new List<SvItemData>();

		// Event chest items for active campaigns are added before the category loop, so they head
		// the list.
		CheckEventEffectItem(CampaignTypeDef.AREA_CHEST_EVENT_OPEN);
		CheckEventEffectItem(CampaignTypeDef.AREA_TRAVEL_OPEN);
		CheckEventEffectItem(CampaignTypeDef.AREA_ADVENT_OPEN);

		foreach (var type in typeArray) {
			if (UserDataManager.Items.ContainsKey(type)) {
				foreach (SvItemData data in UserDataManager.Items[type].Values) {
					// Entries with a count of zero are kept out of the list.
					if (data.num != 0)
						m_items.Add(data);
				}
			}
		}
		base.LoadItemData();
	}
	private void CheckEventEffectItem(CampaignTypeDef c_type)
	{
		SvCampaignData camp;
		SvEventData seventData = null;
		// Only a campaign that both exists and is valid counts; its param1 names a map series, and
		// that series' first id is taken as the area to check.
		if (CampaignUtil.HasCampaign(out camp, c_type)
			&& CampaignUtil.IsCampaignValid(c_type)) {

			MapSeries ms = DataTableManager.GetData<MapSeries>(camp.param1);
			int area_id = ms.GetIds()[0];
			// The chest is listed only if the user has that area, event data exists for it, and
			// the user holds at least one chest whose id equals the event's effect_item_id.
			if (UserDataManager.Areas.ContainsKey(area_id)) {
				seventData = BaseDataManager.GetEventDataByAreaId(area_id);
				if (seventData != null) {
					if (UserDataManager.Items.ContainsKey((int)ItemTable.ItemCategory.EVENT_CHEST)) {
						foreach (SvItemData data in UserDataManager.Items[(int)ItemTable.ItemCategory.EVENT_CHEST].Values) {
							if (data.num > 0) {
								if (seventData.effect_item_id == data.id) {
									m_items.Add(data);
								}
							}
						}
					}
				}
			}
		}
	}

	// アイテムリストからAddCell
	public override bool CreateCell(Object prefab, Transform parent)
	{
		// Returns false when the list is missing or empty, which the window treats as the
		// empty-tab case; LoadItemData must have run first.
		if (m_items == null) {
			return false;
		}
		if (!base.CreateCell(prefab, parent)) {
			return false;
		}

		var dynamic_content = parent.GetComponent<UIDynamicContent>();
		// The dynamic content creates only the cells it needs and calls ScrollInCallBack with a
		// list index and a cell transform to fill.
		dynamic_content.Initialize(
			m_items.Count,
			ScrollInCallBack,
			null
		);
		return m_items.Count > 0;
	}
	private void ScrollInCallBack(int index, Transform t)
	{
		// ユーザーの持っているアイテムリスト
		SvItemData item = m_items[index];

        var cell = t.GetComponent<ItemBoxCell>();

        // Init runs first because the cell transform may have shown a different item before.
        cell.Init();
        CreateCellOne(cell, item);

		// Job change items always get their label, but the button only acts once the vortex job
		// change area is unlocked.
		if (item.category == (int)ItemTable.ItemCategory.JOB_CHANGE) {
			cell.SetButtonText(Localization.Get("ITEM_BOX_BUTTON_JOB_CHANGE_ITEM"));

			if (UserDataManager.Areas.ContainsKey(GameDef.AREA_ID_JOBCHANGE_VORTEX)) {
				cell.SetButtonDelegate(OnClickButtonDelegate);
			}
		} 
		else if(ItemUtil.CanUse(item)) {
			// Gold and food tickets get two buttons (single and multiple use), other usable items
			// get one button, and items that cannot be used get a disabled button.
			if (item.category == (int)ItemTable.ItemCategory.RESOURCE_TICKET_GOLD ||
				item.category == (int)ItemTable.ItemCategory.RESOURCE_TICKET_FOOD) {
				SetTicketCell(cell, item);
			}
			else {
				if (item.category == (int)ItemTable.ItemCategory.EQ_WPN_KEEP ||
					item.category == (int)ItemTable.ItemCategory.EQ_AMR_KEEP ||
					item.category == (int)ItemTable.ItemCategory.EQ_ACC_KEEP) {
					// Equipment keep items are locked behind the training tutorial step.
					cell.SetLock(TutorialIngameDef.SIM_Training);
				}
				cell.SetButtonText(ItemUtil.GetUseButtonText(item));
				cell.SetButtonDelegate(OnClickButtonDelegate);
			}
		}
		else {
			cell.DisableButton();
		}
        cell.SetNumMultiply(item.num);
    }

	private void SetTicketCell(ItemBoxCell cell, SvItemData item)
	{
		string useText = ItemUtil.GetUseButtonText(item);
		// The single-use button routes through OnClickButtonDelegate with the cell's own button,
		// so the same checks apply as for a normal click.
		UIEventListener.VoidDelegate d_one = delegate(GameObject go) {
			OnClickButtonDelegate(cell.m_button.gameObject);
		};

		int canUseNum = GetCanUseNum(item);
		string useTextMult = ItemUtil.GetUseButtonTextMultiple(item, canUseNum);
		UIEventListener.VoidDelegate d_more = null;
		// The multiple-use button is only active when at least two tickets fit under the resource
		// cap.
		if(canUseNum > 1) {
			d_more = delegate (GameObject go) {
				OnClickMultipleUse(go, cell, item, canUseNum);
			};
		}

		cell.SetButtonTwo(useText, d_one, useTextMult, d_more);
	}

	private int GetCanUseNum(SvItemData item)
	{
		// Treats item.id as the amount one ticket gives and caps the count by the free space.
		// Example: gold_max 1000, gold 400, item.id 100 gives 600 / 100 = 6; holding 10 tickets
		// yields 6, and holding 3 yields 3. Integer division rounds down, so 650 of free space
		// also gives 6. Other categories keep the default of 1.
		int canUseNum = 1;
		int maxResource = 0;
		int createResource = 0;
		switch(item.category) {
			case (int)ItemTable.ItemCategory.RESOURCE_TICKET_GOLD:
				maxResource = UserDataManager.Param.gold_max - UserDataManager.Param.gold;
				createResource = maxResource / item.id;
				if (createResource > item.num) {
					canUseNum = item.num;
				}
				else {
					// When the free space is smaller than one ticket this is 0, which leaves only
					// the single-use button active.
					canUseNum = createResource;
				}
				break;
			case (int)ItemTable.ItemCategory.RESOURCE_TICKET_FOOD:
				maxResource = UserDataManager.Param.food_max - UserDataManager.Param.food;
				createResource = maxResource / item.id;
				if (createResource > item.num) {
					canUseNum = item.num;
				}
				else {
					canUseNum = createResource;
				}
				break;

		}
		return canUseNum;
	}

	public override void OnClickButtonDelegate(GameObject go)
	{
		// The button sits two levels below the ItemBoxCell in the hierarchy, so the cell is taken
		// from the grandparent.
		ItemBoxCell cell = go.transform.parent.parent.GetComponent<ItemBoxCell>();
		SvItemData item = cell.GetItem();

		// Master item data is looked up by the item's category, and its item_def_id picks the
		// action below.
		ClItemData mst_item = DataTableManager.GetData<ClItemData>(item.category);
		UIDialogData dialog = DataTableManager.GetData<UIDialogData>(47);

		// Sets the dialog's format text to the item icon with a count of one before any confirm
		// dialog opens.
		DialogBase.SetContextFormatStrings(new string[] { IconTagDef.Get_24(mst_item.item_def_id,0) + "x1" });
		switch (mst_item.item_def_id) {
			// ピッケル
			case (int)ItemTable.ItemDef.PICKEL:
				DialogPossessResource.Open(dialog, null, delegate(WindowResponse.Reply rep) {
					if (rep == WindowResponse.Reply.Affirm) {
						UseItem(go, cell, item);
					}
				}, mst_item.item_def_id, item.num);
				break;
			// PvPポーション
			case (int)ItemTable.ItemDef.PVP_POTION:
				// PvP and GA potions are refused with a message when the matching cost is already
				// at its maximum.
				if (UserDataManager.Param.pvp_cost >= UserDataManager.Param.pvp_cost_max) {
					SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ITEM_BOX_WARNING_PvP_POTION"));
				}
				else {
					DialogPossessResource.Open(dialog, null, delegate(WindowResponse.Reply rep) {
						if (rep == WindowResponse.Reply.Affirm) {
							UseItem(go, cell, item);
						}
					}, mst_item.item_def_id, item.num);
				}
				break;

			// GAポーション
			case (int)ItemTable.ItemDef.GA_POTION:
				if (UserDataManager.Param.ga_cost >= UserDataManager.Param.ga_cost_max) {
					SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ITEM_BOX_WARNING_GP_POTION"));
				}
				else {
					DialogPossessResource.Open(dialog, null, delegate(WindowResponse.Reply rep) {
						if (rep == WindowResponse.Reply.Affirm) {
							UseItem(go, cell, item);
						}
					}, mst_item.item_def_id, item.num);
				}
				break;

			//資源チケット
			// 金
			case (int)ItemTable.ItemDef.RESOURCE_TICKET_GOLD:
				// Gold and food tickets follow the same three cases. If the resource is already
				// full, a warning is shown, with different text when the matching resource ship is
				// at max level. If one ticket would pass the cap, the user is asked to confirm.
				// Otherwise the ticket is used at once.
				if (UserDataManager.Param.gold >= UserDataManager.Param.gold_max) {
					if (IsResourceShipLevelMax((int)ItemTable.ItemDef.RESOURCE_TICKET_GOLD)) {
						SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_FULL_SHIP_MAX"));
					} else {
						SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_FULL"));
					}
				}
				else if (UserDataManager.Param.gold + item.id > UserDataManager.Param.gold_max) {
					UIDialogData d_tmp = new UIDialogData(Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_ROUND_CAPTION"), Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_ROUND"), DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
					DialogMessage.Open(d_tmp, null, delegate(WindowResponse.Reply rep) {
						if (rep == WindowResponse.Reply.Affirm) {
							SeManager.PlaySE("SIM_01");
							UseItem(go, cell, item);
						}
					});
				}
				else {
					SeManager.PlaySE("SIM_01");
					UseItem(go, cell, item);
				}
				break;

			// 糧
			case (int)ItemTable.ItemDef.RESOURCE_TICKET_FOOD:
				if (UserDataManager.Param.food >= UserDataManager.Param.food_max) {
					if (IsResourceShipLevelMax((int)ItemTable.ItemDef.RESOURCE_TICKET_FOOD)) {
						SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_FULL_SHIP_MAX"));
					}
					else {
						SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_FULL"));
					}
				}
				else if (UserDataManager.Param.food + item.id > UserDataManager.Param.food_max) {
					UIDialogData d_tmp = new UIDialogData(Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_ROUND_CAPTION"), Localization.Get("ITEM_BOX_WARNING_RESOURCE_TICKET_ROUND"), DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
					DialogMessage.Open(d_tmp, null, delegate(WindowResponse.Reply rep) {
						if (rep == WindowResponse.Reply.Affirm) {
							SeManager.PlaySE("SIM_02");
							UseItem(go, cell, item);
						}
					});
				}
				else {
					SeManager.PlaySE("SIM_02");
					UseItem(go, cell, item);
				}
				break;

			// ガチャチケット
			case (int)ItemTable.ItemDef.GACHA_TICKET:
			case (int)ItemTable.ItemDef.GACHA_TICKET_INV:
				// The window is asked to close and the sim ground objects are released before
				// leaving for the gacha scene.
				m_close_callback();
				SimGround.UnmanageObject();
				SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.gacha));
				break;

			// マッチスティック
			case (int)ItemTable.ItemDef.EQ_WPN_KEEP:
			case (int)ItemTable.ItemDef.EQ_AMR_KEEP:
			case (int)ItemTable.ItemDef.EQ_ACC_KEEP:
				SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.compose));
				break;

			// 職業チケット
			case (int)ItemTable.ItemDef.JOB_CHANGE:
				SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.vortex_map));
				break;

			case (int)ItemTable.ItemDef.EVENT_CHEST:
				SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.chest_map));
				break;
		}
	}

	/// <summary>
	/// 指定したリソース船がマックスレベルかどうかを判定
	/// </summary>
	private bool IsResourceShipLevelMax(int item_def)
	{
		// Searches the user's ships for one of the matching resource type whose level has reached
		// the length of its level table, and returns false when none is found.
		switch (item_def) {
			// 金庫船
			case (int)ItemTable.ItemDef.RESOURCE_TICKET_GOLD:
				foreach (SvShipAllData ship in UserDataManager.Ships.Values) {
					var sv_ship = DataTableManager.GetData<ClShipData>(ship.ship_id);
					if (sv_ship != null && sv_ship.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD) {
						SvShipData mst_ship = BaseDataManager.GetSvShipData(ship.ship_id);
						// A ship counts as maxed when its level is at least the number of entries
						// in its master level array.
						if (ship.level >= mst_ship.level.Length) {
							return true;
						}
					}
				}
				break;
			case 90:
				SeManager.PlaySelect();
				switch (PlayerPrefs.GetInt("MAP_SERIES", 0)) {
					case 1:
						SimMain.ChangeSceneFromSim("map", SceneManager.Type.Object, true, true, true, true, true, true);
						break;
					case 6:
						SimMain.ChangeSceneFromSim("hard_map", SceneManager.Type.Object, true, true, true, true, true, true);
						break;
					case 7:
						SimMain.ChangeSceneFromSim("second_map", SceneManager.Type.Object, true, true, true, true, true, true);
						break;
					case 8:
						SimMain.ChangeSceneFromSim("hard_second_map", SceneManager.Type.Object, true, true, true, true, true, true);
						break;
				}
				break;
			// 牧場船
			case (int)ItemTable.ItemDef.RESOURCE_TICKET_FOOD:
				foreach (SvShipAllData ship in UserDataManager.Ships.Values) {
					var sv_ship = DataTableManager.GetData<ClShipData>(ship.ship_id);
					if (sv_ship != null && sv_ship.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD) {
						SvShipData mst_ship = BaseDataManager.GetSvShipData(ship.ship_id);
						if (ship.level >= mst_ship.level.Length) {
							return true;
						}
					}
				}
				break;
		}
		return false;
	}

	private void OnClickMultipleUse(GameObject go, ItemBoxCell cell, SvItemData item, int num)
	{
		// Uses the same confirm dialog as single use, but the icon text shows the chosen count.
		UIDialogData dialog = DataTableManager.GetData<UIDialogData>(47);
		DialogBase.SetContextFormatStrings(new string[] { IconTagDef.Get_24(item.category, item.id) + "x" + num });
		DialogPossessResource.Open(dialog, null, delegate(WindowResponse.Reply rep) {
			if (rep == WindowResponse.Reply.Affirm) {
				// The ticket sound plays once the request is sent, before its reply arrives.
				UseItem(go, cell, item, num);
				ClItemData mst_item = DataTableManager.GetData<ClItemData>(item.category);
				switch (mst_item.item_def_id) {
					case (int)ItemTable.ItemDef.RESOURCE_TICKET_GOLD:
						SeManager.PlaySE("SIM_01");
						break;
					case (int)ItemTable.ItemDef.RESOURCE_TICKET_FOOD:
						SeManager.PlaySE("SIM_02");
						break;
				}
			}
		}, item.category, item.num);
	}

	private void UseItem(GameObject go, ItemBoxCell cell, SvItemData item, int num = 1)
	{
		ConnectBase connector = new ConnectBase();

		// 使用後に別のアイテムのボタンを押されたら処理が失敗するので
		// アイテム使用通信中は他アイテムボタン押下を無効にする
		go.GetComponent<Collider>().enabled = false;

		// 通信中に画面外に行ったとき用
		connector.Request(GameUseItemRequest.Create(item.category, item.id, num), (success, response) => {
			if (this == null) {
				return;
			}
			if (success) {
				// Only a successful reply changes the local count; the button's collider is
				// re-enabled on success and failure alike.
				item.num -= num;
				// 中身が0になったらアイテムリスト全更新
				if (item.num == 0) {
					// m_refesh_callback is set by the window to rebuild the whole list, which
					// drops the emptied entry.
					m_refesh_callback();
				}
				else {
					ResetCell(cell, item);
				}
			}
			go.GetComponent<Collider>().enabled = true;
		}, false);
	}

	private void ResetCell(ItemBoxCell cell, SvItemData item)
	{
		// Using a ticket changes the resource total, so every ticket cell under the same parent
		// has its buttons rebuilt with fresh use counts.
		cell.SetNumMultiply(item.num);
		Transform parentObj = cell.gameObject.transform.parent;
		var cells = parentObj.GetComponentsInChildren<ItemBoxCell>();
		foreach(var c in cells){
			var item_tmp = c.GetItem();
			if (item_tmp != null) {
				if (item_tmp.category == (int)ItemTable.ItemCategory.RESOURCE_TICKET_GOLD || item_tmp.category == (int)ItemTable.ItemCategory.RESOURCE_TICKET_FOOD) {
					SetTicketCell(c, item_tmp);
				}
			}
		}
	}
}
