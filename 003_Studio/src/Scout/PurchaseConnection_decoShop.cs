/*
 * Gives the decoration shop's campaign cost as the item's plain Price, with no campaign
 * adjustment.
 */
using System;

namespace Scout
{
public class PurchaseConnection_DecoShop : PurchaseConnection
{
    public PurchaseConnection_DecoShop(DataContainerWindowBase window, System.Action<bool> eventFinished)
        : base(window, eventFinished) { }

	public override int GetCampaignCost(PremiumShopItem item)
	{
		return item.Price;
	}
}
}
