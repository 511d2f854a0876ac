/*
 * Gives the GaShop campaign cost as the item's plain Price, with no campaign adjustment.
 */
using System;

namespace Scout
{
public class PurchaseConnection_GaShop : PurchaseConnection
{
    public PurchaseConnection_GaShop(DataContainerWindowBase window, System.Action<bool> eventFinished)
        : base(window, eventFinished) { }

	public override int GetCampaignCost(PremiumShopItem item)
	{
		return item.Price;
	}
}
}
