/*
 * Fills one row of the owned-ship list for a ship id: its name, how many of that ship the user
 * owns, and an icon for the highest-level copy.
 */
using UnityEngine;

public class ShipListCell : MonoBehaviour
{
    [SerializeField] private UILabel m_name = null;
    [SerializeField] private UILabel m_num = null;

    [SerializeField] private Transform m_icon_root = null;

    private ShipIcon m_icon;

    public void Setup(int ship_id)
    {
        SvShipData ship_data = BaseDataManager.GetSvShipData(ship_id);

        SetName(ship_data.ship_name);
        SetNum(ship_id);
        SetIcon(ship_id);
    }

    private void SetName(string ship_name)
    {
        m_name.text = ship_name;
    }

    private void SetNum(int ship_id)
    {
        int num = 0;

        // Counts owned ships whose ship_id matches; with no match the label shows 0.
        foreach (SvShipAllData data in UserDataManager.Ships.Values)
        {
            if (ship_id == data.ship_id) num++;
        }

        m_num.text = Localization.Get("ITEM_BOX_BUTTON_NUM") + num;
    }

    private void SetIcon(int ship_id)
    {
        // Starting at -1 lets a level-0 ship still be chosen. With several copies of the same
        // level, the first one found in the dictionary is kept.
        int lv = -1;

        //同じ番号の艦で最もレベルの高いものを検索
        SvShipAllData use_data = null;
        foreach (SvShipAllData data in UserDataManager.Ships.Values)
        {
            if (ship_id == data.ship_id && data.level > lv)
            {
                use_data = data;
                lv          = data.level;
            }
        }

        // The icon is created once and reused when a recycled cell is set up for another ship id.
        if (m_icon == null)
        {
            m_icon = ShipIcon.Create();
            m_icon.transform.parent = m_icon_root;
            m_icon.transform.localPosition = Vector3.zero;
            m_icon.transform.localScale = Vector3.one;
        }
        m_icon.SetShip(use_data, false);

    }

}
