/*
 * Draws one purchasable shop entry as an NGUI cell and reports taps on it. BuildCell reads the
 * item's PurchaseCategory, casts the item to the matching class, and fills in the name, background
 * sprite, icon and price through the Set helpers. ResetPrice later redraws only the price against
 * the player's current balances. BuildCell_Purchased and SetSoldout turn off the cell's button.
 * Each price is compared with a balance in UserDataManager, and a shortfall recolours the text
 * with ColorType.LessResource. Awake finds the button listener and the colour inheritance
 * component that later calls depend on, so it must run before any build call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ScoutCell : MonoBehaviour
{
	/// <summary>
	/// Background sprite names. SetHero, SetCrew, SetItem and DockyardSpriteName choose among them,
	/// and BuildCell overrides their choice for wanted posters and premium items.
	/// </summary>
	const string SPRITE_NAME_HERO  = "scout_list_cell_bg_01";
	const string SPRITE_NAME_HERO_RARE = "scout_list_cell_bg_04";
	const string SPRITE_NAME_CREW  = "scout_list_cell_bg_02";
	const string SPRITE_NAME_ITEM  = "scout_list_cell_bg_03";
	const string SPRITE_NAME_WANTED = "scout_list_cell_bg_05";
	const string SPRITE_NAME_PREMIUM = "scout_list_cell_bg_06";
    const string SPRITE_NAME_SHIP_NORMAL = "dockyard_list_cell_bg_01";
    const string SPRITE_NAME_SHIP_RARE = "dockyard_list_cell_bg_02";

	/// <summary>
	/// Price formats: an icon tag followed by a {0} slot for the formatted amount.
	/// </summary>
	const string TXT_SRC_GOLD = "<icon=font_gold_icon_24> {0}";
	const string TXT_SRC_FOOD = "<icon=font_food_icon_24> {0}";
	const string TXT_SRC_GEM  = "<icon=font_gem_icon_24> {0}";
	const string TXT_DECO_POINT = "<icon=font_decoration_icon_24> {0}";
	const string TXT_PERIDOT_POINT = "<icon=font_decoration_icon_arena_24> {0}";
    const string TXT_TRAVEL_POINT = "<icon=ab_travel_icon_24> {0}";
    const string TXT_DOCKYARD_POINT = "<icon=font_dockyard_icon_24> {0}";

	/// <summary>
	/// Set by whichever helper BuildCell called last. SetDockyard leaves it unchanged for item
	/// types other than ship, ship stock or dismantle.
	/// </summary>
	public ScoutCategoryDef Category { get; private set; }
	[SerializeField] private Transform m_icon_node;
	[SerializeField] private UISprite m_bg;
	[SerializeField] private UILabel m_name;
	[SerializeField] private UICustomLabel m_price;
    /// <summary>
    /// SetPrice hands this part the raw price and then reads CrntNumber back from it as the price
    /// to check.
    /// </summary>
    [SerializeField] private CampaignPartsBase m_campaign_price;
    public CampaignPartsBase m_campaign_appearance;

    [SerializeField] private Transform m_badge_sale_root;
	[SerializeField] private UILabel   m_badge_sale_label;

	[SerializeField] private UILabel   m_new_label;

	[SerializeField] private GameObject m_sold_out_root;
	[SerializeField] private UILabel 	m_txt_restock_time;

	/// <summary>
	/// The item last passed to BuildCell with non-null data; ResetPrice reads it back.
	/// </summary>
	[HideInInspector] public Scout.IScoutItem data;

	/// <summary>
	/// Raised with this cell by OnPropertyClicked; the select sound plays only when a handler is
	/// attached.
	/// </summary>
	public event System.Action<ScoutCell> eventClicked;
	UIEventListener m_btn_property;

	/// <summary>
	/// Set by LoadAndSet and unloaded in OnDestroy.
	/// </summary>
	protected string m_tex_path;
    NGUIColorInheritance m_color_inheritance;

    /// <summary>
    /// False after BuildCell_Purchased; true after Awake or after a BuildCell call with data.
    /// </summary>
    public bool IsUsing { get; private set; }

	protected virtual void Awake()
	{
		// Labels are cleared so no placeholder text shows before BuildCell runs.
		m_name.text = "";
		m_price.text = "";

		// SetActive and SetSoldout toggle a BoxCollider on this listener's GameObject, so that
		// object must carry one.
		m_btn_property = GetComponentInChildren<UIEventListener>();
		m_btn_property.onClick = OnPropertyClicked;

        m_color_inheritance = GetComponentInChildren<NGUIColorInheritance>();

        IsUsing = true;
    }

	protected virtual void Start()
	{
		// Tilts each cell by a random angle between -5 and 5 degrees around the z axis.
		var z = Random.Range(-5f,5f);
		transform.eulerAngles = new Vector3(0,0,z);
	}

	protected virtual void OnDestroy()
	{
		// The path is only set once LoadAndSet has started, so cells that never loaded a texture
		// unload nothing.
		if (m_tex_path != null)
		{
			AssetBundleManager.UnloadFile(m_tex_path);
		}
	}

	void OnPropertyClicked(GameObject btn)
	{
		if( eventClicked != null ) {
			SeManager.PlaySelect();
			eventClicked(this);
		}
	}

	protected IEnumerator LoadAndSet(UIWidget widget, string asset_path)
	{
		// The path is stored before loading finishes, so OnDestroy unloads it even if the
		// coroutine stops partway.
		m_tex_path = asset_path;
		var itr = AssetBundleManager.LoadAsset<Texture2D>(asset_path, false);
		// Steps the loader once per frame. After the last step, Current holds the texture; if it
		// is null, the widget keeps its old texture.
		while (itr.MoveNext())
		{
			yield return null;
		}
		if (itr.Current != null)
		{
			widget.mainTexture = itr.Current;
		}
	}


	/// <summary>
	/// データから生成します
	/// </summary>
	public void BuildCell(Scout.IScoutItem data)
	{
		// Hidden first so a reused cell does not keep an old New label; only a hero lineup entry
		// can turn it back on.
		m_new_label.enabled = false;

		// With null data the rest of the cell is left exactly as it was.
		if( data != null ) {
			SetActive(true);
            this.data = data;

			// Each case casts data to the class for its category, so an object of another type
			// throws InvalidCastException.
			switch (data.PurchaseCategory)
			{
				case Scout.PurchaceCategory.Lineup:
					var d1 = (Scout.ScoutItem_Lineup)data;

					switch (d1.Category)
					{
						case ScoutCategoryDef.Hero:
                        case ScoutCategoryDef.StayHero:
                            // StayHero takes the hero path, so Category becomes Hero for it as
                            // well.
                            SetHero((int)d1.ParamId);
                            if(HeroUtil.IsNew((int)d1.ParamId)) {
								m_new_label.enabled = true;
							}
							break;

						case ScoutCategoryDef.Crew:
							SetCrew(d1.UserCrewData);
							break;

						case ScoutCategoryDef.Item:
							SetItem(d1.ItemKind, (int)d1.ParamId, d1.Num);
							break;
					}
                    // Runs for every lineup category, including a Crew entry whose crew data was
                    // null and got no icon.
                    SetPrice(d1.Resource, d1.Price);
					break;

				case Scout.PurchaceCategory.WantedPoster:
					var d2 = (Scout.ScoutItem_WantedPoster)data;
                    SetHero(d2.ItemId);
					// Replaces the rarity-based background that SetHero just chose.
					m_bg.spriteName = SPRITE_NAME_WANTED;
					SetExchangeValue(d2.CurrentNum, d2.MaxNum);
					break;

				case Scout.PurchaceCategory.DecorationPoint:
					var d3 = (Scout.DecorationPointItem)data;
					SetItem(d3.ItemType, d3.ItemId, d3.Num);
					SetPointText(TXT_DECO_POINT, d3.Price, (UserDataManager.Param.deco_point < d3.Price));
				break;

				case Scout.PurchaceCategory.GaShop:
					var d4 = (Scout.GaShopItem)data;
					SetItem(d4.ItemType, d4.ItemId, d4.Num);
					SetPointText(TXT_PERIDOT_POINT, d4.Price, (UserDataManager.Param.peridot_point < d4.Price));
				break;

				case Scout.PurchaceCategory.PremiumItem:
					var d5 = (Scout.PremiumShopItem)data;
					// The icon depends on ItemType, and a crew item gets no icon or name.
					if (d5.ItemType == ItemCategoryDef.HERO)
					{
						SetHero(d5.ItemId);
					}
					else if (d5.ItemType == ItemCategoryDef.CREW)
					{
						//not used
					}
					else if(d5.ItemType == ItemCategoryDef.SHIP || d5.ItemType == ItemCategoryDef.SHIP_STOCK || d5.ItemType == ItemCategoryDef.DISMANTLE)
					{
						SetDockyard(d5.ShopType, d5.ItemId, d5.ItemType, d5.Num, d5.Level);
					}
                    else
                    {
						SetItem(d5.ItemType, d5.ItemId, d5.Num);
					}

					if (d5.PointType == ItemCategoryDef.DECO_POINT)
					{
						SetPointText(TXT_DECO_POINT, d5.Price, (UserDataManager.Param.deco_point < d5.Price));
					}
					else if (d5.PointType == ItemCategoryDef.ARENA_POINT)
					{
						SetPointText(TXT_PERIDOT_POINT, d5.Price, (UserDataManager.Param.peridot_point < d5.Price));
					}
					else
					{
						SetPrice(Conv2Enum(d5.PointType), d5.Price);
					}

					// Set after the icon helpers, so it overrides whatever background they chose.
					if (d5.ItemType == ItemCategoryDef.SHIP || d5.ItemType == ItemCategoryDef.DISMANTLE || d5.ItemType == ItemCategoryDef.SHIP_STOCK)
					{
						m_bg.spriteName = SPRITE_NAME_SHIP_RARE;
					}
					else
					{
						m_bg.spriteName = SPRITE_NAME_PREMIUM;
					}

					// May disable the button again right after SetActive(true) enabled it.
					SetSoldout(d5);
				break;

				case Scout.PurchaceCategory.Dockyard:
					var d6 = (Scout.DockyardItem)data;
					// Shop type 0 makes DockyardSpriteName pick the normal ship background.
					SetDockyard(0, (int)d6.ItemId, d6.ItemType, d6.Num, d6.Level);
					SetPrice(d6.Resource, d6.Price);
				break;
			}

            gameObject.SetActive(true);
        }
	}

	/// <summary>
	/// 値段更新
	/// </summary>
	public void ResetPrice()
	{
		// Needs a prior BuildCell with non-null data, otherwise data is null here. Only the price
		// is redrawn; the icon, name and sold-out state stay as they are.
		switch (data.PurchaseCategory)
		{
			case Scout.PurchaceCategory.Lineup:
				var d1 = (Scout.ScoutItem_Lineup)data;
				SetPrice(d1.Resource, d1.Price);
			break;

			case Scout.PurchaceCategory.WantedPoster:
				var d2 = (Scout.ScoutItem_WantedPoster)data;
				SetExchangeValue(d2.CurrentNum, d2.MaxNum);
			break;

			case Scout.PurchaceCategory.DecorationPoint:
				var d3 = (Scout.DecorationPointItem)data;
				SetPointText(TXT_DECO_POINT, d3.Price, (UserDataManager.Param.deco_point < d3.Price));
			break;

			case Scout.PurchaceCategory.GaShop:
				var d4 = (Scout.GaShopItem)data;
				SetPointText(TXT_PERIDOT_POINT, d4.Price, (UserDataManager.Param.peridot_point < d4.Price));
			break;

			case Scout.PurchaceCategory.PremiumItem:
				var d5 = (Scout.PremiumShopItem)data;
				if (d5.PointType == ItemCategoryDef.DECO_POINT)
				{
					SetPointText(TXT_DECO_POINT, d5.Price, (UserDataManager.Param.deco_point < d5.Price));
				}
				else if (d5.PointType == ItemCategoryDef.ARENA_POINT)
				{
					SetPointText(TXT_PERIDOT_POINT, d5.Price, (UserDataManager.Param.peridot_point < d5.Price));
				}
				else
				{
					SetPrice(Conv2Enum(d5.PointType), d5.Price);
				}

				break;
			case Scout.PurchaceCategory.Dockyard:
				var d6 = (Scout.DockyardItem)data;
				SetPrice(d6.Resource, d6.Price);
				break;
		}
	}

	public void SetSoldout(Scout.PremiumShopItem item)
    {
		var limitedTime = TimeUtil.GetDateTime(item.RestockTime, true);
		var curTime = TimeUtil.GetDateTime(TimeManager.CurrentTime, true);
		// The difference is in milliseconds, as TimeSpan.FromMilliseconds below shows; a restock
		// time already past clamps to 0 and hides the sold-out overlay.
		long s_time_dif = item.RestockTime - TimeManager.CurrentTime;
		if (s_time_dif < 0) 
		{
			s_time_dif =0;
		}

		if (0 < s_time_dif)
		{
			//時刻表記
			var t_format = string.Empty;
			var display_str = string.Empty;
			var timespan = System.TimeSpan.FromMilliseconds(s_time_dif);
			// For example, 90,000,000 ms gives 1 day 1 hour and uses the day format with (1, 1).
			// 5,400,000 ms uses the hour format with (1, 30). 59,999 ms uses the minute format and
			// shows 0.
			if (1 <= timespan.Days)
			{
				t_format = Localization.Get("SCOUT_TIME_LEFT_DAY");
				display_str = string.Format(t_format, timespan.Days, timespan.Hours);
			}
			else if (1 <= timespan.Hours)
			{
				t_format = Localization.Get("SCOUT_TIME_LEFT_HOUR");
				display_str = string.Format(t_format, timespan.Hours, timespan.Minutes);
			}
			else
			{
				t_format = Localization.Get("SCOUT_TIME_LEFT_MIN");
				display_str = string.Format(t_format, timespan.Minutes);
			}

			m_txt_restock_time.text = display_str;

			m_sold_out_root.SetActive(true);
			// A sold-out cell stops taking taps; the else branch below does not turn the collider
			// back on.
			m_btn_property.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
			m_sold_out_root.SetActive(false);
		}
	}

	/// <summary>
	/// 購入済みに更新
	/// </summary>
	public void BuildCell_Purchased()
	{
		// The GameObject stays active, but the button, background and its children are switched
		// off and IsUsing becomes false.
		SetActive(false);
	}

    void SetActive(bool enable)
    {
		m_btn_property.gameObject.GetComponent<BoxCollider>().enabled = enable;

        NGUITools.SetActiveChildren(m_bg.gameObject, enable);

		m_bg.enabled = enable;
		// The sale badge is hidden whether the cell is being enabled or disabled.
		m_badge_sale_root.gameObject.SetActive(false);

        IsUsing = enable;
    }

	// 英雄をセットする
	void SetHero(int hero_id)
	{
		// Category is set before the lookup, so an unknown hero id still marks Hero but leaves the
		// name, background and icon unchanged.
		Category = ScoutCategoryDef.Hero;
		SvHeroData hero_d;
		if (!BaseDataManager.GetBaseData().heroList.TryGetValue(hero_id, out hero_d))
		{
			return;
		}

        string hname = HeroUtil.GetName(hero_id);
        string nname = HeroUtil.GetNickname((int)hero_id);

        // Nickname on the first line, name on the second.
        m_name.text = string.Format("{0}\n{1}", nname, hname);

		// An init_rarity of 4 or higher selects the rare hero background.
		if (4 <= hero_d.init_rarity) 
		{
			m_bg.spriteName = SPRITE_NAME_HERO_RARE;
		}
		else
		{
			m_bg.spriteName = SPRITE_NAME_HERO;
		}

		var icon = HeroIcon.Create();
		icon.SetHero(hero_id, 1, HeroUtil.IsAwoken(hero_id), HeroUtil.GetEventSpecialPoint(hero_id), HeroUtil.GetEventSpecialExp(hero_id), false);
        
		SetIconParent(icon);
	}

	// 乗組員をセットする
	void SetCrew(SvUserCrewData crew_data)
	{
		Category = ScoutCategoryDef.Crew;
		// The background is set before the null check, so null crew data still gets the crew
		// background but no name or icon.
		m_bg.spriteName = SPRITE_NAME_CREW;

		if(crew_data == null) {
			return;
		} else {
			var str = Localization.Get("SCOUT_INFO_WINDOW_TITLE_CREW");
			m_name.text = string.Format(str, crew_data.name);

			// The icon is attached under the cell before SetCrew fills it in.
			var icon = CrewIcon.Create();
			SetIconParent(icon);
			icon.SetCrew(crew_data,false);
		}
	}

	// アイテムをセットする
	void SetItem(int item_kind, int item_id, int num)
	{
		Category = ScoutCategoryDef.Item;
		m_bg.spriteName = SPRITE_NAME_ITEM;

		m_name.text = ItemUtil.GetItemName(item_kind, item_id);

		var icon = IconBase.Create<ItemIcon>(IconType.Item);
		icon.SetItem(item_kind, item_id, num);
		icon.SetButtonStyle(false);
		SetIconParent(icon);
		// Turned off after parenting, leaving taps to the cell's own UIEventListener.
		icon.SetActiveCollider(false);
	}

	// 造船所商品セット
	void SetDockyard(int shop_type, int ship_id, int item_type, int num, int level)
	{
		// Any other item type keeps the Category from the previous build.
		if(item_type == ItemCategoryDef.DISMANTLE)
		{
			Category = ScoutCategoryDef.DesignDrawing;
		}
		else if(item_type == ItemCategoryDef.SHIP || item_type == ItemCategoryDef.SHIP_STOCK)
		{
			Category = ScoutCategoryDef.Ship;
		}

		m_bg.spriteName = DockyardSpriteName(shop_type);
		m_name.text = DockyardItemName(ship_id, item_type);

		var icon = DockyardIcon(ship_id, item_type, num, level);
		// DockyardIcon returns null for item types it does not handle, and then no icon is
		// attached.
		if (icon != null)
		{
			SetIconParent(icon);
		}
	}

	//造船所の背景
	string DockyardSpriteName(int shop_type)
	{
		var sprite_name = string.Empty;

		// Only shop type 4 gets the rare ship background.
		if (shop_type == 4)
		{
			sprite_name = SPRITE_NAME_SHIP_RARE;
		}
		else
		{
			sprite_name = SPRITE_NAME_SHIP_NORMAL;
		}

		return sprite_name;
	}

	//造船所の名前
	string DockyardItemName(int ship_id, int item_type)
	{
		var item_name = string.Empty;
		var ship_name = ShipBase.GetName(ship_id);

		// Item types other than ship, ship stock or dismantle get an empty name.
		if (item_type == ItemCategoryDef.SHIP || item_type == ItemCategoryDef.SHIP_STOCK)
		{
			item_name = ship_name;
		}
		else if (item_type == ItemCategoryDef.DISMANTLE)
		{
			item_name = string.Format(Localization.Get("ITEM_SHIP_DESIGN_DRAWING_INDENTION"), ship_name);
		}

		return item_name;
	}

	//造船所のアイコン
	IconBase DockyardIcon(int ship_id, int item_type, int item_num, int item_level)
	{
		if (item_type == ItemCategoryDef.SHIP || item_type == ItemCategoryDef.SHIP_STOCK)
		{
			var icon = ShipIcon.Create();
			// A level of 0 or below is shown as 1; for example, Level 0 becomes 1.
			var level_set = (item_level <= 0) ? 1 : item_level;
			icon.SetShip(ship_id, level_set, false);
			return icon;
		}
		else if(item_type == ItemCategoryDef.DISMANTLE)
		{
			var icon = IconBase.Create<ItemIcon>(IconType.Item);
			icon.SetItem(ItemCategoryDef.DISMANTLE, ship_id, item_num);
			icon.SetButtonStyle(false);
			return icon;
		}

		return null;
	}

	// アイコンを親に貼り付ける
	void SetIconParent(IconBase icon)
	{
		// After reparenting, the icon is placed at the node's origin at unit scale, wherever it
		// was created.
		icon.gameObject.transform.parent = m_icon_node;
		icon.gameObject.transform.localPosition = Vector3.zero;
		icon.gameObject.transform.localScale = Vector3.one;
        // Depth is set relative to the background, and the icon is registered so it follows the
        // cell's colour inheritance.
        icon.SetDepth(m_bg);
        m_color_inheritance.AddChild(icon.transform);
    }

	/// <summary>
	/// 通貨タイプ列挙に変換
	/// </summary>
	public static Scout.ReqResource Conv2Enum(int item_type)
	{
		// Any type not listed falls back to Food.
		switch (item_type)
		{
			case 1:								return Scout.ReqResource.Gold;
			case ItemCategoryDef.FOOD:			return Scout.ReqResource.Food;
			case ItemCategoryDef.GACHA_POINT:	return Scout.ReqResource.GachaPoint;
			case ItemCategoryDef.DECO_POINT:	return Scout.ReqResource.DecoPoint;
			case ItemCategoryDef.ARENA_POINT:	return Scout.ReqResource.PeridotPoint;
			case ItemCategoryDef.TRAVEL_POINT:	return Scout.ReqResource.TravelPoint;
            case ItemCategoryDef.GEM:			return Scout.ReqResource.Gem;
            case ItemCategoryDef.DOCKYARD_POINT:	return Scout.ReqResource.DockyardPoint;
            default: 							return Scout.ReqResource.Food;
		}
	}

	/// <summary>
	/// 値段とその通貨をセットします.
	/// 通貨が足りていなければ価格文字列を変更する
	/// </summary>
	void SetPrice(Scout.ReqResource res, int price)
	{
		// A resource with no case keeps the plain "{0}" format and is_short stays false, so
		// nothing is written.
		string format = "{0}";
		bool is_short = false;

		switch (res)
		{
			case Scout.ReqResource.Gold:
				format = TXT_SRC_GOLD;
				// Each case stores the raw price in the campaign part and reads back CrntNumber,
				// so the balance check uses that returned number; Gem compares it with
				// Cp.cp_total.
				m_campaign_price.SetNumber(format, price);
				price = m_campaign_price.CrntNumber;
				if (UserDataManager.Param.gold < price)
				{
					is_short = true;
				}
				break;
			case Scout.ReqResource.Gem:
				format = TXT_SRC_GEM;
				m_campaign_price.SetNumber(format, price);
				price = m_campaign_price.CrntNumber;
				if (UserDataManager.Cp.cp_total < price)
				{
					is_short = true;
				}
				break;
			case Scout.ReqResource.Food:
				format = TXT_SRC_FOOD;
				m_campaign_price.SetNumber(format, price);
				price = m_campaign_price.CrntNumber;
				if (UserDataManager.Param.food < price)
				{
					is_short = true;
				}
				break;
			case Scout.ReqResource.GachaPoint:
				format = TXT_DECO_POINT;
				m_campaign_price.SetNumber(format, price);
				price = m_campaign_price.CrntNumber;
				if (UserDataManager.Param.free_gacha_point < price)
				{
					is_short = true;
				}
				break;
			case Scout.ReqResource.DecoPoint:
				format = TXT_DECO_POINT;
				m_campaign_price.SetNumber(format, price);
				price = m_campaign_price.CrntNumber;
				if (UserDataManager.Param.deco_point < price)
				{
					is_short = true;
				}
				break;
			case Scout.ReqResource.PeridotPoint:
				format = TXT_PERIDOT_POINT;
				m_campaign_price.SetNumber(format, price);
				price = m_campaign_price.CrntNumber;
				if (UserDataManager.Param.peridot_point < price)
				{
					is_short = true;
				}
				break;
			case Scout.ReqResource.TravelPoint:
				format = TXT_TRAVEL_POINT;
				m_campaign_price.SetNumber(format, price);
				price = m_campaign_price.CrntNumber;
				if (UserDataManager.Param.travel_point < price)
				{
					is_short = true;
				}
				break;
			case Scout.ReqResource.DockyardPoint:
				format = TXT_DOCKYARD_POINT;
				m_campaign_price.SetNumber(format, price);
				price = m_campaign_price.CrntNumber;
				if (UserDataManager.Param.dockyard_point < price)
				{
					is_short = true;
				}
				break;
		}

		// m_price is rewritten only when the player is short; otherwise only m_campaign_price was
		// updated.
		if (is_short)
		{
			var price_str = SimFunc.GetResourcesStr(price);
			ColorCode.ApplyColor_String(ref price_str, ColorType.LessResource);
			m_price.SetTagText( string.Format(format, price_str) );
		}
	}

	void SetPointText(string format, int price, bool is_short)
	{
		// Unlike SetPrice, this always writes m_price. For example, a price of 1200 with a balance
		// of 1000 is drawn in the shortfall colour.
		var price_str = SimFunc.GetResourcesStr(price);
		if (is_short)
		{
			ColorCode.ApplyColor_String(ref price_str, ColorType.LessResource);
		}
		m_price.SetTagText( string.Format(format, price_str) );
	}

	/// <summary>
	/// 値段のセット。
	/// </summary>
	/// <param name="current">Current.</param>
	/// <param name="max">Max.</param>
	public void SetExchangeValue(int current, int max)
    {        
        // The colour wraps the whole format, icon tag included. For example, 3/10 is coloured and
        // 10/10 is plain.
        string format = IconTagDef.Get_24(18, 0) + " {0}/{1}";

        if (current < max)
        {
	        ColorCode.ApplyColor_String(ref format, ColorType.LessResource);
        }

	    m_price.SetTagText(string.Format(format, current, max));
	} 
}
