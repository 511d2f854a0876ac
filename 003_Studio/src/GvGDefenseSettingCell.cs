/*
 * Shows one of the player's own defense deck slots at a location, read from
 * UserDataManager.GvGDeckList by location and slot index. The cell builds a ship icon per deck
 * entry and records those ships by id so the edit window can preselect them. Editing is allowed
 * only in the preparing phase. The edit button opens a sortie selection window, and a YES reply
 * rebuilds the cell and asks the owning window to recompute deck counts and limits.
 */
using UnityEngine;
using System.Collections.Generic;
public class GvGDefenseSettingCell : MonoBehaviour
{
	[SerializeField] protected UIEventListener m_edit_deck;
	[SerializeField] protected UIButton m_edit_deck_button;
	[SerializeField] protected UILabel m_edit_button_txt;
	[SerializeField] protected UILabel m_edit_comment;
	[SerializeField] protected UIGrid m_icon_grid;
	[SerializeField] protected GameObject m_deck_none;

	private GvGDefenseSettingWindow m_defense_window;
	/// <summary>
	/// Stays -1 until SetDefenseDeck runs; RefreshDefenseDeck does nothing while this or the index
	/// is -1.
	/// </summary>
	private int m_location_id = -1;
	private int m_index = -1;
	/// <summary>
	/// Keyed by the ship_id of each deck entry; the edit handler looks user ships up by their key
	/// to decide which start out selected.
	/// </summary>
	private Dictionary<long, SvSortieShipData> m_deck_ships = new Dictionary<long, SvSortieShipData>();
	
	public void SetDefenseDeck(int location, int index, GvGDefenseSettingWindow defense_window)
	{
		SvSortieShipData[] ships = null;
		m_location_id = location;
		m_index = index;
		m_edit_deck.onClick = this.OnClickEditButton;
		m_defense_window = defense_window;
		// The location and then the slot index must both be present; otherwise ships stays null
		// and the empty-deck placeholder is shown with the edit hint.
		if(UserDataManager.GvGDeckList.Count>0 && UserDataManager.GvGDeckList.ContainsKey(location) && UserDataManager.GvGDeckList[location].ContainsKey(index)){
			ships = UserDataManager.GvGDeckList[location][index].deck;
		}
		if(ships != null)
		{
			var parent = m_icon_grid.transform;
			foreach (var ship in ships)
			{
				if(ship == null)continue;
				// Entries with the same ship_id overwrite each other in the map, but each one
				// still gets its own icon.
				m_deck_ships[ship.ship_id] = ship;
				var icon = ShipIcon.Create();
				icon.SetSortieShip(ship, false);
				var myTra = icon.transform;
				myTra.parent = parent;
				myTra.localPosition = Vector3.zero;
				myTra.localRotation = Quaternion.identity;
				myTra.localScale = Vector3.one;
			}
			m_deck_none.SetActive(false);
			m_icon_grid.repositionNow = true;
		}
		else
		{
			m_deck_none.SetActive(true);
			m_edit_comment.text = Localization.Get("GVG_DEFENSE_DECK_EDIT_TEXT");
		}
		// Outside the preparing phase the edit button is disabled; SetDeckEditable then also
		// replaces the comment with the invalid-phase text.
		if(((GvGMain)SingletonBase<SceneObject>.Instance).GvGData.PhaseId != (int)MasterDataTable.GUILD_GVG_PHASE.PREPARING)
		{
			SetDeckEditable(false);
		}
		else
		{
			SetDeckEditable(true);
		}
	}


    /// <summary>
    /// 表示更新
    /// </summary>
	public void RefreshDefenseDeck()
	{
		if(m_location_id == -1 || m_index == -1) return;
		// Old icons are removed and destroyed and the ship map is cleared first, so the rebuild
		// does not stack icons or keep entries for ships no longer in the deck.
		foreach (var child_transform in m_icon_grid.GetChildList()){
			m_icon_grid.RemoveChild(child_transform);
			GameObject.Destroy(child_transform.gameObject);
		}
		m_deck_ships.Clear();
		this.SetDefenseDeck(m_location_id, m_index, m_defense_window);
	}

	public void SetDeckEditable(bool is_enabled, string msg = "")
	{
		m_edit_deck_button.isEnabled = is_enabled;
		if(is_enabled)
		{
			m_edit_button_txt.text = Localization.Get("GVG_DEFENSE_DECK_EDIT_BUTTON");
		}
		else
		{
			m_edit_button_txt.text = Localization.Get("GVG_DEFENSE_DECK_EDIT_DISABLE");
		}
		if(((GvGMain)SingletonBase<SceneObject>.Instance).GvGData.PhaseId != (int)MasterDataTable.GUILD_GVG_PHASE.PREPARING)
		{
			m_edit_comment.text = Localization.Get("GVG_DEFENSE_INVALID_PHASE");
		}
		else
		{
			// During the preparing phase an empty message leaves the current comment text in
			// place.
			if(msg != string.Empty) m_edit_comment.text = msg;
		}
	}

	private void OnClickEditButton(GameObject go)
	{
		List<SvShipAllData> myShips = new List<SvShipAllData>();
		List<SvShipAllData> formationShips = new List<SvShipAllData>();
		int party_max = (int)BaseDataManager.GetDefineData(DefineDataType.GUILD_GVG_DEFENSE_MAX);
		// A define value of zero or less falls back to 5 slots.
		if(party_max <= 0) party_max = 5;
		// そもそも枠分だけを作る
		myShips.Clear();
		formationShips.Clear();
		if(UserDataManager.GvGDeckList.ContainsKey(m_location_id) 
		  && UserDataManager.GvGDeckList[m_location_id].ContainsKey(m_index) 
		  && UserDataManager.GvGDeckList[m_location_id][m_index] != null)
		{
			UserDataManager.SetUserShipFromSortieShipData(UserDataManager.GvGDeckList[m_location_id][m_index].deck);
		}
		foreach(SvShipAllData user_data in UserDataManager.Ships.Values)
		{
			// Ships at level 0 and gold or food resource ships are left out of the choices.
			if(user_data.level == 0) continue; // レベル0は含めない
			var data = DataTableManager.GetData<ClShipData>(user_data.ship_id);
			if(data.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD || data.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD)	continue; // 資源艦には用が無い
			myShips.Add(user_data);
			if(m_deck_ships.ContainsKey(user_data.key) && m_deck_ships[user_data.key] != null){
				formationShips.Add(user_data);
			}
		}
		// The location id and slot index are passed as the last two arguments, and the opened
		// window is stored in SortieSelect.m_window.
		SortieSelect.m_window = SortieSelectWindow.Open(
					myShips, 
					formationShips,
					party_max, this.OnCloseSortieWindow, true, false, 0, false, true, m_location_id, m_index);
	}

	private void OnCloseSortieWindow(WindowResponse.Reply rep)
	{
		// Any reply other than YES leaves the cell and the deck counts unchanged.
		if(rep == WindowResponse.Reply.YES)
		{
			this.RefreshDefenseDeck();
			m_defense_window.RefreshDeckCost();
		}
	}
}
