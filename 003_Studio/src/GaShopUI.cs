using System;

/// <summary>
/// The grand arena shop's board on the scout prefab (ScoutMain.ShopType.GrandArenaShop, opened from
/// the grand arena menu and its deck settings): its lineup bought with peridot points.
/// </summary>
public class GaShopUI : PointShopUIBase
{
	protected override ScoutMain.ShopType Shop
	{
		get { return ScoutMain.ShopType.GrandArenaShop; }
	}

	protected override Scout.ReqResource Resource
	{
		get { return Scout.ReqResource.PeridotPoint; }
	}

	protected override Scout.IScoutItem NewItem(SvUserPubShopItem item)
	{
		return Scout.GaShopItem.New(item);
	}

	protected override void Purchase(DataContainerWindowBase window, Action<bool> finished)
	{
		new Scout.PurchaseConnection_GaShop(window, finished);
	}
}
