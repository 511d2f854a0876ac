/*
 * Builds the entries of the tab menu list. TabItemData holds one entry's display values, where -1
 * or empty tells SelectTabItemPart to hide a part, and SelectTabMenuListItem pairs that data with
 * its row. SelectTabMenuList turns the user's ships or heroes into TabItemData, and SetItems
 * replaces every current row with new ones from the prefab under the grid. Taps and drags go to
 * its private handlers, which forward to the public callbacks that SelectTabMenu sets.
 * OnSortChange reorders the rows by user hero data and renumbers them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タブ選択ウィンドウのリストアイテムの部分用データ
/// </summary>
public class SelectTabMenuListItem {
	public TabItemData ItemData;

	public SelectTabItemPart icon;
}

public class TabItemData {
	public int				id;
	public long				personal_id;
	public string			texture_path;
	public string			name;
	public int				unit_type;
	public int				job_level;
	public int				level;
	public int				crew_num;
	public int				crew_capacity;
	public int				rarity;
	public bool				is_info_button;
	public bool				is_leader;
	public bool				is_awoken;
	public string			none_text;
	public string			text_02;
	public bool				non_building_frame;
	//TravelPoints挿入文章
	public bool				is_travel_point;
	public string			rental_text;

	/// <summary>
	/// Defaults are what the row checks to hide parts: unit_type -1 hides the frame, level -1 the
	/// level label, crew_capacity -1 the crew text.
	/// </summary>
	public TabItemData () {
		personal_id = -1;
		texture_path = string.Empty;
		name = string.Empty;
		unit_type = -1;
		job_level = -1;
		level = -1;
		crew_num = -1;
		crew_capacity = -1;
		rarity = -1;
		is_info_button = false;
		is_leader = false;
		is_awoken = false;
		id = -1;
		none_text = string.Empty;
		text_02 = string.Empty;
		non_building_frame = false;
		is_travel_point = false;
		rental_text = string.Empty;
	}

	public bool IsRental() {
		// Only SetHeroItems fills rental_text, and only when unable_select_rental is set.
		return !string.IsNullOrEmpty (rental_text);
	}
}

/// <summary>
/// The list of the tab select menu: one SelectTabItemPart a ship or hero of the player, made
/// from the item prefab under the grid. A tap on an entry calls SelectItem, its info button
/// SelectInfo, a drag out of the list DragOutItem.
/// </summary>
public class SelectTabMenuList : MonoBehaviour
{
	[SerializeField] private GameObject m_item_prefab;
	[SerializeField] private UIGrid m_grid;
	[SerializeField] private UIScrollView m_scroll_view;

	public List<SelectTabMenuListItem> m_items = new List<SelectTabMenuListItem>();

	public Action<SelectTabItemPart> SelectItem;
	public Action<SelectTabItemPart> SelectInfo;
	public Action<SelectTabItemPart, Vector2> DragOutItem;

	private SortListHero m_hero_sort = new SortListHero();

	/// <summary>
	/// Every ship of the player.
	/// </summary>
	public void SetShipList()
	{
		// Passes -1 as the ship to leave out, no info button, and ships under construction kept.
		SetShipList(-1, false, false);
	}

	/// <summary>
	/// The player's ships but the one given (the one set now); with built_only the ships under
	/// construction are left out.
	/// </summary>
	public void SetShipList(long now_user_ship_id, bool is_info_button, bool built_only)
	{
		List<TabItemData> list = new List<TabItemData>();
		foreach (SvShipAllData ship in UserDataManager.Ships.Values) {
			// Any nonzero is_building counts as under construction.
			if (ship.key == now_user_ship_id || (built_only && ship.is_building != 0)) {
				continue;
			}
			TabItemData data = new TabItemData();
			data.personal_id = ship.key;
			data.id = ship.ship_id;
			data.texture_path = ShipBase.GetShipTexturePath(ship.ship_id, ship.level);
			SvShipData sv_ship = BaseDataManager.GetSvShipData(ship.ship_id);
			data.name = (sv_ship != null) ? sv_ship.ship_name : string.Empty;
			data.level = ship.level;
			// Crew is the number of soldier entries; crew_capacity stays -1, so ship rows show no
			// crew text.
			data.crew_num = (ship.soldiers != null) ? ship.soldiers.Length : 0;
			data.is_info_button = is_info_button;
			list.Add(data);
		}
		SetItems(list, SELECT_TAB_MENU_TYPE.SHIP);
	}

	/// <summary>
	/// The heroes that can board the ship: all the player's heroes but those already on it.
	/// </summary>
	public void SetOnboardHeroList(long user_ship_id)
	{
		HashSet<long> on_board = new HashSet<long>();
		SvShipAllData ship;
		// For an unknown ship or one without soldiers the set stays empty, and every hero is
		// listed.
		if (UserDataManager.Ships.TryGetValue(user_ship_id, out ship) && ship.soldiers != null) {
			foreach (SvSoldierTeamObj soldier in ship.soldiers) {
				if (soldier.hero != null) {
					on_board.Add(soldier.hero.user_hero_id);
				}
			}
		}
		SetHeroItems(hero => !on_board.Contains(hero.user_hero_id), false, SELECT_TAB_MENU_TYPE.HERO);
	}

	/// <summary>
	/// All the player's heroes but the one given; with unable_select_rental a hero lent out shows
	/// its rental text, and the menu refuses it.
	/// </summary>
	public void SetupHeroList(long now_user_hero_id, bool unable_select_rental)
	{
		SetHeroItems(hero => hero.user_hero_id != now_user_hero_id, unable_select_rental, SELECT_TAB_MENU_TYPE.HERO_SET);
	}

	/// <summary>
	/// Sorts the hero entries by the condition (SortListHero.HeroSortCondition).
	/// </summary>
	public void OnSortChange(int condition)
	{
		m_hero_sort.SortContidition(condition);
		// A pair with a hero missing from the user's heroes compares equal; List.Sort is not
		// stable, so such rows may move.
		m_items.Sort((a, b) => {
			SvUserHeroData hero_a, hero_b;
			if (!UserDataManager.Heroes.TryGetValue(a.ItemData.personal_id, out hero_a) ||
				!UserDataManager.Heroes.TryGetValue(b.ItemData.personal_id, out hero_b)) {
				return 0;
			}
			return m_hero_sort.CompareFunc(hero_a, hero_b);
		});
		for (int i = 0; i < m_items.Count; ++i) {
			// Index and the zero-padded name, such as 0007 for the eighth row, are redone to
			// follow the new order.
			m_items[i].icon.m_item_index = i;
			m_items[i].icon.name = i.ToString("D4");
		}
		Reposition();
	}

	private void SetHeroItems(Func<SvUserHeroData, bool> listed, bool unable_select_rental, SELECT_TAB_MENU_TYPE type)
	{
		List<TabItemData> list = new List<TabItemData>();
		foreach (SvUserHeroData hero in UserDataManager.Heroes.Values) {
			if (!listed(hero)) {
				continue;
			}
			bool awoken = HeroUtil.IsAwoken(hero.hero_id);
			ClHeroData cl_hero = DataTableManager.GetData<ClHeroData>(hero.hero_id);
			TabItemData data = new TabItemData();
			data.personal_id = hero.user_hero_id;
			data.id = hero.hero_id;
			data.texture_path = HeroUtil.GetTexturePath(hero.hero_id, CharacterData.CHARA_TEX_SIZE.S_SIZE);
			data.name = HeroUtil.GetName(hero.hero_id);
			// Without a table row the unit type stays -1, and the frame is hidden.
			data.unit_type = (cl_hero != null) ? cl_hero.unit_type_id : -1;
			data.is_awoken = awoken;
			data.job_level = hero.job_level;
			data.level = hero.level;
			data.rarity = hero.rarity;
			data.crew_num = HeroUtil.GetCrewNum(hero.user_hero_id);
			data.crew_capacity = hero.slot_num;
			data.is_info_button = true;
			data.is_leader = hero.is_leader == (int)LEADER_FLG.ON;
			// Without the flag, rental_text stays empty, so no hero counts as rental.
			if (unable_select_rental) {
				data.rental_text = HeroUtil.GetRentedText(hero);
			}
			list.Add(data);
		}
		SetItems(list, type);
	}

	private void SetItems(List<TabItemData> list, SELECT_TAB_MENU_TYPE type)
	{
		// Every old row is destroyed before the new ones are added.
		foreach (SelectTabMenuListItem item in m_items) {
			Destroy(item.icon.gameObject);
		}
		m_items.Clear();
		for (int i = 0; i < list.Count; ++i) {
			GameObject go = Instantiate(m_item_prefab);
			go.name = i.ToString("D4");
			m_grid.AddChild(go.transform);
			go.transform.localScale = Vector3.one;
			go.SetActive(true);

			SelectTabItemPart part = go.GetComponent<SelectTabItemPart>();
			part.m_item_index = i;
			part.m_tab_menu_type = type;
			// The rows get this list's handlers, so SelectItem and SelectInfo can change later
			// without setting the rows up again.
			part.Setup(list[i], OnSelectItem, OnSelectInfo);
			// part is declared inside the loop, so each drag handler forwards its own row.
			UIEventListener.Get(part.m_item_button.gameObject).onDrag = (GameObject drag, Vector2 delta) => OnDrag(part, delta);

			SelectTabMenuListItem item = new SelectTabMenuListItem();
			item.ItemData = list[i];
			item.icon = part;
			m_items.Add(item);
		}
		Reposition();
	}

	private void Reposition()
	{
		// The grid lays out again on its next update, and the scroll view returns to its start.
		m_grid.repositionNow = true;
		if (m_scroll_view != null) {
			m_scroll_view.ResetPosition();
		}
	}

	private void OnSelectItem(SelectTabItemPart part)
	{
		if (SelectItem != null) {
			SelectItem(part);
		}
	}

	private void OnSelectInfo(SelectTabItemPart part)
	{
		if (SelectInfo != null) {
			SelectInfo(part);
		}
	}

	private void OnDrag(SelectTabItemPart part, Vector2 delta)
	{
		if (DragOutItem != null) {
			DragOutItem(part, delta);
		}
	}
}
