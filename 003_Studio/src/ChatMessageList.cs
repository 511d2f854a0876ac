/*
 * Keeps chat messages in per-category buckets, sized from a comma-separated "name:capacity"
 * setting, and returns merged views ordered newest first. Init must run before any other call. It
 * parses the setting and folds the categories named in a "group[a_b]" entry into one shared
 * "group" bucket. Add sends each message through ConvertCategory to its bucket and then trims
 * every bucket to its capacity. GetMessages merges the requested categories and caps the result at
 * the view limit.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LinqWrapper;
public class ChatMessageList
{

	private class CategoryMessage
	{

		private List<SSvChatMessage> m_msg_list;
		private int m_max_capacity;

		public CategoryMessage()
		{
		}

		public SSvChatMessage PrevMessage { get; private set; }

		public void Init(int max_capacity)
		{
			m_max_capacity = max_capacity;
			m_msg_list = new List<SSvChatMessage>(m_max_capacity);
		}

		/// <summary>
		/// Accepts a message only if its uid is higher than the last accepted one, so duplicates
		/// and older messages are rejected. For example, after uid 10 is accepted, uids 10 and 9
		/// return false and uid 11 returns true.
		/// </summary>
		public bool Add(SSvChatMessage chat_msg)
		{
			if (PrevMessage == null || chat_msg.uid > PrevMessage.uid) {
				PrevMessage = chat_msg;
				m_msg_list.Add(chat_msg);
				return true;
			}
			return false;
		}

		public void Excess()
		{
			// Keeps the messages with the highest uids, up to the capacity, and leaves the list in
			// descending uid order.
			m_msg_list = m_msg_list.OrderByDescending<SSvChatMessage, long>((SSvChatMessage msg) => msg.uid)
												   .Take(m_max_capacity)
												   .ToList();
		}

		public List<SSvChatMessage> GetMessages()
		{
			return m_msg_list;
		}

		/// <summary>
		/// The shared group bucket holds several categories, so it is filtered by the original
		/// category name.
		/// </summary>
		public List<SSvChatMessage> GetMessages(string cat)
		{
			return m_msg_list.Where((SSvChatMessage msg) => {
				return cat == msg.cat;
			}).ToList();
		}

		public void Clear()
		{
			PrevMessage = null;
			m_msg_list.Clear();
		}

		public void Clear(string cat)
		{
			// PrevMessage is reset for the whole bucket, so the next message from any grouped
			// category is accepted whatever its uid.
			PrevMessage = null;
			List<SSvChatMessage> msgs = m_msg_list.FindAll((SSvChatMessage msg) => msg.cat == cat);

			if (msgs.Any()) {
				foreach (SSvChatMessage msg in msgs) {
					m_msg_list.Remove(msg);
				}
			}
		}
	}

	private const int DEFAULT_CAPACITY = 50;
	private const string GROUP_CATEGORY = "group";
	private const string GROUP_PATTERN = "group\\[(?<cat>.*?)\\]";

	private Dictionary<string, CategoryMessage> m_category_messags = new Dictionary<string, CategoryMessage>();
	private Dictionary<string, int> m_category_capacity = new Dictionary<string, int>();
	private List<string> m_category_group = new List<string>();
	private int m_view_max_count;
	private List<SSvChatMessage> m_work_list = new List<SSvChatMessage>();
	static Regex s_group_regex = new Regex(GROUP_PATTERN);

	public void Init()
	{
		m_category_messags.Clear();
		m_category_capacity.Clear();
		m_category_group.Clear();
		m_work_list.Clear();

		SvChatData chat_data = BaseDataManager.GetSvChatData();

		m_view_max_count = chat_data.max_message;

		// For example, "group[a_b]:30,c:20" marks "a" and "b" as grouped, gives "group" a capacity
		// of 30 and gives "c" a capacity of 20. Entries without a colon or with a non-integer
		// capacity are skipped. Dictionary.Add throws on a repeated key, such as a second group
		// entry.
		string[] word_csvs = chat_data.max_save_num.Split(',');
		if (word_csvs != null) {
			for (int i = 0; i < word_csvs.Length; ++i) {
				string word_csv = word_csvs[i];
				string[] lcol = word_csv.Split(':');
				if (lcol == null || lcol.Length < 2) {
					continue;
				}
				int capacity = 0;
				if (!int.TryParse(lcol[1], out capacity)) {
					continue;
				}
				string w = lcol[0];
				if (s_group_regex.IsMatch(w)) {
					Match m = s_group_regex.Match(w);
					string cat = m.Groups["cat"].Value;
					string[] group_name_list = cat.Split('_');
					foreach (string s in group_name_list) {
						m_category_group.Add(s);
					}
					m_category_capacity.Add(GROUP_CATEGORY, capacity);
				} else {
					m_category_capacity.Add(w, capacity);
				}
			}
		}

		// Each of categories 0 to 3 that is not grouped and has no setting gets DEFAULT_CAPACITY,
		// which is 50.
		for (int i = 0; i < 4; ++i) {
			string type_name = ChatCategoryName.TypeToName((ChatCategory)i);
			if (IsGrouping(type_name)) {
				continue;
			}
			if (!m_category_capacity.ContainsKey(type_name)) {
				m_category_capacity.Add(type_name, DEFAULT_CAPACITY);
			}
		}

		foreach (var key in m_category_capacity.Keys) {
			CategoryMessage category = new CategoryMessage();
			category.Init(m_category_capacity[key]);
			m_category_messags.Add(key, category);
		}
	}

	public bool Add(List<SSvChatMessage> chat_msgs)
	{
		bool is_add = false;

		for (int i = 0; i < chat_msgs.Count; ++i) {
			SSvChatMessage chat_msg = chat_msgs[i];

			string c = ConvertCategory(chat_msg.cat);

			// A message whose category has no bucket is dropped silently.
			if (m_category_messags.ContainsKey(c) && m_category_messags[c].Add(chat_msg)) {
				is_add = true;
			}
		}

		if (is_add) {
			Excess();
		}

		return is_add;
	}

	public bool Add(SSvChatMessage chat_msg)
	{
		bool is_add = false;

		string c = ConvertCategory(chat_msg.cat);

		if (m_category_messags.ContainsKey(c) && m_category_messags[c].Add(chat_msg)) {
			is_add = true;
		}

		if (is_add) {
			Excess();
		}

		return is_add;
	}

	public List<SSvChatMessage> GetMessages(params string[] cats)
	{
		m_work_list.Clear();

		if (cats == null) {
			return m_work_list;
		}

		for (int i = 0; i < cats.Length; ++i) {
			string grouping_cat = cats[i];
			if (IsGrouping(cats[i])) {
				m_work_list.AddRange(m_category_messags[GROUP_CATEGORY].GetMessages(grouping_cat));
			} else {
				// The dictionary indexer throws KeyNotFoundException for a category that has no
				// bucket.
				m_work_list.AddRange(m_category_messags[grouping_cat].GetMessages());
			}
		}

		// A non-empty result is a new list. An empty result is the shared work list, which the
		// next call clears.
		if (m_work_list.Any()) {
			return m_work_list.OrderByDescending<SSvChatMessage, long>((SSvChatMessage msg) => msg.uid)
							  .Take(m_view_max_count)
							  .ToList();
		}

		return m_work_list;
	}

	public SSvChatMessage PrevMessage(string cat)
	{
		cat = ConvertCategory(cat);
		// For a grouped category this returns the group bucket's last message, which may belong to
		// another category in the group.
		return m_category_messags[cat].PrevMessage;
	}

	public void Excess()
	{
		foreach (CategoryMessage category in m_category_messags.Values) {
			category.Excess();
		}
	}

	public void Clear()
	{
		foreach (CategoryMessage category in m_category_messags.Values) {
			category.Clear();
		}
	}

	public void Clear(string cat)
	{
		if (IsGrouping(cat)) {
			m_category_messags[GROUP_CATEGORY].Clear(cat);
		} else {
			m_category_messags[cat].Clear();
		}
	}

	private bool IsGrouping(string cat)
	{
		return m_category_group.Contains(cat);
	}

	private string ConvertCategory(string cat)
	{
		return IsGrouping(cat) ? GROUP_CATEGORY : cat;
	}
}
