using UnityEngine;

/// <summary>
/// The grand arena shop's board on the scout prefab (ScoutMain.ShopType.GrandArenaShop);
/// ScoutMain disables it while another shop is shown. Its lineup request is not in the sources,
/// so it lists nothing.
/// </summary>
public class GaShopUI : MonoBehaviour
{
}
