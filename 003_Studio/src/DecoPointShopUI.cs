using UnityEngine;

/// <summary>
/// The decoration point shop's board on the scout prefab (ScoutMain.ShopType.DecoPointShop);
/// ScoutMain disables it while another shop is shown. Its lineup request is not in the sources,
/// so it lists nothing.
/// </summary>
public class DecoPointShopUI : MonoBehaviour
{
}
