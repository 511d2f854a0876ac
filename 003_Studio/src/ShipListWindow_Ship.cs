/*
 * Lists each distinct ship the user owns, one row per ship id, in a recycling scroll view. SetList
 * builds the id list once and gives its length to UIDynamicContent, whose scroll-in callback asks
 * each visible ShipListCell to set itself up for its id.
 */
using System.Collections.Generic;

using UnityEngine;

public class ShipListWindow_Ship : MonoBehaviour
{
    [SerializeField] private UIDynamicContent m_content = null;

    private List<ShipCell> m_ship_list = null;

    public void SetList()
    {
        //初回生成
        if(m_ship_list == null)
        {
            // Remembers ids already added so that several copies of one ship make a single row, in
            // the order they are first met in the Ships dictionary.
            var have_idxs = new List<int>();

            m_ship_list = new List<ShipCell>();

            var user_ship_values = UserDataManager.Ships.Values;

            foreach (var value in user_ship_values)
            {
                if(have_idxs.Contains(value.ship_id) == false)
                {
                    ShipCell cell = new ShipCell();
                    cell.ship_id = value.ship_id;
                    have_idxs.Add(value.ship_id);
                    m_ship_list.Add(cell);
                }
            }
        }

        m_content.Initialize(m_ship_list.Count, ScrollInEvent, ScrollOutEvent);
    }

    private void ScrollInEvent(int index, Transform parent)
    {
        // Cleared first so an entry never keeps a row that was reused for another index. The row
        // is set up only when the parent has children and carries a ShipListCell.
        m_ship_list[index].cell = null;

        if (parent.childCount > 0 )
        {
            ShipListCell cell = parent.GetComponent<ShipListCell>();
            if (cell != null)
            {
                cell.Setup(m_ship_list[index].ship_id);
                m_ship_list[index].cell = cell;
            }
        }

    }

    private void ScrollOutEvent(int index, Transform parent)
    {
        m_ship_list[index].cell = null;
    }

    /// <summary>
    /// Pairs a ship id with the row now showing it; cell is null while the row is off screen.
    /// </summary>
    public class ShipCell
    {
        public int ship_id;
        public ShipListCell cell;
    }
}
