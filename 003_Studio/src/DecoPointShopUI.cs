using System;

/// <summary>
/// The decoration point shop's board on the scout prefab (ScoutMain.ShopType.DecoPointShop, opened
/// from the PvP menu and the map): its lineup bought with decoration points.
/// </summary>
public class DecoPointShopUI : PointShopUIBase
{
	protected override ScoutMain.ShopType Shop
	{
		get { return ScoutMain.ShopType.DecoPointShop; }
	}

	protected override Scout.ReqResource Resource
	{
		get { return Scout.ReqResource.DecoPoint; }
	}

	protected override Scout.IScoutItem NewItem(SvUserPubShopItem item)
	{
		return Scout.DecorationPointItem.New(item);
	}

	protected override void Purchase(DataContainerWindowBase window, Action<bool> finished)
	{
		new Scout.PurchaseConnection_DecoShop(window, finished);
	}
}
