/*
 * Wraps the server records of each shop in IScoutItem objects, so the purchase flow can handle
 * them alike. Each object reports its shop through PurchaseCategory and builds its own server
 * purchase request. Each class copies fields from one server record in its constructor, and its
 * static New returns the object typed as IScoutItem. ScoutItem_Lineup, PremiumShopItem and
 * DockyardItem check for a matching campaign when GetPurchaseRequest is called, not when they are
 * built, and add its type to the request. The wanted-poster item reads hero master data to learn
 * how many posters one exchange uses.
 */
using LitJson;
using System;

using Happy01;

namespace Scout
{
	/// <summary>
	/// One entry of a shop lineup: its shop (PurchaseCategory) and the request that buys it.
	/// </summary>
	public interface IScoutItem
	{
		PurchaceCategory PurchaseCategory { get; }
		ServerWebRequestFunctions GetPurchaseRequest();
	}

	/// <summary>
	/// Common fields for lineup items paid with a ReqResource. PurchaseConnection reads Resource to
	/// choose what to consume and Price to work out the cost, so a subclass must fill both. Only
	/// subclasses can set PurchaseCategory.
	/// </summary>
	public abstract class ScoutSellingItemBase : IScoutItem
	{
		public abstract ServerWebRequestFunctions GetPurchaseRequest();

		public PurchaceCategory PurchaseCategory {get; protected set;}
		/// <summary>
		/// This setter is public so that New can attach the matching crew record after the
		/// constructor has run.
		/// </summary>
		public SvUserCrewData UserCrewData {get; set;}
		public int Price {get; set;}
		public int Num {get; set;}
		public ReqResource Resource {get; set;}
		public int GroupId {get; set;}
	}

	/**
	 * 未購入指導お宝
	 */
	public class ScoutItem_Lineup : ScoutSellingItemBase
	{
		/// <summary>
		/// A lineup_id equal to this value makes the constructor mark the entry as purchased.
		/// </summary>
		public const int PURCHASED_ID = -1;

		private bool isPurchased;

		public ScoutItem_Lineup(SvUserScoutItemData item, SvUserCrewData crew_data = null)
		{
			this.PurchaseCategory = PurchaceCategory.Scout;
			
			this.Index      = item.index;
			this.LineupId   = item.lineup_id;
			this.ParamId    = item.param_id;
			this.Price      = item.price;
			this.Num        = item.num;
			// The raw integers are cast straight to enums. C# keeps a value that has no named
			// member, so a later comparison simply fails to match it.
			this.Resource   = (ReqResource)item.resource_type;
			this.Category   = (ScoutCategoryDef)item.scout_category_type;
			this.GroupId    = item.group_id;
			this.UserCrewData = crew_data;
			this.ItemKind = item.item_type;

			// This is the only place the constructor sets isPurchased, and it only sets it to
			// true. Any other lineup_id leaves it false, and callers can change it later through
			// IsPurchased.
			if (item.lineup_id == PURCHASED_ID)
			{
				this.isPurchased = true;
			}
		}

		public int Index{get; private set;}
		public int LineupId {get; private set;}
		public long ParamId {get; private set;}
		public ScoutCategoryDef Category {get; private set;}
		public int ItemKind {get; private set;}
		public bool IsPurchased
		{
			get { return isPurchased; }
			set { isPurchased = value; }
		}

		public override ServerWebRequestFunctions GetPurchaseRequest()
		{
			// This stays 0 unless the scout-rate campaign is valid right now, and that 0 is what
			// the request receives.
			int campaign_type = 0;

			//check campaign time
			if (CampaignUtil.IsCampaignValid(CampaignTypeDef.SCOUT_RATE))
			{
				campaign_type = (int)CampaignTypeDef.SCOUT_RATE;
			}

			// Hero and StayHero share the hero request. For example, a Crew entry at Index 4
			// during a valid campaign gives GameScoutUserCrewRequest.Create(4,
			// (int)CampaignTypeDef.SCOUT_RATE).
			switch (this.Category)
			{
				case ScoutCategoryDef.Hero:
				case ScoutCategoryDef.StayHero:
					return GameScoutUserHeroRequest.Create(this.Index, campaign_type);
				case ScoutCategoryDef.Crew:
					return GameScoutUserCrewRequest.Create(this.Index, campaign_type);
				case ScoutCategoryDef.Item:
					return GameScoutUserItemRequest.Create(this.Index, campaign_type);
				// For any other category no request is built and null is returned.
				default:
					return null;
			}
		}

		/// <summary>
		/// Builds the entry without crew data, then attaches crew only for the Crew category.
		/// </summary>
		public static IScoutItem New(SvUserScoutItemData lineup, SvUserCrewData[] crew_datas)
		{
			var data = new ScoutItem_Lineup(lineup);

			if (data.Category == ScoutCategoryDef.Crew)
			{
				// Matches crew_datas by user_crew_id against ParamId, because for a Crew entry
				// ParamId holds the user's crew id.
				data.UserCrewData = LinqWrapper.Linq.FirstOrDefault(crew_datas, i => i.user_crew_id == data.ParamId);
			}

			return data;
		}
	}

	public class ScoutItem_WantedPoster : IScoutItem
	{
		private SvItemData  item_data;
		private SvHeroData  hero_data;
		
		public ScoutItem_WantedPoster(SvItemData item_data)
		{
			this.item_data = item_data;

			// hero_data is set only when heroList contains the item id. MaxNum reads hero_data, so
			// it depends on that lookup having succeeded.
			if (BaseDataManager.GetBaseData().heroList.ContainsKey(item_data.id))
			{
				this.hero_data = BaseDataManager.GetBaseData().heroList[item_data.id];
			}

			this.ItemId = item_data.id;
		}
		
		public PurchaceCategory PurchaseCategory
		{
			get
			{
				return PurchaceCategory.WantedPoster;
			}
		}
		
		public int CurrentNum {get{ return this.item_data.num; }}
		public int MaxNum
		{
			get
			{
				// The number of posters of this hero that one exchange takes.
				// PurchaseConnection.Exchange subtracts it from the held count.
				return this.hero_data.wanted_poster;
			}
		}
		public SvItemData ItemData {get{ return this.item_data; }}
		public int ItemId      {get; private set;}

		public ServerWebRequestFunctions GetPurchaseRequest()
		{
			return GameScoutUseWantedPosterRequest.Create(this.item_data.id);
		}

		public static IScoutItem New(SvItemData item)
		{
			return new ScoutItem_WantedPoster(item);
		}
	}

	/**
	 * 電探ポイント交換所
	 */
	public class DecorationPointItem : IScoutItem
	{
		public const int PURCHASED_ID = -1;
		
		/// <summary>
		/// Copies a pub-shop record with no campaign handling. Purchases are keyed by Index.
		/// </summary>
		public DecorationPointItem(SvUserPubShopItem item_data)
		{
			this.Index   = item_data.index;
			this.LineupId = item_data.lineup_id;
			this.ItemId = item_data.item_id;
			this.ItemType  = item_data.item_type;
			this.Num = item_data.item_num;
			this.Price   = item_data.price;
		}
		
		public PurchaceCategory PurchaseCategory
		{
			get
			{
				return PurchaceCategory.DecorationPoint;
			}
		}

		public int Index{get; private set;}
		public int LineupId {get; private set;}
		public int ItemId {get; private set;}
		public int ItemType  {get; private set;}
		public int Price {get; private set;}
		public int Num {get; private set;}

		public ServerWebRequestFunctions GetPurchaseRequest()
		{
			return GamePurchaseDecorationPointShopItemRequest.Create(this.Index);
		}

		public static IScoutItem New(SvUserPubShopItem item)
		{
			return new DecorationPointItem(item);
		}
	}

	/**
	 * グランドアリーナのショップ
	 */
	public class GaShopItem : IScoutItem
	{
		public const int PURCHASED_ID = -1;
		
		/// <summary>
		/// Built from the same record type as DecorationPointItem. Only the category and the
		/// request class differ.
		/// </summary>
		public GaShopItem(SvUserPubShopItem item_data)
		{
			this.Index   = item_data.index;
			this.LineupId = item_data.lineup_id;
			this.ItemId = item_data.item_id;
			this.ItemType  = item_data.item_type;
			this.Num = item_data.item_num;
			this.Price   = item_data.price;
		}
		
		public PurchaceCategory PurchaseCategory
		{
			get
			{
				return PurchaceCategory.GaShop;
			}
		}

		public int Index {get; private set;}
		public int LineupId {get; private set;}
		public int ItemId {get; private set;}
		public int ItemType {get; private set;}
		public int Price {get; private set;}
		public int Num {get; private set;}

		public ServerWebRequestFunctions GetPurchaseRequest()
		{
			return GamePurchaseGaShopItemRequest.Create(this.Index);
		}

		public static IScoutItem New(SvUserPubShopItem item)
		{
			return new GaShopItem(item);
		}
	}

	/**
	 * Premium Shop
	 */
	public class PremiumShopItem : IScoutItem
	{
	    /// <summary>
	    /// PurchaseConnection also builds one of these from a purchase result, to mark the cell as
	    /// sold out.
	    /// </summary>
	    public PremiumShopItem(SvUserPremiumItemData item_data)
	    {
			this.LineupId  = item_data.lineup_id;
	        this.ItemId    = item_data.item_id;
	        this.ItemType  = item_data.item_type;
			this.Num       = item_data.item_num;
			this.Level     = item_data.level;
	        this.Price     = item_data.price;
	        this.PointType = item_data.point_type;
	        this.RestockTime = item_data.tm_restock;
			this.ShopType  = item_data.shop_type;
	    }

	    public PurchaceCategory PurchaseCategory
	    {
	        get
	        {
	            return PurchaceCategory.PremiumItem;
	        }
	    }

		public int LineupId {get; private set;}

		public int ItemId {get; private set;}

		public int ItemType {get; private set;}

		/// <summary>
		/// Purchase(PremiumShopItem) compares this against ReqPointType to choose the ConsumeType.
		/// </summary>
		public int PointType {get; private set;}

		public int Price {get; private set;}

		public int Num {get; private set; }

		public int Level {get; private set; }

		public long RestockTime {get; private set;}
		public int ShopType {get; private set;}
		
		public ServerWebRequestFunctions GetPurchaseRequest()
		{
			int campaign_type = 0;
			
			//check campaign time
			if (this.ShopType == ScoutUI.ShopType.Scout && CampaignUtil.IsCampaignValid(CampaignTypeDef.SCOUT_RATE))
			{
				campaign_type = (int)CampaignTypeDef.SCOUT_RATE;
			}
			
			// Premium purchases are keyed by LineupId, while the other shops send Index.
			return GamePurchasePremiumItemRequest.Create(this.LineupId, campaign_type);
		}

	    public static IScoutItem New(SvUserPremiumItemData item)
	    {
	        return new PremiumShopItem(item);
	    }
	}

	/**
	 * 造船所のショップ
	 */
	public class DockyardItem : IScoutItem
	{
		public const int PURCHASED_ID = -1;
		
		public DockyardItem(SvUserDockyardItemData item_data)
		{
			this.Index  = item_data.index;
			this.LineupId = item_data.lineup_id;
			// The item id comes from param_id and is stored as long.
			this.ItemId = item_data.param_id;
			this.ItemType  = item_data.item_type;
			this.DockyardCategoryType = item_data.dockyard_category_type;
			this.Num = item_data.num;
			this.Level     = item_data.level;
			this.Price   = item_data.price;
			this.GroupId = item_data.group_id;
			// PurchaseConnection consumes CP when this is Gem and DockyardPoint otherwise.
			this.Resource = (ReqResource)item_data.resource_type;
		}
		
		public PurchaceCategory PurchaseCategory
		{
			get
			{
				return PurchaceCategory.Dockyard;
			}
		}
		
		public int Index{get; private set;}
		public int LineupId {get; private set;}
		public long ItemId {get; private set;}
		public int ItemType  {get; private set;}
		public int DockyardCategoryType {get; private set;}
		public int Price {get; private set;}
		public int Num { get; private set; }
		public int Level { get; private set; }
		public ReqResource Resource { get; private set; }
		public int GroupId { get; private set; }
		
		public ServerWebRequestFunctions GetPurchaseRequest()
		{
			int campaign_type = 0;
			
			//check campaign time
			if (CampaignUtil.IsCampaignValid(CampaignTypeDef.DOCKYARD_PURCHASE_RATE))
			{
				campaign_type = (int)CampaignTypeDef.DOCKYARD_PURCHASE_RATE;
			}
			
			return GamePurchaseDockyardItemRequest.Create(this.Index, campaign_type);
		}
		
		public static IScoutItem New(SvUserDockyardItemData item)
		{
			return new DockyardItem(item);
		}
	}
}
