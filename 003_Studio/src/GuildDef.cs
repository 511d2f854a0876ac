/*
 * Holds shared guild constants. Four tables map option keys to localized labels for attribute,
 * level condition, rookie condition and approval status, with key 0 meaning no condition in
 * searches. The *_NAMES properties expose each table's labels as arrays. DefaultSelect gives the
 * keys a new guild starts with, and MaxLength caps the text fields used by the creation form and
 * the comment editor.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ギルド定義.
/// </summary>
public class GuildDef
{
	/// <summary>
	/// ギルド定義.属性.
	/// </summary>
	public static readonly Dictionary<int, string> ATTRIBUTE = new Dictionary<int, string>()
	{
		{ 0, Localization.Get("GUILD_SEARCH_NONE") },
		{ 1, Localization.Get("GUILD_ATTRIBUTE_STATUS_FREE") },		// 誰でも
		{ 2, Localization.Get("GUILD_ATTRIBUTE_STATUS_MYPACE") },		// のんびり
		{ 3, Localization.Get("GUILD_ATTRIBUTE_STATUS_MEDIUM") },		// まあまあ
		{ 4, Localization.Get("GUILD_ATTRIBUTE_STATUS_HARD") },		// ガチガチ
	};
	/// <summary>
	/// ギルド定義.属性.名前配列
	/// </summary>
	public static string[] ATTRIBUTE_NAMES
	{
		get {
			// Builds a new array on every read, so callers in a loop should cache it.
			return ATTRIBUTE.Values.ToArray();
		}
	}

	/// <summary>
	/// ギルド定義・必要レベル.
	/// </summary>
	public static readonly Dictionary<int, string> LEVEL_CONDITION = new Dictionary<int, string>()
	{
		{ 0, Localization.Get("GUILD_SEARCH_NONE") },
		{ 1, Localization.Get("GUILD_LEVEL_CONDITION_FIRST") },
		{ 2, Localization.Get("GUILD_LEVEL_CONDITION_SECOND") },
		{ 3, Localization.Get("GUILD_LEVEL_CONDITION_THIRD") },
		{ 4, Localization.Get("GUILD_LEVEL_CONDITION_FOURTH") },
		{ 5, Localization.Get("GUILD_LEVEL_CONDITION_FIFTH") }
	};
	/// <summary>
	/// ギルド定義・必要レベル.名前配列
	/// </summary>
	public static string[] LEVEL_CONDITION_NAMES
	{
		get {
			return LEVEL_CONDITION.Values.ToArray();
		}
	}

	/// <summary>
	/// ギルド定義・新規加入条件.
	/// </summary>
	public static readonly Dictionary<int, string> ROOKIE_CONDITION = new Dictionary<int, string>()
	{
		{ 0, Localization.Get("GUILD_SEARCH_NONE") },
		{ 1, Localization.Get("GUILD_ROOKIE_CONDITION_ON") },
		{ 2, Localization.Get("GUILD_ROOKIE_CONDITION_OFF") }
	};
	/// <summary>
	/// ギルド定義・新規加入条件.名前配列
	/// </summary>
	public static string[] ROOKIE_CONDITION_NAMES
	{
		get {
			return ROOKIE_CONDITION.Values.ToArray();
		}
	}

	/// <summary>
	/// ギルド定義・承認可否.
	/// </summary>
	public static readonly Dictionary<int, string> APPROVAL_STATUS = new Dictionary<int, string>()
	{
		{ 0, Localization.Get("GUILD_SEARCH_NONE") },
		{ 1, Localization.Get("GUILD_APPROVE_STATUS_AUTO") },
		{ 2, Localization.Get("GUILD_APPROVE_STATUS_MANUAL") }
	};
	/// <summary>
	/// ギルド定義・承認可否.名前配列
	/// </summary>
	public static string[] APPROVAL_STATUS_NAMES
	{
		get {
			return APPROVAL_STATUS.Values.ToArray();
		}
	}

	/// <summary>
	/// ギルド定義・デフォルト選択.
	/// </summary>
	public class DefaultSelect
	{
		/// <summary>
		/// Every default is key 1, the first choice after the key 0 "none" entry. GuildCreate.Start
		/// passes these keys into the draft profile.
		/// </summary>
		public const int ATTRIBUTE = 1;
		public const int LEVEL_CONDITION = 1;
		public const int ROOKIE_CONDITION = 1;
		public const int APPROVAL_CONDITION = 1;
	}

	/// <summary>
	/// ギルド定義・最大文字数.
	/// </summary>
	public class MaxLength
	{
		/// <summary>
		/// COMMAND_LEADER_COMMENT sets both the input limit and the limit text in the leader
		/// comment editor. GUILD_PROFILE_COMMENT caps the comment on the creation form.
		/// </summary>
		public const int GUILD_NAME = 10;
		public const int GUILD_PROFILE_COMMENT = 156;
		public const int REQUEST_JOIN_COMMENT = 20;
		public const int COMMAND_LEADER_COMMENT = 128;
		public const int MEMBER_PROFILE_COMMENT = 20;
	}
}
