using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Writes and reads the chat tags: the messages that the game posts for the player (a rare hero, a
/// job change, a shared quest) carry one tag, "{{kind|values...|name}}", that the chat screens turn
/// into pieces: the player's name and the hero or quest, each a button that opens its dialog, with
/// the language table's text between them.
/// </summary>
public static class ChatMessageProcessor
{
	public class Tag
	{
		public enum Type
		{
			None,
			User,
			Hero,
			Quest,
		}

		/// <summary>How a piece is laid out in a log cell: plain text, a button label or a hit box over the text.</summary>
		public enum CellType
		{
			None,
			Button,
			Image,
		}

		/// <summary>One piece of a message: its text, its kind, the id that its dialog opens and the dialog's values.</summary>
		public class ParseData
		{
			public string message;
			public CellType cell_type;
			public Type tag_type;
			public int id;
			public object[] options;

			public ParseData(string message, CellType cell_type, Type tag_type, int id = 0, object[] options = null)
			{
				this.message = message;
				this.cell_type = cell_type;
				this.tag_type = tag_type;
				this.id = id;
				this.options = options;
			}
		}

		public const string HERO = "hero";
		public const string JOB = "job";
		public const string QUEST = "quest";
	}

	private static readonly Regex s_tag_regex = new Regex("\\{\\{(?<kind>hero|job|quest)\\|(?<body>.*?)\\}\\}");

	public static string CreateHeroTag(int hero_id, string name, int level, int evolve_count, int rarity, int awakening_type, int job_level)
	{
		return CreateTag(Tag.HERO, name, hero_id, level, evolve_count, rarity, awakening_type, job_level);
	}

	public static string CreateJobTag(int hero_id, string name, int level, int evolve_count, int rarity, int awakening_type, int job_level)
	{
		return CreateTag(Tag.JOB, name, hero_id, level, evolve_count, rarity, awakening_type, job_level);
	}

	public static string CreateQuestTag(int quest_id, string name)
	{
		return CreateTag(Tag.QUEST, name, quest_id);
	}

	private static string CreateTag(string kind, string name, params int[] values)
	{
		List<string> fields = new List<string>();
		fields.Add(kind);
		foreach (int value in values)
		{
			fields.Add(value.ToString(CultureInfo.InvariantCulture));
		}
		fields.Add(name ?? string.Empty);
		return "{{" + string.Join("|", fields.ToArray()) + "}}";
	}

	public static bool ContainsChatTag(string msg)
	{
		return msg != null && s_tag_regex.IsMatch(msg);
	}

	public static string SetColorTag(string text, ChatColor.Type color_type)
	{
		return ChatColor.GetTextColorCode(text, color_type);
	}

	/// <summary>
	/// The pieces of a message: a plain message is one text piece; a tagged one is the pieces of its
	/// tag. False for no message, and for a tag whose values cannot be read (it is not shown).
	/// </summary>
	public static bool TryParse(SSvChatMessage chat_msg, out Tag.ParseData[] parse_datas)
	{
		parse_datas = null;
		if (chat_msg == null || chat_msg.msg == null)
		{
			return false;
		}

		Match match = s_tag_regex.Match(chat_msg.msg);
		if (!match.Success)
		{
			parse_datas = new Tag.ParseData[] { new Tag.ParseData(chat_msg.msg, Tag.CellType.None, Tag.Type.None) };
			return true;
		}

		string kind = match.Groups["kind"].Value;
		int value_count = (kind == Tag.QUEST) ? 1 : 6;
		string[] fields = match.Groups["body"].Value.Split(new char[] { '|' }, value_count + 1);
		if (fields.Length != value_count + 1)
		{
			return false;
		}
		int[] values = new int[value_count];
		for (int i = 0; i < value_count; ++i)
		{
			if (!int.TryParse(fields[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
			{
				return false;
			}
		}
		string name = fields[value_count];

		List<Tag.ParseData> datas = new List<Tag.ParseData>();
		datas.Add(new Tag.ParseData(name, Tag.CellType.Button, Tag.Type.User, chat_msg.user_id));
		if (kind == Tag.QUEST)
		{
			int quest_id = values[0];
			SvQuestAllData user_quest;
			long finish_time = UserDataManager.Quests.TryGetValue(quest_id, out user_quest) ? user_quest.expiration_time : 0;
			SvQuestData quest = QuestUtil.GetBaseQuestByID(quest_id);
			datas.Add(new Tag.ParseData(Localization.Get("CHAT_TIMELINE_FRIEND_SHARE"), Tag.CellType.None, Tag.Type.None));
			datas.Add(new Tag.ParseData(quest != null ? quest.title_text : quest_id.ToString(), Tag.CellType.Button, Tag.Type.Quest, quest_id,
				new object[] { finish_time }));
		}
		else
		{
			// values: hero id, level, evolve count, rarity, awakening type, job level. The hero dialog
			// takes level, job level, rarity and awakening type.
			int hero_id = values[0];
			datas.Add(new Tag.ParseData(Localization.Get(kind == Tag.HERO ? "CHAT_TIMELINE_HERO_RARE" : "CHAT_TIMELINE_JOB_CHANGE"), Tag.CellType.None, Tag.Type.None));
			datas.Add(new Tag.ParseData(HeroUtil.GetName(hero_id), Tag.CellType.Button, Tag.Type.Hero, hero_id,
				new object[] { values[1], values[5], values[3], values[4] }));
		}
		parse_datas = datas.ToArray();
		return true;
	}
}
