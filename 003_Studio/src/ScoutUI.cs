/*
 * Builds and runs the scout shop board. Start loads the background, runs the base setup and shows
 * the reset button and timer, then requests the lineup. The server response goes to AlignCell,
 * which creates cells in a fixed order: premium items, lineup slots, then wanted posters with
 * completed ones first. The reset button opens a confirm dialog; confirming consumes gems and
 * RefreshLineup rebuilds the board while keeping premium cells in front. A cell click opens a
 * hero, crew or item window priced through CampaignUtil, and the window's reply leads to a
 * purchase or exchange through PurchaseConnection_Scout. reset_free_count and need_reset_gem are
 * shared by the dialog, the button label and the reset request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LinqWrapper;
public class ScoutUI : PubShopUIBase
{
	[SerializeField] private UIEventListener m_reset_btn;
	[SerializeField] private UILabel m_refresh_time;
	[SerializeField]
	CampaignPartsBase reset_campagin;
	ConnectBase m_connector = new ConnectBase();

	// Debug.
	public bool develop = false;

	/// <summary>
	/// Set when a wanted-poster window opens and read by its reply handler; it may be null when no
	/// quest was returned.
	/// </summary>
	private SvQuestData tmp_jump_quest;

	/// <summary>
	/// The reset button and timer stay hidden until Start has assigned the click handler and
	/// requested the lineup.
	/// </summary>
	void Awake()
	{
		m_reset_btn.gameObject.SetActive(false);
		m_refresh_time.gameObject.SetActive(false);
		m_refresh_time.text = string.Empty;
	}
	protected override IEnumerator Start()
	{
		// The background loads first, then the base setup runs, and only after both finish are the
		// controls shown and the request sent.
		yield return StartCoroutine(LoadBg( ));
		yield return StartCoroutine(base.Start());

		m_reset_btn.gameObject.SetActive(true);
		m_refresh_time.gameObject.SetActive(true);

		m_reset_btn.onClick = OnClicked_Reset;

		Connection_GetUnitLineup();
	}

	/// <summary>
	/// Returns the held items of kind 18 whose count is not zero, or an empty array when there are
	/// none, so that AlignCell can always read Length.
	/// </summary>
	SvItemData[] GetWantedPosters( )
	{
		var posters_dic = UserDataManager.GetItemDatas(18);
		if( posters_dic == null ) {
			return new SvItemData[0];
		}
		return posters_dic.Values
			.Where(i=>i.num != 0)
				.ToArray();
	}


	/// <summary>指定の情報でセルを再構成</summary>
	void RefreshLineup(
		SvUserScoutItemData[] lineup,
		SvUserCrewData[] crew_data
	)
	{
		// 購入済みの枠をゲット.
		lineup = lineup.Where(i=>i.lineup_id!=0).ToArray();

		// 所属擬似レイアウト剥がし.
		m_grid.transform.DetachChildren();

		// 購入済みの情報を除去.
		var purchaced = m_cells.Where(
			i =>
			i.data == null ||
			i.data.PurchaseCategory == Scout.PurchaceCategory.ItemPack ||
			!i.IsUsing
			).ToArray();

		// Destroyed cells are also removed from m_cells, so the snapshot below holds only the
		// cells that survive: those with data, not ItemPack, and in use.
		foreach( var p in purchaced ) {
			Destroy(p.gameObject);
			m_cells.Remove(p);
		}

		// ソート準備.
		var trunk = m_cells.ToArray();
		// The snapshot is taken and m_cells is cleared so the surviving cells are re-added in
		// order: premium cells, then the new lineup, then the rest.
		m_cells.Clear();

		// プレミアムを先に.
		foreach( var t in trunk ) {
			// t.data is not null here, because cells with null data were destroyed above.
			if( t.data.PurchaseCategory == Scout.PurchaceCategory.PremiumItem ) {
				m_cells.Add(t);
				AddToGrid(t.gameObject);
			}
		}

		// キャンペーン確認.
		SvCampaignData campaign;
		// campaign may come back null; SetCellAppearanceCampaign then returns without marking
		// anything.
		CampaignUtil.HasCampaign( out campaign, CampaignTypeDef.SCOUT_GROUP_RATE, 0,0,0 );

		for( int i = 0; i < lineup.Length; i++ ) {
			ScoutCell c = CreateCell();
			var i_data = Scout.ScoutItem_Lineup.New(lineup[i],crew_data);
			c.BuildCell(i_data);

			SetCellAppearanceCampaign( c,i_data,campaign );

			AddToGrid(c.gameObject);
		}

		// プレミアムじゃないのを再設置.
		foreach( var t in trunk ) {
			if( t.data.PurchaseCategory != Scout.PurchaceCategory.PremiumItem ) {
				m_cells.Add(t);
				AddToGrid(t.gameObject);
			}
		}

		// The board is sized from the grid's actual child count, because the new lineup cells are
		// placed only through AddToGrid.
		CalcBoardSize(m_grid.GetChildList().size);
	}

	/// <summary>  添字じゃなくて、商品の中身を直接参照して値を突き合わせる.</summary>
	void AlignCell(
		SvUserScoutItemData[] lineup,
		SvUserCrewData[] crew_data,
		SvUserPremiumItemData[] pre_lineup,
		SvItemData[] wanted
	)
	{
		// 購入済みの枠をゲット.
		lineup = lineup.Where(i=>i.lineup_id!=0).ToArray();
		// 厳密にはサーバの件数分だけではない.
		int alloc_num = lineup.Length + pre_lineup.Length + wanted.Length;

		// The campaign is looked up once and applied to each premium and lineup cell; poster cells
		// receive no campaign marker.
		SvCampaignData campaign;
		CampaignUtil.HasCampaign( out campaign, CampaignTypeDef.SCOUT_GROUP_RATE, 0,0,0 );
		// リストの要素数を事前に確保し、要素の拡張で要素数を広げないようにする.
		m_cells = new List<ScoutCell>(alloc_num);

		// pre_lineup は一枠固定.
		foreach( var plu in pre_lineup ) {
			ScoutCell c = CreateCell();
			AddToGrid( c.gameObject );
			Scout.IScoutItem p_item = Scout.PremiumShopItem.New(plu);
			c.BuildCell(p_item);
			SetCellAppearanceCampaign( c, p_item, campaign );
		}

		foreach( var l in lineup ) {
			ScoutCell c = CreateCell();
			AddToGrid( c.gameObject );
			// A lineup_id of -1 produces a purchased-style cell with no item data and no campaign
			// marker.
			if( l.lineup_id == -1 ) {
				c.BuildCell_Purchased();
			} else {
				Scout.IScoutItem l_item = Scout.ScoutItem_Lineup.New(l,crew_data);
				c.BuildCell(l_item);
				SetCellAppearanceCampaign( c, l_item, campaign );
			}
		}

		{ // 指名手配チケ.
			var wanted_list = new List<SvItemData>(wanted);

			// まずは確定枠の確認.
			foreach( var plu in wanted ) {
				// heroList is indexed by the poster's item id. A poster is complete when its count
				// reaches the hero's wanted_poster requirement.
				var hero = BaseDataManager.GetBaseData().heroList[plu.id];
				if( hero.wanted_poster <= plu.num ) {
					ScoutCell c = CreateCell();
					AddToGrid( c.gameObject );
					c.BuildCell( Scout.ScoutItem_WantedPoster.New(plu) );
					// The entry is removed from the copy, not from the array being iterated, so
					// the loop below places only incomplete posters, after the complete ones.
					wanted_list.Remove(plu);
				}
			}

			// 残りを配置.
			foreach( var plu in wanted_list ) {
				ScoutCell c = CreateCell();
				AddToGrid(c.gameObject);
				c.BuildCell( Scout.ScoutItem_WantedPoster.New(plu) );
			}

			// Each input entry gets exactly one cell, so the precomputed count matches. For
			// example, 1 premium item, 4 lineup entries with non-zero ids and 2 posters make 7.
			CalcBoardSize(alloc_num);
		}
	}

	/// <summary>
	/// Only ItemPack items get the marker, and only when the campaign's param2 equals the item's
	/// category and its param3 equals the item's group id. The cast below expects ItemPack items to
	/// be ScoutItem_Lineup.
	/// </summary>
	void SetCellAppearanceCampaign( ScoutCell cell, Scout.IScoutItem item, SvCampaignData campaign )
	{
		if( campaign == null ){
			return;
		}
		if( item.PurchaseCategory != Scout.PurchaceCategory.ItemPack ) {
			return;
		}

		
		Scout.ScoutItem_Lineup i = (Scout.ScoutItem_Lineup)item;
		if( campaign.param2 == (int)i.Category && campaign.param3 == i.GroupId ){
			cell.m_campaign_appearance.SetNumber(string.Empty,0);
		}
	}

	/// <summary>
	/// Each branch picks the window, fills it and sets its reply handler, and then the shared tail
	/// stores the cell and opens it. Crew and unknown categories in the premium branch, and unknown
	/// categories in the lineup branch, return without opening anything.
	/// </summary>
	protected override void OnClicked_Cell(ScoutCell cell)
	{
		if( cell.data.PurchaseCategory == Scout.PurchaceCategory.WantedPoster ) {
			var transfer = (Scout.ScoutItem_WantedPoster)cell.data;
			SvHeroData hero = BaseDataManager.GetBaseData().heroList[transfer.ItemId];

			m_current_opening_window = m_hero_window;
			SetHeroInfoWindow( hero );
			// The quest returned here is kept for OnWindowResponse_WantedPoster, which builds the
			// jump dialog from it.
			this.tmp_jump_quest = DataContainerWindowBase.SetButtonText_WantedPoster( m_current_opening_window, hero.id );
			m_current_opening_window.eventWindowResponse = OnWindowResponse_WantedPoster;
		} else
		if( cell.data.PurchaseCategory == Scout.PurchaceCategory.PremiumItem ) {
			var pre = (Scout.PremiumShopItem)cell.data;
			var resource = ScoutCell.Conv2Enum( pre.PointType );
			var price = pre.Price;

			switch( cell.Category ) {
				case ScoutCategoryDef.Hero: {
					SvHeroData _hero = BaseDataManager.GetBaseData().heroList[pre.ItemId];
					m_current_opening_window = m_hero_window;
					SetHeroInfoWindow( _hero );
				}
				break;

				case ScoutCategoryDef.Crew:
					return;

				case ScoutCategoryDef.Item: {
					m_item_window.SetItem( pre.ItemType, pre.ItemId, pre.Num, true );
					m_current_opening_window = m_item_window;
				}
				break;

				default:
					return;
			}

			// The displayed price passes through CampaignUtil.GetCost with SCOUT_RATE, so an
			// active scout campaign changes the cost shown on the button.
			DataContainerWindowBase.SetButtonText_Scout( m_current_opening_window, cell.Category, resource, CampaignUtil.GetCost(price, CampaignTypeDef.SCOUT_RATE, 0,0,0) );
			m_current_opening_window.eventWindowResponse = OnWindowResponse;
		} else {
			// ScoutItem_Lineup
			Scout.ReqResource rate;
			int price = 0;

			switch( cell.Category ) {
				case ScoutCategoryDef.Hero:
				case ScoutCategoryDef.StayHero: {
					var val = (Scout.ScoutItem_Lineup)cell.data;
					SvHeroData _hero = BaseDataManager.GetBaseData().heroList[(int)val.ParamId];
					m_current_opening_window = m_hero_window;
					rate = val.Resource;
					price = val.Price;
					SetHeroInfoWindow( _hero );
				}
				break;

				case ScoutCategoryDef.Crew: {
					var val = (Scout.ScoutSellingItemBase)cell.data;
					m_crew_window.SetCrew( val.UserCrewData );
					rate = val.Resource;
					price = val.Price;
					// 特訓中とかこのままだと凄いことになるから特別にタイトルを再構成.
					string title = Localization.Get("SCOUT_INFO_WINDOW_TITLE_CREW");
					title = string.Format( title, val.UserCrewData.name );
					m_crew_window.m_window.TitleText = title;
					m_current_opening_window = m_crew_window;
				}
				break;

				case ScoutCategoryDef.Item: {
					var val = (Scout.ScoutItem_Lineup)cell.data;
					m_item_window.SetItem( val.ItemKind, (int)val.ParamId, val.Num, true );
					rate = val.Resource;
					price = val.Price;
					m_current_opening_window = m_item_window;
				}
				break;

				default:
					return;
			}

			DataContainerWindowBase.SetButtonText_Scout( m_current_opening_window, cell.Category,rate,CampaignUtil.GetCost(price, CampaignTypeDef.SCOUT_RATE, 0,0,0) );
			m_current_opening_window.eventWindowResponse = OnWindowResponse;
		}
	 
		// The reply handlers read the clicked cell back by casting window.Data to ScoutCell.
		m_current_opening_window.Data = cell;
		m_current_opening_window.Open();
		
	}

	// 押されたセルはこいつ経由で持ってくる.
	private void OnWindowResponse_WantedPoster( WindowResponse.Reply reply,DataContainerWindowBase window )
	{
	 	ScoutCell cell = (ScoutCell)window.Data;
		var tr = (Scout.ScoutItem_WantedPoster)cell.data;
		// Below MaxNum, the player is offered a jump to the stored quest, with its area title
		// passed as the dialog's format string; nothing happens when no quest was stored. At
		// MaxNum or above, the exchange runs instead.
		if( tr.CurrentNum < tr.MaxNum ) {
			if( this.tmp_jump_quest != null ) {
				var area = DataTableManager.GetData<MapArea>(this.tmp_jump_quest.area_id);
				DialogBase.SetContextFormatStrings(new string[]{area.GetTitle()});
				ItemBoxTabWantedPoster.EvalJumpQuestDialog(this.tmp_jump_quest);
			}
		} else {
			Connection_Exchange(cell.data);
		}
	}



	// 押されたセルはこいつ経由で持ってくる.
	private void OnWindowResponse( WindowResponse.Reply reply,DataContainerWindowBase window )
	{
		// The reply value is not inspected; every response of this window leads to
		// Connection_Purchase.
		Connection_Purchase( window );
	}
	
	private void OnClicked_Reset(GameObject go)
	{

		UIDialogData dlg_param;
		// While free resets remain, the dialog shows the free count. Otherwise it shows the gem
		// cost after the SCOUT_RESET_DISCOUNT_RATE campaign is applied.
		if( this.reset_free_count > 0 ) {
			string details = "You have [ff8100]{0}[-] times to free refresh lineup";
			dlg_param = new UIDialogData(
				Localization.Get( "SCOUT_RESET_TITLE" ),
				string.Format(details,this.reset_free_count ),
				DialogBase.Type.Confirm,
				"FREE",
				string.Empty
			);
		} else {
			dlg_param = new UIDialogData(
			Localization.Get( "SCOUT_RESET_TITLE" )
			, Localization.Get( "SCOUT_RESET_CONTEXT" )
			, DialogBase.Type.Confirm
			, "<icon=font_gem_icon_32>" + CampaignUtil.GetCost(need_reset_gem, CampaignTypeDef.SCOUT_RESET_DISCOUNT_RATE,0,0,0)
			, string.Empty
			);
		}

		
		DialogMessage.Open(
			dlg_param
			, null
			, rep => {
			if (rep == WindowResponse.Reply.Affirmative) {
				// The reset runs only on an affirmative reply.
				Connection_ResetLineup ();
			}
		}
		, true
		, UIAnchor.Side.Center
		, PANEL_TYPE.UI_DIALOG
		, true
		);
	}

	private int need_reset_gem;
	private int reset_free_count = 0;
	private void SetResetGemNum(int gem)
	{
		string gem_text = string.Empty;
		if( this.reset_free_count > 0 ) {
		
			// With free resets, the campaign's extra condition is forced to false and the label
			// reads FREE. Otherwise, SetNumber fills the {0} placeholder with the gem count.
			this.reset_campagin.funcAdditionalCondition = ()=> false;
			gem_text = Localization.Get( "SCOUT_RESET" ) + "\n" + "FREE";
		} else {
		// マスター参照するほどじゃないかな.
			gem_text = Localization.Get( "SCOUT_RESET" ) + "\n<icon=font_gem_icon_24>{0}";
		}

		this.need_reset_gem = gem;
		reset_campagin.SetNumber( gem_text, gem );
	}

	private void Connection_GetUnitLineup()
	{
		m_connector.Request(
			GameGetUserScoutLineupRequest.Create(),
			(success, response) => {

				if (success) {
					// Unity overloads == so that a destroyed component compares equal to null,
					// which lets this skip responses that arrive after the screen is gone.
					if( this == null ) {
						return;
					}
					GameGetUserScoutLineupResponse res = (GameGetUserScoutLineupResponse)response;

					if( 0 < res.is_renewed ) {
						SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get("SCOUT_LINEUP_CHANGED"), ColorType.InstMessage_Accept );
					}

					SetRefreshTime(m_refresh_time, res.refresh_unix_time);

					// 取得したリストにてセルを展開.
					AlignCell(
						res.scout_items,
						res.scout_crew_datas,
						res.premium_items,
						GetWantedPosters()
					);

					// The reset cost shown is 0 while free resets remain, and the server's
					// reset_cp otherwise.
					SetResetGemNum(this.reset_free_count>0 ? 0 : res.reset_cp );
				}
			},
			false,
			true
				);
	}

	private void Connection_ResetLineup()
	{
		int conceal_discount = 0;
		if (CampaignUtil.IsCampaignValid (CampaignTypeDef.SCOUT_RESET_DISCOUNT_RATE)) {
			// The request carries 8 while the reset discount campaign is valid, and 0 otherwise;
			// the amount consumed is the discounted cost.
			conceal_discount = 8;
		}
		ResourceConsumeManager.Consume(
			ConsumeType.CP,
			CampaignUtil.GetCost(need_reset_gem, CampaignTypeDef.SCOUT_RESET_DISCOUNT_RATE, 0,0,0),
			null,
			true,
			GameResetUserScoutLineupRequest.Create (conceal_discount ),
			(success, response) => {

				if (success) {
					GameResetUserScoutLineupResponse res = (GameResetUserScoutLineupResponse)response;

					// 取得したリストにてセルを再展開.
					RefreshLineup(
						res.scout_items,
						res.scout_crew_datas
						);
					// The decrement happens first. With one free reset left the count becomes 0, 0
					// <= 0 holds, and the next cost is res.reset_cp; with two left it becomes 1
					// and the next reset is free.
					SetResetGemNum((this.reset_free_count-=1)<=0 ? res.reset_cp : 0);

					// The value sent is need_reset_gem as just updated by the SetResetGemNum call
					// above.
					GoAnalytics.TrackEvent(
						"Refresh_the_board"
						,new Dictionary<string,object>{
						{"category","Gem_Spend"},{"value",this.need_reset_gem}}
					);
				}
			}
		);
	}

	/// <summary>お得商品の購入.</summary>
	private void Connection_PremiumItem( DataContainerWindowBase window )
	{
		var cell = (ScoutCell)window.Data;
		var data = cell.data as Scout.PremiumShopItem;

		new Scout.PurchaseConnection_Scout(window);
	}

	private void Connection_Purchase( DataContainerWindowBase window )
	{
		var holder = (ScoutCell)window.Data;
		var data = holder.data as Scout.ScoutItem_Lineup;

		// クルー購入時の特例.
		if( data != null && data.Category == ScoutCategoryDef.Crew ) {
			// A crew purchase is refused with a dialog, and no connection is created, when the
			// unset crew count has reached crew_max.
			int unset_num = CrewUtil.GetUnsetCrewCount();
			if (UserDataManager.Param.crew_max <= unset_num) {
				DialogMessage.Open(DIALOG_KIND.SCOUT_CREW_MAX,null,null);
				return;
			}
		}
		
		var item = holder.data;

		new Scout.PurchaseConnection_Scout(window);
	}

	private void Connection_Exchange(Scout.IScoutItem item)
	{
		// The connection is built from the window that is currently open, not from the item
		// argument.
		new Scout.PurchaseConnection_Scout(this.m_current_opening_window);
	}
}
