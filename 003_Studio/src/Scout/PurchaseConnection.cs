/*
 * Runs one purchase or exchange for the shop cell shown in a window, and starts it as soon as the
 * object is built. The constructor reads the ScoutCell from the window data, switches on the
 * item's PurchaseCategory, and calls the matching Purchase overload or Exchange. Each purchase
 * chooses a ConsumeType and a cost, then passes the item's server request and a response callback
 * to ResourceConsumeManager.Consume. Purchases paid in CP first go through a confirmation dialog.
 * On success the callback updates user data through the CmnResponseProcessing helpers, closes the
 * window and updates the cell. Subclasses supply only the premium cost.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using Happy01;

namespace Scout
{
	public abstract class PurchaseConnection
	{
		protected DataContainerWindowBase window;
		protected ScoutCell cell;
		/// <summary>
		/// The purchase paths pass this to Consume. Exchange calls it directly with the success
		/// flag.
		/// </summary>
		protected Action<bool> eventFinished;

		/// <summary>
		/// This is called from Purchase(PremiumShopItem) while the base constructor is still
		/// running, before a subclass constructor body runs. An override must not rely on state
		/// that such a body sets.
		/// </summary>
		public abstract int GetCampaignCost(PremiumShopItem item);

		/**
		 * init 'window & eventFinished'
		 */
		public PurchaseConnection(DataContainerWindowBase window, Action<bool> eventFinished)
		{
			this.window = window;
			// window.Data must be a ScoutCell, or this cast throws.
			this.cell = (ScoutCell)window.Data;
			this.eventFinished = eventFinished;

			var data = cell.data;

			// A category with no branch below starts nothing.
			if (data.PurchaseCategory == PurchaceCategory.Scout)
			{
				var item = data as ScoutItem_Lineup;
				if (item != null)
				{
					// Crew pirate information is reserved before the purchase request goes out.
					if (item.ItemKind == ScoutItemKind.Crew)
					{
						// 船員の場合、海賊情報を背景で取得をする。
						// campaign time 外でガチャで船員をゲットした場合の対策
						SingletonBase<PubShopHeroGet>.Instance.ReserveInformation((int)item.ParamId);
					}
				}
				// Passed as the base type. Purchase(ScoutSellingItemBase) casts it back to
				// ScoutItem_Lineup for the response.
				this.Purchase((ScoutSellingItemBase)data);
			}
			else if (data.PurchaseCategory == PurchaceCategory.DecorationPoint)
			{
				this.Purchase((DecorationPointItem)data);
			}
			else if (data.PurchaseCategory == PurchaceCategory.GaShop)
			{
				this.Purchase((GaShopItem)data);
			}
			else if (data.PurchaseCategory == PurchaceCategory.WantedPoster)
			{
				var item = (ScoutItem_WantedPoster)data;
				// Reserves information for the poster's hero id, the same id that keys heroList in
				// ScoutItem_WantedPoster.
				SingletonBase<PubShopHeroGet>.Instance.ReserveInformation(item.ItemId);
				this.Exchange(item);
			}
			else if (data.PurchaseCategory == PurchaceCategory.PremiumItem)
			{
                var item = (PremiumShopItem)data;
                if (item.ItemType == 6) // 海賊の場合、海賊情報を背景で取得をする
				{
					// campaign time 外でガチャで海賊をゲットした場合の対策
					SingletonBase<PubShopHeroGet>.Instance.ReserveInformation(item.ItemId);
				}
                this.Purchase(item);
			}
			else if (data.PurchaseCategory == PurchaceCategory.Dockyard)
			{
				this.Purchase((DockyardItem)data);
			}
		}

		/**
		 * response processing of 'hero'
		 */
		protected void CmnResponseProcessing_Hero(SvUserHeroData hero)
		{
			// The hero is inserted first, so the information fetch that follows sees the updated
			// user data.
			UserDataManager.InsertHero(hero);
			// 船員更新のため、補充情報を取得
			SingletonBase<PubShopHeroGet>.Instance.StartInformation();
		}

		/**
		 * response processing of 'crew'
		 */
		protected void CmnResponseProcessing_Crew(SvUserCrewData crew)
		{
			UserDataManager.InsertCrew(crew);

			// When no UIInstantMessage instance exists, the message is skipped. The crew is still
			// inserted.
			if (SingletonBase<UIInstantMessage>.Instance != null)
			{
				const string MSG = "SCOUT_PURCHASED_HUMAN";
				string str = Localization.Get(MSG);
				SingletonBase<UIInstantMessage>.Instance.Add(str, ColorType.InstMessage_Accept);
			}
		}

		/**
		 * response processing of 'item'
		 */
		protected void CmnResponseProcessing_Item()
		{
			if (SingletonBase<UIInstantMessage>.Instance != null)
			{
				const string MSG = "SCOUT_PURCHASED";
				string str = Localization.Get(MSG);
				SingletonBase<UIInstantMessage>.Instance.Add(str, ColorType.InstMessage_Accept);
			}
		}

		/**
		 * response processing of 'dockyard'
		 */
		protected void CmnResponseProcessing_Dockyard()
		{
			if (SingletonBase<UIInstantMessage>.Instance != null)
			{
				const string MSG = "DOCKYARD_TOP_PURCHASED";
				string str = Localization.Get(MSG);
				SingletonBase<UIInstantMessage>.Instance.Add(str, ColorType.InstMessage_Accept);
			}
		}

		// *************************************************
		public void Purchase(PremiumShopItem item)
		{
			//check the type of consumed resource
			ConsumeType consume_resource;
			// Each supported point type maps to a ConsumeType. Any other value falls back to
			// ConsumeType.Time.
			if (item.PointType == ReqPointType.Food)
			{
				consume_resource = ConsumeType.Food;
			}
			else if (item.PointType == ReqPointType.Gold)
			{
				consume_resource = ConsumeType.Gold;
			}
			else if (item.PointType == ReqPointType.CP)
			{
				consume_resource = ConsumeType.CP;
			}
			else if (item.PointType == ReqPointType.GachaPoint)
			{
				consume_resource = ConsumeType.GachaPoint;
			}
			else if (item.PointType == ReqPointType.DecoPoint)
			{
				consume_resource = ConsumeType.DecoPoint;
			}
			else if (item.PointType == ReqPointType.PeridotPoint)
			{
				consume_resource = ConsumeType.PeridotPoint;
			}
			else if (item.PointType == ReqPointType.TravelPoint)
			{
				consume_resource = ConsumeType.TravelPoint;
			}
			else if (item.PointType == ReqPointType.DockyardPoint)
			{
				consume_resource = ConsumeType.DockyardPoint;
			}
			else
			{
				consume_resource = ConsumeType.Time;
			}
			
			Action<bool, ServerWebResponse> response = null;
			if (item.PurchaseCategory == PurchaceCategory.PremiumItem)
			{
				var lineup = item;
				response = (success, resp) =>
				{
					if (!success) {return;}
					
					var web_resp = (GamePurchasePremiumItemResponse)resp;
					
					// Crew-kind items come back as soldiers. When soldiers is null, the
					// present-box dialog opens and no hero is inserted.
					if (lineup.ItemType == ScoutItemKind.Crew)
					{
						if (web_resp.user_data.soldiers != null)
						{
							var soldier = web_resp.user_data.soldiers[0];
							this.CmnResponseProcessing_Hero(soldier.hero);
						}
						else
						{
							CommonUtil.OpenDialog_SentPresentBox();
						}
					}
					else if(lineup.ItemType == ScoutItemKind.Human)
					{
						// Human-kind items take the first crew of the first returned soldier.
						var soldier = web_resp.user_data.soldiers[0];
						this.CmnResponseProcessing_Crew(soldier.crew_list[0]);
					}
					else
					{
						this.CmnResponseProcessing_Item();
					}
					
					// The cell is marked sold out with data rebuilt from the result, not through
					// BuildCell_Purchased.
					cell.SetSoldout(new PremiumShopItem(web_resp.result));
					window.Close();
				};
			}
			// The cost is worked out once, so the dialog shows the same cost that is later
			// charged.
			int cost = this.GetCampaignCost(item);

			// Deferred so that the CP path can run it only after the dialog is confirmed.
			Action exec_consume = () =>
			{
				// consume
				ResourceConsumeManager.Consume(consume_resource, cost, eventFinished, true,
					item.GetPurchaseRequest(), response);
			};
			// CP needs confirmation. On any reply other than OK, Consume is never called, so no
			// request is sent and eventFinished is not passed on.
			if(consume_resource == ConsumeType.CP)
			{
				var dlg_data = DataTableManager.GetData<UIDialogData>(47);
				// The context string is an icon tag followed by the cost. For a cost of 300, the
				// tag is followed by "300".
				DialogBase.SetContextFormatStrings(new[] { IconTagDef.Get_24(IconTagDef.Group.COMMON, 0) + cost });
				
				DialogPossessResource.Open(dlg_data, null, rep => {
					if(rep == WindowResponse.Reply.OK)
					{
						exec_consume();
					}
				}, 3, UserDataManager.Cp.cp_total);
			}
			else
			{
				exec_consume();
			}
		}

		// *************************************************
		private void Purchase(ScoutSellingItemBase item)
		{
			//check the type of consumed resource
			ConsumeType consume_resource;
			// Gem maps to CP here. Resources without a branch, including TravelPoint and
			// DockyardPoint, fall back to Time.
			if (item.Resource == ReqResource.Food)
			{
				consume_resource = ConsumeType.Food;
			}
			else if (item.Resource == ReqResource.Gold)
			{
				consume_resource = ConsumeType.Gold;
			}
			else if (item.Resource == ReqResource.Gem)
			{
				consume_resource = ConsumeType.CP;
			}
			else if (item.Resource == ReqResource.GachaPoint)
			{
				consume_resource = ConsumeType.GachaPoint;
			}
			else if (item.Resource == ReqResource.DecoPoint)
			{
				consume_resource = ConsumeType.DecoPoint;
			}
			else if (item.Resource == ReqResource.PeridotPoint)
			{
				consume_resource = ConsumeType.PeridotPoint;
			}
			else
			{
				consume_resource = ConsumeType.Time;
			}
			
			Action<bool, ServerWebResponse> response = null;
			// Only Scout lineup items get a response callback. For other categories a null
			// response goes to Consume.
			if (item.PurchaseCategory == PurchaceCategory.Scout)
			{
				var lineup = (ScoutItem_Lineup)item;
				response = delegate (bool success, ServerWebResponse resp)
				{
					if (!success) {return;}
					
					if (lineup.Category == ScoutCategoryDef.Hero || lineup.Category == ScoutCategoryDef.StayHero)
					{
						// The response class must match the request that GetPurchaseRequest chose
						// for the same category.
						var web_resp = (GameScoutUserHeroResponse)resp;
						
						//response processing
						CmnResponseProcessing_Hero(web_resp.hero);

						//analytics
						if (lineup.ItemKind == ScoutItemKind.Crew)
						{
							GoAnalytics.TrackEvent("Get_new_pirate_or_swabbie",
								new Dictionary<string, object>() { { "category", "Rum_Spend" }, { "value", lineup.Price } });
						}
					}
					else if (lineup.Category == ScoutCategoryDef.Crew)
					{
						var web_resp = (GameScoutUserCrewResponse)resp;
						
						//response processing
						CmnResponseProcessing_Crew(web_resp.crew);
						
						//analytics	
						if (lineup.ItemKind == ScoutItemKind.Human)
						{
							GoAnalytics.TrackEvent("Get_new_pirate_or_swabbie",
								new Dictionary<string, object>() { { "category", "Rum_Spend" }, { "value", lineup.Price } });
						}
					}
					else if (lineup.Category == ScoutCategoryDef.Item)
					{
						//response processing
						CmnResponseProcessing_Item();
						
						//analytics
						if (lineup.ItemKind == ScoutItemKind.StaminaRecoverPotion && lineup.ParamId == 0)
						{
							caldeza.GoWrap.INSTANCE.trackEvent("Buy_a_stamina_recovery_potion", "Gem_Spend", lineup.Price);
						}
					}

					// The window closes before the cell is rebuilt as purchased, and only on
					// success.
					window.Close();
					cell.BuildCell_Purchased();
				};
			}
			// The price is adjusted with the scout-rate campaign, the same campaign
			// GetPurchaseRequest checks.
			int cost = CampaignUtil.GetCost(item.Price, CampaignTypeDef.SCOUT_RATE);

			Action exec_consume = () =>
			{
				// consume
				ResourceConsumeManager.Consume(consume_resource, cost, eventFinished, true,
				                               item.GetPurchaseRequest(), response);
			};
			if(consume_resource == ConsumeType.CP)
			{
				var dlg_data = DataTableManager.GetData<UIDialogData>(47);
				DialogBase.SetContextFormatStrings(new[] { IconTagDef.Get_24(IconTagDef.Group.COMMON, 0) + cost });
				
				DialogPossessResource.Open(dlg_data, null, rep => {
					if(rep == WindowResponse.Reply.OK)
					{
						exec_consume();
					}
				}, 3, UserDataManager.Cp.cp_total);
			}
			else
			{
				exec_consume();
			}
		}
		
		private void Purchase(DecorationPointItem item)
		{
			Action<bool, ServerWebResponse> response = null;
			response = (success, resp) =>
			{
				if (!success) {return;}

				//response processing
				CmnResponseProcessing_Item();

				window.Close();
				cell.BuildCell_Purchased();
			};

			// consume
			ResourceConsumeManager.Consume(ConsumeType.DecoPoint, item.Price, eventFinished, true, item.GetPurchaseRequest(), response);
		}
		
		private void Purchase(GaShopItem item)
		{
			Action<bool, ServerWebResponse> response = null;
			response = (success, resp) =>
			{
				if (!success) {return;}
				
				//response processing
				CmnResponseProcessing_Item();
				
				window.Close();
				cell.BuildCell_Purchased();
			};
			
			// consume
			ResourceConsumeManager.Consume(ConsumeType.PeridotPoint, item.Price, eventFinished, true, item.GetPurchaseRequest(), response);
		}

		private void Purchase(DockyardItem item)
		{
			Action<bool, ServerWebResponse> response = null;
			response = (success, resp) =>
			{
				if (!success) {return;}
				
				//response processing
				CmnResponseProcessing_Dockyard();
				
				window.Close();
				cell.BuildCell_Purchased();
			};
			
			//check the type of consumed resource
			var consume_resource = ConsumeType.DockyardPoint;
			// Gem-priced dockyard items go through the CP confirmation below. Everything else uses
			// DockyardPoint.
			if (item.Resource == ReqResource.Gem)
			{
				consume_resource = ConsumeType.CP;
			}

			// Adjusted with the dockyard campaign, matching the campaign type DockyardItem puts in
			// its request.
			int cost = CampaignUtil.GetCost(item.Price, CampaignTypeDef.DOCKYARD_PURCHASE_RATE);
			
			Action exec_consume = () =>
			{
				// consume
				ResourceConsumeManager.Consume(consume_resource, cost, eventFinished, true,
				                               item.GetPurchaseRequest(), response);
			};
			if(consume_resource == ConsumeType.CP)
			{
				var dlg_data = DataTableManager.GetData<UIDialogData>(47);
				DialogBase.SetContextFormatStrings(new[] { IconTagDef.Get_24(IconTagDef.Group.COMMON, 0) + cost });
				
				DialogPossessResource.Open(dlg_data, null, rep => {
					if(rep == WindowResponse.Reply.OK)
					{
						exec_consume();
					}
				}, 3, UserDataManager.Cp.cp_total);
			}
			else
			{
				exec_consume();
			}
		}

		private void Exchange(ScoutItem_WantedPoster item)
		{
			Action<bool, ServerWebResponse> response = null;
			response = (success, resp) =>
			{
				// Unlike the purchase paths, eventFinished is called here first, on failure as
				// well as success.
				if (eventFinished != null)
				{
					eventFinished(success);
				}
				
				if (!success) {return;}

				var web_resp = (GameScoutUseWantedPosterResponse)resp;
				
				//response processing
				CmnResponseProcessing_Hero(web_resp.hero);

				var item_data = web_resp.used_item;
				// Replaces the stored item entry, keyed by category and id, with the server's
				// updated copy.
				UserDataManager.Items[item_data.category][item_data.id] = item_data;

				//exchange panel
 				window.Close();

				// With no posters left the cell is rebuilt as purchased. Otherwise one exchange's
				// worth (MaxNum) is subtracted from the held count, and the server's count is
				// shown. For example, a held count of 8 with MaxNum 3 drops to 5.
				if (item_data.num <= 0)
				{
					//rebuild cell
					cell.BuildCell_Purchased();
				}
				else
				{
					item.ItemData.num -= item.MaxNum;
					cell.SetExchangeValue(item_data.num, item.MaxNum);
				}

			};
			
			//server connection
			var sender = new ConnectBase();
			// Sent directly through ConnectBase, without ResourceConsumeManager.
			sender.Request(item.GetPurchaseRequest(), response);
		}
	}
}
