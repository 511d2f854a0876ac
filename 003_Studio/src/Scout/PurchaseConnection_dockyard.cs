/*
 * Gives the dockyard's campaign cost as the item's plain Price, with no campaign adjustment.
 */
using System;

namespace Scout
{
public class PurchaseConnection_Dockyard : PurchaseConnection
{
    public PurchaseConnection_Dockyard(DataContainerWindowBase window, System.Action<bool> eventFinished)
        : base(window, eventFinished) {}
	public override int GetCampaignCost(PremiumShopItem item)
	{
		return item.Price;
	}
}
}
