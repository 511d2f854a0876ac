/*
 * Shows a gacha screen driven by one pack, the first entry of `GachaPack`. `Start` picks that
 * pack, binds the single, 1 and 10 buttons to `OnClick_Gacha`, creates the banner and then calls
 * `UpdateContent`. `UpdateContent` lays out the buttons and writes the possession label and title.
 * A click works out a draw count and passes it to `CreateConfirmDialog`.
 */
using UnityEngine;

public class GachaContent_Free : GachaContentBase
{
	public GachaButton	m_button_single;
	public UILabel		m_title;
	public UILabel		m_title_2;
	public UILabel		m_title_2_term;
	public GameObject	m_title_root;
	public GameObject	m_title_2_root;
	public UICustomLabel	m_gacha_point_label;
	public Transform	m_banner_node;

	private SvGachaPack m_gacha_pack = null;

	private GachaBanner m_banner = null;

	public override GachaTypeDef GachaContentType
	{
		get { return GachaTypeDef.Normal; }
	}

	public GachaContent_Free()
	{
	}

	private void Start()
	{
		ApplyGachaPack();

		m_button_single	.Init(delegate(GameObject go) { OnClick_Gacha( m_gacha_pack, false );});
		m_button_1		.Init(delegate(GameObject go) { OnClick_Gacha( m_gacha_pack, false );});
		m_button_10	.Init(delegate(GameObject go) { OnClick_Gacha( m_gacha_pack, true  );});

		m_banner = CreateBanner(m_gacha_pack, m_banner_node);

		UpdateContent();
	}

	/// <summary>
	/// Only appends; `m_gacha_pack` changes only when `ApplyGachaPack` runs.
	/// </summary>
	public override void AddGachaPack(SvGachaPack pack)
	{
		GachaPack.Add(pack);
	}

	public override void UpdateContent()
	{
		UpdateGachaButton();

		// The possession label always reads the holding through `GetUserParam` for `state_1`'s
		// category, with no separate item branch.
		int        item_category = m_gacha_pack.state_1.item_category;
		int        item_id       = m_gacha_pack.state_1.item_id;
		m_gacha_point_label.SetTagText( Localization.Get("GACHA_POSSESS") + IconTagDef.Get_24( item_category, item_id ) + SimFunc.GetResourcesStr( CommonUtil.GetUserParam( item_category ) ) );

		// A non-empty `term_message` switches to the two-line title root showing name and term;
		// otherwise the single title root shows the name.
		bool is_new_gacha = !string.IsNullOrEmpty( m_gacha_pack.term_message );
		m_title_root	.SetActive( !is_new_gacha );
		m_title_2_root	.SetActive(  is_new_gacha );
		m_title_2		.gameObject.SetActive( is_new_gacha );
		m_title_2_term	.gameObject.SetActive( is_new_gacha );
		m_title			.gameObject.SetActive( !is_new_gacha );

		string title_name = m_gacha_pack.name;
		if( is_new_gacha )
		{
			m_title_2.text		= title_name;
			m_title_2_term.text	= m_gacha_pack.term_message;
		}
		else
		{
			m_title.text = title_name;
		}
	}

	public override void ApplyGachaPack()
	{
		// On an empty list `m_gacha_pack` keeps its previous value.
		if( 0 < GachaPack.Count )
		{
			m_gacha_pack = GachaPack[0];
			m_button_1      .SetState(m_gacha_pack);
			m_button_single .SetState(m_gacha_pack);
		}
	}

	private void UpdateGachaButton()
	{
		int matome_num = GachaUtil.GetMatomeNum(m_gacha_pack);
		string price_format = Localization.Get("GACHA_NUM");
		string price_1 = string.Format(price_format, 1) + IconTagDef.Get_32( m_gacha_pack.state_1.item_category, m_gacha_pack.state_1.item_id ) + SimFunc.GetResourcesStr( m_gacha_pack.state_1.discounted_point );
		// A matome count of 0 or 1 shows only the single button; above 1 the 1 and multi buttons
		// appear instead. Example: `matome_num` 10 with `GetPrice` 300 labels the multi button
		// with 3000, while the one-draw label uses `state_1`'s `discounted_point`.
		if(matome_num == 0)
		{
			m_button_single.SetActive(true);
			m_button_1.SetActive(false);
			m_button_10.SetActive(false);
			m_button_single.SetName(price_1);
		}
		else if(matome_num == 1)
		{
			m_button_single.SetActive(true);
			m_button_1.SetActive(false);
			m_button_10.SetActive(false);
			m_button_single.SetName(price_1);
		}
		else
		{
			m_button_single.SetActive(false);
			m_button_1.SetActive(true);
			m_button_10.SetActive(true);
			m_button_1.SetName(price_1);
			m_button_10.SetName(string.Format(price_format, matome_num) + IconTagDef.Get_32( m_gacha_pack.state_1.item_category, m_gacha_pack.state_1.item_id ) + SimFunc.GetResourcesStr( GachaUtil.GetPrice(m_gacha_pack) * matome_num ));
		}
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
}
