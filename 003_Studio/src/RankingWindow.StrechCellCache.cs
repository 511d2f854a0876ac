/*
 * Tracks the cells now shown for one scroll list, keyed by row index, and chains their anchors in
 * ascending index order. It also holds the open row, where -1 means no row is open.
 */
using System.Collections.Generic;
using LinqWrapper;

public partial class RankingWindow
{
    private class StrechCellCache
    {
        private int m_open_cell_index;

        private Dictionary<int, RankingCell> m_cache;

        public int OpenCellIndex
        {
            get
            {
                return m_open_cell_index;
            }
            set
            {
                m_open_cell_index = value;
            }
        }

        public StrechCellCache()
        {
            m_open_cell_index = -1;
            m_cache = new Dictionary<int, RankingCell>();
        }

        /// <summary>
        /// Dictionary.Add throws if the row is already present, so each scroll-in needs a matching
        /// Remove on scroll-out.
        /// </summary>
        public void Add(int index, RankingCell cell)
        {
            m_cache.Add(index, cell);
            UpdateAnchor();
        }

        public void Remove(int index)
        {
            m_cache.Remove(index);
            UpdateAnchor();
        }

        public void Clear()
        {
            m_open_cell_index = -1;
            m_cache.Clear();
        }

        public void Close()
        {
            foreach (RankingCell value in m_cache.Values)
            {
                value.Close();
            }
        }

        /// <summary>
        /// Rows 3, 4 and 5 give: row 3 gets a null parent, row 4 anchors to row 3's m_next_anchor,
        /// and row 5 anchors to row 4's; this reruns after every add and remove.
        /// </summary>
        private void UpdateAnchor()
        {
            UnityEngine.Transform parent = null;
            foreach (KeyValuePair<int, RankingCell> item in Linq.OrderBy(m_cache, (KeyValuePair<int, RankingCell> cell) => cell.Key))
            {
                item.Value.SetAnchor(parent);
                parent = item.Value.m_next_anchor;
            }
        }
    }
}
