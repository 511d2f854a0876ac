/*
 * Caches friend profiles by user id up to a fixed count. Each entry stores an insertion counter.
 * When an Add pushes the count past the maximum, the entry with the smallest counter is evicted.
 * Lookups do not update the counter, so eviction follows insertion order, not use.
 */
using System.Collections.Generic;

public class ChatUserCasheHolder {

	private class CacheData {
		public CacheData(int index, SvFriendProfileData friend_data)
		{
			this.index = index;
			this.friend_data = friend_data;
		}

		public int index { get; private set; }
		public SvFriendProfileData friend_data { get; private set; }
	}

	private Dictionary<int, CacheData> m_cache_dict;
	private int m_current_index;
	private int m_cashe_max;

	public ChatUserCasheHolder(int cashe_max)
	{
		m_cashe_max = cashe_max;
		m_current_index = 0;
		m_cache_dict = new Dictionary<int, CacheData>(m_cashe_max);
	}

	public void Add(int user_id, SvFriendProfileData friend_data)
	{
		// Dictionary.Add throws for a user_id that is already cached, so callers check Has first.
		m_cache_dict.Add(user_id, new CacheData
		    (
			    m_current_index,
			    friend_data
			));

		++m_current_index;

		CheckCacheCount();
	}

	public bool Has(int user_id)
	{
		return m_cache_dict.ContainsKey(user_id);
	}

	public void ClearAll()
	{
		m_current_index = 0;
		m_cache_dict.Clear();
	}

	public SvFriendProfileData GetSvFriendProfileData(int user_id)
	{
		// The indexer throws for an uncached id, so this is only valid after Has returns true.
		return m_cache_dict[user_id].friend_data;
	}


	private void CheckCacheCount()
	{
		if (m_cache_dict.Count > m_cashe_max)
		{
			// Example: with a maximum of 30, the 31st Add removes the entry with the lowest index,
			// the oldest insertion, leaving 30.
			var member = LinqWrapper.Linq.First(LinqWrapper.Linq.OrderBy(m_cache_dict, (KeyValuePair<int, CacheData> n) => n.Value.index));
			m_cache_dict.Remove(member.Key);
		}
	}
}
