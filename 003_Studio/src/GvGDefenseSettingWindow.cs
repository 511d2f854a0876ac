/*
 * Dialog for a location's defense settings. Open builds the window from its prefab, stores the
 * location and sends a location request. Only a successful reply stores the member decks, the two
 * deck limits and the color bonus and then calls SetUp. SetUp wires the buttons, writes the color
 * bonus into the map start data, fills the player's own slot cells and the member deck cells, and
 * applies the deck limits. Clearing asks for confirmation, sends a clear request, refreshes every
 * slot and then reapplies the limits. Closing runs the stored callback first; OnClosed unmanages
 * the member cells and destroys the window.
 */
using UnityEngine;

public class GvGDefenseSettingWindow : WindowContentBase
{
	[SerializeField] protected UIGrid m_member_deck_grid;
	[SerializeField] protected UIScrollBar m_member_deck_scroll;
	[SerializeField] protected UIScrollView m_member_deck_scroll_view;
	[SerializeField] protected UIEventListener m_deck_clear_button;
	[SerializeField] protected UILabel m_deck_cost;
	[SerializeField] protected UIEventListener m_log_button;
	[SerializeField] protected UIEventListener m_ranking_button;
	[SerializeField] protected GvGDefenseSettingCell[] m_deck_cell;


	[SerializeField] protected GameObject m_member_deck_prefab;
	private GameObject m_dummy_cell;
	private ConnectBase m_connector = new ConnectBase();
	private int m_location_id = -1;
	private System.Collections.Generic.List<GameObject> m_member_deck_cell = new System.Collections.Generic.List<GameObject>();
	private SvGvGMenberDefenseData[] m_member_decks;
	/// <summary>
	/// Defaults apply only until a server reply overwrites both limits.
	/// </summary>
	private int m_location_deck_limit = 10;
	private int m_my_deck_limit = 2;
	/// <summary>
	/// A bonus color of 0 means no color gets a bonus in SetUp.
	/// </summary>
	private int m_bonus_color;
	private float m_bonus_value = 1.0f;

	private System.Action m_window_response;
	/// <summary>
	/// Subscribers are combined here, but a non-null callback passed to Open is assigned and
	/// replaces any earlier one.
	/// </summary>
	public event System.Action eventWindowResponse {
        add { m_window_response += value; }
        remove { m_window_response -= value; }
    }
	
	public static GvGDefenseSettingWindow Open(int location_id, System.Action closed = null)
    {
        GvGDefenseSettingWindow window = Create<GvGDefenseSettingWindow>(
			"Assets/Resources/Prefabs/Interfaces/GvG/gvg_defense_setting_window.prefab", PANEL_TYPE.UI_DIALOG);
		window.SetTitle(Localization.Get("GVG_DEFENSE_TITLE"));
		window.m_location_id = location_id;
		// SetUp runs only from the success callback of this request, so on a failed request the
		// cells are never filled.
		window.GetDefenseSetting(location_id);
        if(closed != null) window.m_window_response = closed;
        window.Open();
        return window;
    }

	public void SetUp()
	{
		m_deck_clear_button.onClick = this.OnClickDeckClearButton;
		m_log_button.onClick = this.OnClickLogButton;
		m_ranking_button.onClick = this.OnClickRankingButton;

		// カラーボーナスの要素を計算する
		GameWork.s_map_start_data.m_bonus_color_type = m_bonus_color;
		// For example, with m_bonus_color 2 and m_bonus_value 1.5, the ColorTypeDef member with
		// value 2 (if one exists) gets 1.5 and every other member gets 1.0; a bonus color of 0
		// gives all of them 1.0.
		foreach (ColorTypeDef colorType in System.Enum.GetValues(typeof(ColorTypeDef)))
		{
			if ( m_bonus_color == (int)(colorType) && m_bonus_color != 0 )
			{
				GameWork.s_map_start_data.m_color_bonus[(int)colorType] = m_bonus_value;
			}
			else
			{
				GameWork.s_map_start_data.m_color_bonus[(int)colorType] = 1.0f;
			}
		}

		int cellCount = m_deck_cell.Length;
		for(int i = 0; i< cellCount; i++)
		{
			// Slot indices are 1-based and are used as keys under the location in GvGDeckList.
			m_deck_cell[i].SetDefenseDeck(m_location_id, i + 1, this);
		}
		if(m_member_decks != null && m_member_decks.Length > 0 && m_member_deck_prefab != null){
			foreach(var member_deck in m_member_decks){
				var prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/GvG/member_deck_cell.prefab") as GameObject;
				var member_cell = SceneManager.Instantiate(prefab) as GameObject;
				m_member_deck_grid.AddChild(member_cell.transform);
				// Each member cell is registered with UIManager and kept in the list so OnClosed
				// can unmanage it.
				UIManager.Manage(member_cell, true);
				m_member_deck_cell.Add(member_cell);
				var cell = member_cell.GetComponent<GvGDefenseMemberCell>();
				cell.SetUp(member_deck.deck, member_deck.member_name, this);
				member_cell.transform.localScale = Vector3.one;
			}
			m_member_deck_grid.repositionNow = true;
			m_member_deck_scroll_view.ResetPosition();
		}

		if (((GvGMain)SingletonBase<SceneObject>.Instance).GvGData.PhaseId != (int)MasterDataTable.GUILD_GVG_PHASE.PREPARING)
		{
			// The clear button is hidden outside the preparing phase, matching the slot cells'
			// edit lock.
			m_deck_clear_button.gameObject.SetActive(false);
		}
		this.RefreshDeckCost();
	}

	public override void Open()
	{
		base.Open();
	}

	public override void Close()
	{
		// The callback runs before the window closes, and DestroyWindow clears it afterwards.
		if(this.m_window_response != null) this.m_window_response();
		m_window.Close();
	}

	protected override void OnClosed()
	{
		foreach(var member in m_member_deck_cell)
		{
			UIManager.Unmanage(member);
		}
		base.OnClosed();
		this.DestroyWindow();
	}
	
	public override void DestroyWindow()
	{
		base.DestroyWindow();
		this.m_window_response = null;
	}

	public void RefreshDeckCost()
	{
		// The label counts the player's decks across all locations against the personal limit.
		m_deck_cost.text = string.Format(Localization.Get("GVG_DEFENSE_DECK_COUNT"),GetDefenseDeckCount(), m_my_deck_limit);
		// total starts at the player's deck count at other locations and grows by one per slot.
		// Example: limit 2, one deck elsewhere and one here gives total 1, so slot 0 passes and
		// slot 1 (total 2) is locked with the deck-limit text. This only locks slots;
		// SetDefenseDeck is what unlocks them.
		int total = GetDefenseDeckCount() - GetLocationMyDeckCount();
		int enemy = m_member_decks != null ? m_member_decks.Length : 0;
		for(int i =0;i<m_deck_cell.Length;i++)
		{
			if(total >= m_my_deck_limit)
			{
				m_deck_cell[i].SetDeckEditable(false,Localization.Get("GVG_DEFENSE_DECK_LIMIT"));
			}
			else if((enemy - GetLocationMyDeckCount()) >= m_location_deck_limit)
			{
				m_deck_cell[i].SetDeckEditable(false,Localization.Get("GVG_DEFENSE_LOCATION_LIMIT"));
			}
			total++;
			enemy++;
		}
	}

	private int GetDefenseDeckCount()
	{
		int count = 0;
		// A null or empty deck list counts as 0.
		if(UserDataManager.GvGDeckList == null || UserDataManager.GvGDeckList.Count == 0) return count;
		foreach(var location_defense in UserDataManager.GvGDeckList)
		{
			count += location_defense.Value.Count;
		}
		return count;
	}

	private int GetLocationMyDeckCount()
	{
		int count = 0;
		if(UserDataManager.GvGDeckList == null || UserDataManager.GvGDeckList.Count == 0 || !UserDataManager.GvGDeckList.ContainsKey(m_location_id)) return count;
		count = UserDataManager.GvGDeckList[m_location_id].Count;
		return count;
	}
	
	private void GetDefenseSetting(int location_id)
	{
		m_connector.Request(GameGvgLocationRequest.Create(location_id), (bool success, ServerWebResponse r)=>{
			if(success){
				var result = (GameGvgLocationResponse)r;
				m_member_decks = result.location_decks;
				m_location_id = location_id;
				m_my_deck_limit = result.defense_deck_limit;
				m_location_deck_limit = result.location_deck_limit;
				m_bonus_color = result.bonus_color;
				m_bonus_value = result.bonus_value;
				this.SetUp();
			}
		},true);
	}

	private void ClearDeckButton(WindowResponse.Reply rep)
	{
		if (rep != WindowResponse.Reply.YES) return;
		m_connector.Request(GameGvgClearDeckRequest.Create(m_location_id), (bool success, ServerWebResponse r)=>{
			if(success){
				// The local deck is cleared first, so the refreshed slot cells read empty slots;
				// the map is updated only when a map instance exists.
				UserDataManager.ClearUserGvgDeck(m_location_id);
				var result = (GameGvgClearDeckResponse)r;
				if(SingletonBase<GvGMap>.Instance != null){
					SingletonBase<GvGMap>.Instance.UpdateLocation(m_location_id, result.update_defenders);
				}
				int cellCount = m_deck_cell.Length;
				for(int i = 0; i< cellCount; i++)
				{
					// The refresh re-enables slots during the preparing phase, so RefreshDeckCost
					// must run after it to lock slots again with the new limits.
					m_deck_cell[i].RefreshDefenseDeck();
				}
				m_my_deck_limit = result.defense_deck_limit;
				m_location_deck_limit = result.location_deck_limit;
				RefreshDeckCost();
			}
		},true);
	}


    /// <summary>
    /// 守護深度クリアボタン
    /// </summary>
    /// <param name="go"></param>
	private void OnClickDeckClearButton(GameObject go)
	{
		DialogMessage.Open(DIALOG_KIND.GVG_DECK_CLEAR, null, ClearDeckButton);
	}

    /// <summary>
    /// 戦闘ログボタン
    /// </summary>
    /// <param name="go"></param>
	private void OnClickLogButton(GameObject go)
	{
		var window = GvGLogWindow.CreateAndOpenFullwindow();
		window.SetupBattleActionLog( m_location_id,true );
	}
    
    /// <summary>
    /// ランキングボタン
    /// </summary>
    /// <param name="go"></param>
    private void OnClickRankingButton(GameObject go)
    {
		RankingWindow.OpenGuildRanking(GuildRankingCountTypeDef.GUILD_GVG_POINT, (int)RankingWindow.GUILD_RANKING_TAB_TYPE.GVG);
    }
}
