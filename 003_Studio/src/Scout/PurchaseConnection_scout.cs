/*
 * Gives the scout campaign cost by passing Price to CampaignUtil.GetCost with
 * CampaignTypeDef.SCOUT_RATE and zeros for the other three arguments.
 */
using System;

namespace Scout
{
public class PurchaseConnection_Scout : PurchaseConnection
{
    public PurchaseConnection_Scout(DataContainerWindowBase window, System.Action<bool> eventFinished = null)
        : base(window, eventFinished) { }

	public override int GetCampaignCost(PremiumShopItem item)
	{
		return CampaignUtil.GetCost(item.Price, CampaignTypeDef.SCOUT_RATE, 0, 0, 0);
	}
}
}
