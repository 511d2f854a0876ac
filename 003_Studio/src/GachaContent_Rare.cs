/*
 * Drives a premium gacha screen built from up to three packs, chosen by ascending id in
 * `ApplyGachaPack`. `Start` binds the buttons once. `UpdateContent` refreshes button states, the
 * possession label, the title and the banner, then rebinds `m_button_1` to the third pack when one
 * exists. A third pack of FREE or RARE tab type relabels `m_button_1`, and the RARE case also
 * writes its own possession text. Packs added through `AddGachaPack` take effect only after
 * `ApplyGachaPack` and `UpdateContent` run, and they flag a banner redraw.
 */
using UnityEngine;

public class GachaContent_Rare : GachaContentBase
{
	[SerializeField]
	protected UIEventListener m_preview_list_btn;

	public UILabel m_title;
	public UILabel m_title_2;
	public UILabel m_title_2_term;
	public UICustomLabel m_ticket_possess;
	public Transform m_banner_node;

	private SvGachaPack pack_1 = null;
	private SvGachaPack pack_2 = null;
	private SvGachaPack pack_3 = null;

	private GachaBanner m_banner = null;

	/// <summary>
	/// Set by `AddGachaPack`; it stays set until a banner exists to redraw, so an early add still
	/// triggers one redraw later.
	/// </summary>
	private bool need_refresh = false;

	public override GachaTypeDef GachaContentType
	{
		get { return GachaTypeDef.Premium; }
	}

	public GachaContent_Rare()
	{
	}

	private void Start()
	{
		ApplyGachaPack();

		// When both packs are matome, each button requests its own pack's matome count; otherwise
		// the 10 button requests `pack_1`'s matome count if `pack_1` is matome, or one draw of
		// `pack_2`.
		if( IsBothButtonMatome( pack_1 , pack_2 ) )
		{
			m_button_1 .Init(delegate(GameObject go) { OnClick_Gacha_BothMatome(pack_1);});
			m_button_10.Init(delegate(GameObject go) { OnClick_Gacha_BothMatome(pack_2);});
		}
		else
		{
			m_button_1		.Init(delegate(GameObject go) { OnClick_Gacha( pack_1 , false );});
			m_button_ticket	.Init(delegate(GameObject go) { OnClick_Gacha( pack_1 , false );});

			bool is_matome = GachaUtil.IsMatomeGacha( pack_1 );
			if( is_matome )
			{
				m_button_10		.Init(delegate(GameObject go) { OnClick_Gacha( pack_1 ,  true );});
			}
			else
			{
				m_button_10		.Init(delegate(GameObject go) { OnClick_Gacha( pack_2 , false );});
			}
		}

		m_preview_list_btn.onClick = OnClick_ViewList;

		// `UpdateContent` rebinds `m_button_1` at its end, replacing the handler set above. The
		// banner is created only after this call, so this first pass skips the banner redraw.
		UpdateContent();

		m_banner = CreateBanner(pack_1, m_banner_node);
	}

	public override void AddGachaPack(SvGachaPack pack)
	{
		GachaPack.Add(pack);
		need_refresh = true;
	}

	public override void UpdateContent()
	{
		if( IsBothButtonMatome( pack_1 , pack_2 ) )
		{
			SetButton_BothMatome( pack_1 , pack_2 );
		}
		else
		{
			SetButton( pack_1 , pack_2 );
		}

		SvGachaState state_1 = GachaUtil.GetPrimaryState_BetweenG1G2( pack_1 );
		string text = string.Empty;
		// Possession text is skipped when `state_1`'s `item_category` equals the `PAID_POINT`
		// value; a `pack_2` entry is appended after six spaces.
		if( state_1.item_category != (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.PAID_POINT )
		{
			if( state_1.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.GAME_POINT )
			{
				text += Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24(state_1.item_category, state_1.item_id) + SimFunc.GetResourcesStr(CommonUtil.GetUserParam(state_1.item_category));
			}
			else if( state_1.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.ITEM )
			{
				int point = 0;
				SvItemData item_data = UserDataManager.GetItemData( state_1.item_category , state_1.item_id );
				if( item_data != null )
				{
					point = item_data.num;
				}
				text += Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24(state_1.item_category, state_1.item_id) + point;
			}
		}

		if( pack_2 != null )
		{
			SvGachaState state_2 = GachaUtil.GetPrimaryState_BetweenG1G2( pack_2 );
			if( state_2.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.GAME_POINT )
			{
				text +=	"      "
						+ Localization.Get( "GACHA_POSSESS" )
						+ IconTagDef.Get_24(state_2.item_category, state_2.item_id)
						+ SimFunc.GetResourcesStr(CommonUtil.GetUserParam(state_2.item_category));
			}
			else if( state_2.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.ITEM )
			{
				int point = 0;
				SvItemData item_data = UserDataManager.GetItemData( state_2.item_category , state_2.item_id );
				if( item_data != null )
				{
					point = item_data.num;
				}
				text += "      " + Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24(state_2.item_category, state_2.item_id) + point;
			}
		}

		m_ticket_possess.Clear();
		m_ticket_possess.text = string.Empty;

		// A pack message wins; otherwise the label shows `pack_1`'s holding: the item count for
		// ITEM point types (0 when the item is absent), or the user parameter for its category.
		if(!string.IsNullOrEmpty(pack_1.message)){
			m_ticket_possess.SetTagText(pack_1.message);
		}else{
			SvGachaState state = GachaUtil.GetPrimaryState_BetweenG1G2( pack_1 );
			int held = state.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.ITEM ? ( UserDataManager.GetItemData( state.item_category, state.item_id )?.num ?? 0 ) : CommonUtil.GetUserParam( state.item_category );
			text = Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24( state.item_category, state.item_id) + SimFunc.GetResourcesStr(held);
			m_ticket_possess.SetTagText(text);
		}

		// A non-empty `term_message` selects the two-line title (name plus term) and hides the
		// single title.
		bool is_new_gacha = !string.IsNullOrEmpty( pack_1.term_message );
		m_title_2		.gameObject.SetActive( is_new_gacha );
		m_title_2_term	.gameObject.SetActive( is_new_gacha );
		m_title			.gameObject.SetActive( !is_new_gacha );

		string title_name = pack_1.name;
		if( is_new_gacha )
		{
			m_title_2.text		= title_name;
			m_title_2_term.text	= pack_1.term_message;
		}
		else
		{
			m_title.text = title_name;
		}

		// update banner
		if(m_banner != null )
		{
			// Only lineup entries flagged `is_pickup == 1` are passed to the banner.
			if(need_refresh)
			{
				// set pikcup info
				System.Collections.Generic.List<SvGachaLineup> lineup_list = new System.Collections.Generic.List<SvGachaLineup>();
				foreach(var lineup in pack_1.lineup_list)
				{
					if(lineup.is_pickup == 1)
						lineup_list.Add(lineup);
				}

				m_banner.Refresh(pack_1.banner, lineup_list.ToArray());

				need_refresh = false;
			}
		}

		// This is `m_button_1`'s final handler, since it runs after `Start`'s bindings: a single
		// draw of `pack_3` when present, else of `pack_1`.
		if(pack_3 != null)
		{
			m_button_1.Init(delegate(GameObject go) { OnClick_Gacha( pack_3 , false );});

			// The FREE tab only changes the label. The RARE tab shows `pack_3.num` with the
			// discounted price, then replaces the possession label with the held count of the item
			// named by `pack_3`'s state.
			if(pack_3.tab_type == (int)GameWebAPI.Defines.GachaTabType.FREE)
			{
				m_button_1.SetName(Localization.Get("GACHA_HAVE_FREE_GACHA"));
			}
			else if(pack_3.tab_type == (int)GameWebAPI.Defines.GachaTabType.RARE)
			{
				SvGachaState state = GachaUtil.GetPrimaryState_BetweenG1G2( pack_3 );
				string text_button = string.Format(Localization.Get("GACHA_NUM"), pack_3.num) + IconTagDef.Get_32( state.item_category, state.item_id ) + SimFunc.GetResourcesStr(state.discounted_point);
				m_button_1.SetName(text_button);

				// 保有ポイント
				int point = 0;
				SvItemData item_data = UserDataManager.GetItemData( state.item_category , state.item_id );
				if( item_data != null )
				{
					point = item_data.num;
				}
				string possess_text = Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24( state.item_category, state.item_id) + point;
				m_ticket_possess.SetTagText(possess_text);
			}
		}
		else
		{
			m_button_1.Init(delegate(GameObject go) { OnClick_Gacha( pack_1 , false );});
		}
	}

	public override void ApplyGachaPack()
	{
		GachaPack.Sort(
				delegate( SvGachaPack a , SvGachaPack b )
				{
					return a.id - b.id;
				}
				);
		pack_1 = null;
		pack_2 = null;
		pack_3 = null;
		// Ids 4, 1, 9, 2 sort to 1, 2, 4, 9: `pack_1` = 1, `pack_2` = 2, `pack_3` = 4, and 9 is
		// not used.
		foreach(SvGachaPack gacha_pack in GachaPack)
		{
			if( pack_1 == null )
			{
				pack_1 = gacha_pack;
				m_button_ticket		.SetState( pack_1 );
				m_button_1			.SetState( pack_1 );
				continue;
			}
			if( pack_2 == null )
			{
				pack_2 = gacha_pack;
				m_button_10		.SetState( pack_2 );
				continue;
			}
			if( pack_3 == null )
			{
				pack_3 = gacha_pack;
			}
		}
	}

	private void OnClick_ViewList(GameObject go)
	{
		GachaItemPreviewWindow.Open(pack_1);
	}

	private void OnClick_Gacha( SvGachaPack pack, bool selected_multi )
	{
		int num = 1;
		SvGachaState state = GachaUtil.GetPrimaryState_BetweenG1G2( pack );
		int price_type = state.item_category;
		int price_id = state.item_id;
		// Multi requests the matome count; single requests one draw, or 0 when the held parameter
		// is below the price or the held item is missing or at zero.
		if(selected_multi)
		{
			num = GachaUtil.GetMatomeNum(pack);
		}
		else
		{
			int price = GachaUtil.GetPrice( pack );
			if( CommonUtil.IsParameter( price_type ) )
			{
				if( CommonUtil.GetUserParam(price_type) < price )
				{
					num = 0;
				}
			}
			else
			{
				SvItemData item_data = UserDataManager.GetItemData( price_type , price_id );
				if( item_data == null || item_data.num == 0 )
				{
					num = 0;
				}
			}
		}

		CreateConfirmDialog( pack , num , false );
	}

	public void SetUserPossessCPTxt()
	{
		// Writes only when there is no `pack_3`; the holding here always comes from
		// `GetUserParam`, even for item point types.
		if( pack_3 == null )
		{
			SvGachaState state = GachaUtil.GetPrimaryState_BetweenG1G2( pack_1 );
			string possess_text = Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24( state.item_category, state.item_id) + SimFunc.GetResourcesStr(CommonUtil.GetUserParam(state.item_category));
			m_ticket_possess.SetTagText(possess_text);
		}
	}

	private void OnClick_Gacha_BothMatome( SvGachaPack pack )
	{
		// Requests the pack's full matome count.
		int num = GachaUtil.GetMatomeNum( pack );
		CreateConfirmDialog( pack , num , true );
	}
}
