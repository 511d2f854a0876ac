/*
 * Splits each ranking list's user IDs into fixed-size chunks and caches PvP party data per user,
 * so party data can be requested one chunk at a time. Each Block slot holds one list's IDs cut
 * into Units; GetUserID returns the chunk that holds a row, minus users already cached, and
 * AddCache stores fetched parties keyed by user ID. CreateBlock must run for a slot before
 * GetUserID reads it.
 */
using System;
using System.Collections.Generic;
using LinqWrapper;

public partial class RankingWindow
{
    public class PvPPartyCache
    {
        private class Block
        {
            private class Unit
            {
                public int[] UserID { get; private set; }

                public Unit(int[] user_id)
                {
                    UserID = user_id;
                }
            }

            private Unit[] m_units;

            private int m_block_unit_max;

            private int m_item_max;

            public Block(int block_unit_max)
            {
                m_block_unit_max = block_unit_max;
            }

            public void Create(SvRankingPlayer[] ranking_players)
            {
                m_item_max = ranking_players.Length;
                m_units = new Unit[CalcBlockArrayMax()];
                int[] array = Linq.ToArray(Linq.Select(ranking_players, (SvRankingPlayer player) => player.user_id));
                for (int i = 0; i < m_units.Length; i++)
                {
                    int num = i * m_block_unit_max;
                    // Every chunk is full except the last, which takes the remainder: 25 players
                    // with a chunk size of 10 give chunks of 10, 10 and 5, starting at 0, 10 and
                    // 20.
                    int num2 = ((i != m_units.Length - 1) ? m_block_unit_max : (m_item_max - num));
                    int[] array2 = new int[num2];
                    Array.Copy(array, num, array2, 0, num2);
                    m_units[i] = new Unit(array2);
                }
            }

            public int[] GetUserID(int item_index)
            {
                return m_units[GetBlockIndex(item_index)].UserID;
            }

            /// <summary>
            /// Row 23 with a chunk size of 10 falls in chunk 2.
            /// </summary>
            private int GetBlockIndex(int item_index)
            {
                return item_index / m_block_unit_max;
            }

            private int CalcBlockArrayMax()
            {
                // Ceiling division: 25 items at 10 per chunk give 2 plus 1 for the remainder of 5,
                // so 3 chunks; 20 items give exactly 2, and an empty list gives none.
                return m_item_max / m_block_unit_max + ((m_item_max % m_block_unit_max > 0) ? 1 : 0);
            }
        }

        private Block[] m_blocks;

        private Dictionary<int, SvPvPParty> m_party_cache_dict;

        public bool m_initialized;

        public PvPPartyCache(int block_max, int block_unit_max)
        {
            m_blocks = new Block[block_max];
            for (int i = 0; i < block_max; i++)
            {
                m_blocks[i] = new Block(block_unit_max);
            }
            m_party_cache_dict = new Dictionary<int, SvPvPParty>();
            m_initialized = false;
        }

        public void CreateBlock(int block_index, SvRankingPlayer[] ranking_players)
        {
            m_blocks[block_index].Create(ranking_players);
        }

        /// <summary>
        /// Only the chunk's users not yet cached are returned, so an empty result means there is
        /// nothing to fetch.
        /// </summary>
        public int[] GetUserID(int block_index, int item_index)
        {
            int[] array = m_blocks[block_index].GetUserID(item_index);
            return Linq.ToArray(Linq.Where(array, (int id) => !IsAlreadyCache(id)));
        }

        /// <summary>
        /// Users already cached are skipped rather than passed to Dictionary.Add, which would
        /// throw, so the first party stored for a user is kept.
        /// </summary>
        public void AddCache(SvPvPParty[] party_datas)
        {
            foreach (SvPvPParty svPvPParty in party_datas)
            {
                if (!IsAlreadyCache(svPvPParty.user_id))
                {
                    m_party_cache_dict.Add(svPvPParty.user_id, svPvPParty);
                }
            }
        }

        public bool IsAlreadyCache(int user_id)
        {
            return m_party_cache_dict.ContainsKey(user_id);
        }

        public void ClearCache()
        {
            m_party_cache_dict.Clear();
        }

        /// <summary>
        /// Throws KeyNotFoundException for a user not cached; check IsAlreadyCache first.
        /// </summary>
        public SvPvPParty GetPvPParty(int user_id)
        {
            return m_party_cache_dict[user_id];
        }
    }
}
