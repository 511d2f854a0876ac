/*
 * Drives a box-type gacha screen whose draws come from a shared pool with a remaining count,
 * `box_gacha.left_num`. `ApplyGachaPack` sorts the packs by id and picks `pack_1` and `pack_2`.
 * `UpdateContent` then binds and enables the draw buttons, writes the possession label and title,
 * and redraws the banner when needed. A button is disabled when the box holds fewer items than its
 * pull takes. When the lineup window reports a reset, `OnResetCompleted` rebuilds the pack list
 * and reruns `ApplyGachaPack` and then `UpdateContent`, and that order is needed whenever the
 * packs change.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaContent_Box : GachaContentBase
{
	[SerializeField]
	private UIEventListener	m_button_box_lineup;

	public UILabel	m_title;
	public UILabel	m_title_2;
	public UILabel	m_title_2_term;
	public UICustomLabel m_ticket_possess;
	public Transform m_banner_node;

	private SvGachaPack pack_1 = null;
	private SvGachaPack pack_2 = null;

	private GachaBanner m_banner = null;

	/// <summary>
	/// Box count seen at the last banner update; `UpdateContent` compares it with the current
	/// `left_num` to decide whether the banner must be redrawn.
	/// </summary>
	private GachaBannerBoxView	m_banner_box_view	= null;
	private int last_left_num	= 0;
	/// <summary>
	/// Set by `AddGachaPack` and cleared only after a banner redraw, so a pack added before the
	/// banner exists still forces one redraw later.
	/// </summary>
	private bool need_refresh	= false;

	public override GachaTypeDef GachaContentType
	{
		get { return GachaTypeDef.Box; }
	}

	public GachaContent_Box()
	{
	}

	private void Start()
	{
		// Must run first, because `UpdateContent` and `CreateBanner` both read `pack_1`, which
		// `ApplyGachaPack` sets.
		ApplyGachaPack();

		m_button_box_lineup.onClick = OnClick_BoxLineup;

		// The banner does not exist yet, so this pass skips the banner redraw; the lines below set
		// the banner, its box view and `last_left_num` directly.
		UpdateContent();

		m_banner = CreateBanner(pack_1, m_banner_node);
		m_banner_box_view = GachaBannerBoxView.Create(m_banner);

		if(m_banner_box_view)
		{
			m_banner_box_view.Set(pack_1.banner);
		}

		last_left_num = pack_1.box_gacha.left_num;
	}

	public override void AddGachaPack(SvGachaPack pack)
	{
		GachaPack.Add(pack);
		// Does not reselect `pack_1` or `pack_2`; callers follow with `ApplyGachaPack` and
		// `UpdateContent`, as `OnResetCompleted` does.
		need_refresh = true;
	}

	protected override void SetButton_BothMatome(SvGachaPack pack_1 , SvGachaPack pack_2 )
	{
		m_button_1 .Init(delegate(GameObject go) { OnClick_Gacha_BothMatome(pack_1);});
		m_button_10.Init(delegate(GameObject go) { OnClick_Gacha_BothMatome(pack_2);});

		base.SetButton_BothMatome( pack_1 , pack_2 );
	}

	protected override void SetButton(SvGachaPack pack_1, SvGachaPack pack_2)
	{
		bool is_matome = GachaUtil.IsMatomeGacha(pack_1);

		// These handlers call `GetPack1`/`GetPack2` only when clicked, so they see the packs as a
		// later `ApplyGachaPack` left them, while `is_matome` is fixed at this point.
		m_button_1		.Init(delegate(GameObject go) { OnClick_Gacha( GetPack1(),		false );});
		m_button_ticket	.Init(delegate(GameObject go) { OnClick_Gacha( GetPack1(),		false );});
		m_button_10		.Init(delegate(GameObject go) { OnClick_Gacha( GetPack2(is_matome),		true );});

		// Enabling runs after the base call, so the box-count check decides the final state; with
		// a matome `pack_1` the 10 button is checked against `pack_1` itself.
		base.SetButton( pack_1 , pack_2 );
		m_button_ticket	.SetEnable( IsEnoughLeftNum( GetPack1() ) );
		m_button_1		.SetEnable( IsEnoughLeftNum( GetPack1() ) );
		m_button_10		.SetEnable( IsEnoughLeftNum( GetPack2(is_matome) ) );
	}

	public override void UpdateContent()
	{
		m_ticket_possess.Clear();
		m_ticket_possess.text = string.Empty;

		if( IsBothButtonMatome( pack_1 , pack_2 ) )
		{
			SetButton_BothMatome( pack_1 , pack_2 );
		}
		else
		{
			SetButton( pack_1 , pack_2 );
		}

		string text = string.Empty;
		SvGachaState state_1 = GachaUtil.GetPrimaryState_BetweenG1G2( pack_1 );
		// Possession text is skipped when `state_1`'s `item_category` equals the `PAID_POINT`
		// value; a `pack_2` entry is appended after six spaces.
		if( state_1.item_category != (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.PAID_POINT )
		{
			if( state_1.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.GAME_POINT )
			{
				text += Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24( state_1.item_category, state_1.item_id ) + SimFunc.GetResourcesStr( CommonUtil.GetUserParam( state_1.item_category ) );
			}
			else if( state_1.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.ITEM )
			{
				int point = 0;
				SvItemData item_data = UserDataManager.GetItemData( state_1.item_category , state_1.item_id );
				if( item_data != null )
				{
					point = item_data.num;
				}
				text += Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24( state_1.item_category, state_1.item_id ) + point;
			}
		}

		if( pack_2 != null )
		{
			SvGachaState state_2 = GachaUtil.GetPrimaryState_BetweenG1G2( pack_2 );
			if( state_2.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.GAME_POINT )
			{
				text +=	"      "
						+ Localization.Get( "GACHA_POSSESS" )
						+ IconTagDef.Get_24( state_2.item_category, state_2.item_id )
						+ SimFunc.GetResourcesStr( CommonUtil.GetUserParam( state_2.item_category ) );
			}
			else if( state_2.point_type == (int)GameWebAPI.RespDataMA_GachaMasterG1G2.PointType.ITEM )
			{
				int point = 0;
				SvItemData item_data = UserDataManager.GetItemData( state_2.item_category , state_2.item_id );
				if( item_data != null )
				{
					point = item_data.num;
				}
				text += "      " + Localization.Get( "GACHA_POSSESS" ) + IconTagDef.Get_24( state_2.item_category, state_2.item_id ) + point;
			}
		}

		// A non-empty message on `pack_1` is shown in place of the computed possession text.
		if(!string.IsNullOrEmpty(pack_1.message)){
			m_ticket_possess.SetTagText(pack_1.message);
		}else{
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
		if(m_banner != null)
		{
			// Redraws only when a pack was added or the box count changed, e.g. `left_num` going
			// from 40 to 30 after a draw; only lineup entries with `is_pickup == 1` are passed to
			// the banner.
			if(need_refresh || last_left_num != pack_1.box_gacha.left_num)
			{
				// pikcup info
				List<SvGachaLineup> lineup_list = new List<SvGachaLineup>();
				foreach(var lineup in pack_1.lineup_list)
				{
					if(lineup.is_pickup == 1)
						lineup_list.Add(lineup);
				}

				m_banner.Refresh(pack_1.banner, lineup_list.ToArray());

				if(m_banner_box_view)
				{
					m_banner_box_view.Set(pack_1.banner);
				}

				last_left_num = pack_1.box_gacha.left_num;
				need_refresh = false;
			}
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
		// After sorting by ascending id, the first pack becomes `pack_1` and each later pack
		// overwrites `pack_2`, so `pack_2` ends as the highest id: ids 5, 2, 9 sort to 2, 5, 9,
		// giving `pack_1` = 2 and `pack_2` = 9.
		foreach( SvGachaPack gacha_pack in GachaPack )
		{
			if( pack_1 == null )
			{
				pack_1 = gacha_pack;
				m_button_ticket	.SetState( pack_1 );
				m_button_1		.SetState( pack_1 );
				continue;
			}
			pack_2 = gacha_pack;
			m_button_10		.SetState( pack_2 );
		}
	}

	private SvGachaPack GetPack1()
	{
		return pack_1;
	}
	private SvGachaPack GetPack2( bool is_matome )
	{
		// A matome `pack_1` serves both the single and the multi button.
		return is_matome ? pack_1 : pack_2;
	}

	protected override void SetMatomeGachaButton( SvGachaPack gacha_pack , string single_text )
	{
		base.SetMatomeGachaButton( gacha_pack , single_text );
		// Applied after the base setup: all three buttons are enabled only while the box still
		// holds at least one item.
		int left_num = gacha_pack.box_gacha.left_num;
		bool enough_left_num = (left_num > 0);
		m_button_ticket	.SetEnable( enough_left_num );
		m_button_1		.SetEnable( enough_left_num );
		m_button_10.SetEnable( enough_left_num );
	}

	private bool IsEnoughLeftNum( SvGachaPack pack )
	{
		if( pack == null )			return false;
		// Example: `left_num` 3 with `num` 10 disables the button, since one pull needs more than
		// the box holds; a null pack also counts as not enough.
		if( pack.box_gacha.left_num < pack.num )	return false;
		return true;
	}

	private void OnClick_BoxLineup(GameObject go)
	{
		GachaBoxLineupWindow window = GachaBoxLineupWindow.Create(pack_1, GachaBoxLineupWindow.Situation.NORMAL, null);
		// The lineup window reports a box reset through this event.
		window.eventResetCompleted += this.OnResetCompleted;
	}
	private void OnResetCompleted(SvGachaPack new_pack_1)
	{
		// Rebuilds the list from the reset pack; `pack_2` is read before `ApplyGachaPack` clears
		// it, and is given the new box state so both packs count the same box.
		GachaPack.Clear();
		AddGachaPack(new_pack_1);
		if(pack_2 != null)
		{
			pack_2.box_gacha = new_pack_1.box_gacha;
			AddGachaPack(pack_2);
		}

		ApplyGachaPack();
		UpdateContent();
	}

	private void OnClick_Gacha( SvGachaPack pack, bool selected_multi )
	{
		int num = 1;
		SvGachaState state = GachaUtil.GetPrimaryState_BetweenG1G2( pack );
		int price_type = state.item_category;
		int price_id = state.item_id;
		bool is_matome = GachaUtil.IsMatomeGacha( pack );
		// For a matome pack, multi requests the matome count, and single requests one draw, or 0
		// when the held parameter is below the price or the held item is missing or at zero.
		// Example: price 300 with 200 held gives `num` 0. A non-matome pack always uses its matome
		// count.
		if( is_matome )
		{
			if( selected_multi )
			{
				num = GachaUtil.GetMatomeNum( pack );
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
		}
		else
		{
			num = GachaUtil.GetMatomeNum( pack );
		}

		CreateConfirmDialog( pack , num , true );
	}

	private void OnClick_Gacha_BothMatome( SvGachaPack pack )
	{
		// Both buttons request the full matome count of the pack bound to them.
		int num = GachaUtil.GetMatomeNum( pack );
		CreateConfirmDialog( pack , num , true );
	}
}
