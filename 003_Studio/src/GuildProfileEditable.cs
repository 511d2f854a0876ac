/*
 * Lets a player edit a guild profile through text inputs, toggles and popup lists, and copies each
 * edit into the inherited profile properties. Awake connects each widget's change callback to an
 * OnChange method that raises a public event. The class subscribes to each of its own events
 * first, so a property is updated before any subscriber added later reads it. Text is trimmed or
 * escaped, toggles become 1 or 2, and popup rows become definition keys. SetDefaultValue fills the
 * widgets and builds the two popup lists, which the row-to-key mapping depends on.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildProfileEditable : GuildProfileBase
{
	public event System.Action<string> eventChangeGuildName;
	public event System.Action<string> eventChangeComment;
	public event System.Action<int> eventChangeAttribute;
	public event System.Action<int> eventChangeLevelCondition;
	public event System.Action<bool> eventChangeRookieCondition;
	public event System.Action<bool> eventChangeApprovalStatus;

	[SerializeField] private UIInput m_input_guild_name;
	[SerializeField] private PopupList m_plist_attribute;
	[SerializeField] private PopupList m_plist_level_condition;
	[SerializeField] private UIToggle m_toggle_rookie_condition;
	[SerializeField] private UIToggle m_toggle_approve_status;
	[SerializeField] private UIInput m_input_comment;
	[SerializeField] private bool m_allow_comment_new_line = true;
	[SerializeField] private UIScrollView m_scroll_view_comment;

	/// <summary>
	/// Pairs a definition key with its display name, so a popup row position can be turned back
	/// into the key it shows.
	/// </summary>
	private class WorkList
	{
		public WorkList(int key, string val)
		{
			Key = key;
			Value = val;
		}

		public int Key { get; private set; }
		public string Value { get; private set; }
	}
	private List<WorkList> m_work_attribute;
	private List<WorkList> m_work_level_condition;

	/// <summary>
	/// Reads the key at a popup row position. It needs m_work_attribute, which is built by
	/// SetDefaultValue; a null list or an out-of-range index throws.
	/// </summary>
	private int Index2Attribute(int index)
	{
		return m_work_attribute[index].Key;
	}

	/// <summary>
	/// Linear search for the first row with a matching key, or -1 if there is none. With keys [1,
	/// 2, 3], attribute 2 gives 1; attribute 0 gives -1 because key 0 is never added.
	/// </summary>
	private int Attribute2Index(int attribute)
	{
		for(int i = 0; i < m_work_attribute.Count; i++)
		{
			if(m_work_attribute[i].Key == attribute)
			{
				return i;
			}
		}

		return -1;
	}

	private int Index2LevelCondition(int index)
	{
		return m_work_level_condition[index].Key;
	}

	/// <summary>
	/// Same search over the level-condition rows. It returns -1 for 0 or for any key that is not
	/// listed.
	/// </summary>
	private int LevelCondition2Index(int level_condition)
	{
		for(int i = 0; i < m_work_level_condition.Count; i++)
		{
			if(m_work_level_condition[i].Key == level_condition)
			{
				return i;
			}
		}

		return -1;
	}

	private void Awake()
	{
		base.Awake();

		// ギルド名
		if(m_input_guild_name != null)
		{
			m_input_guild_name.characterLimit = 10;
			m_input_guild_name.label.maxLineCount = 1;
			m_input_guild_name.label.text = string.Empty;
			m_input_guild_name.onValidate = InputValidator.OnValidate_HasCharacter;

			eventChangeGuildName += (guild_name) =>
			{
				// The stored name is trimmed and escaped, so it can differ from the raw text in
				// the input field.
				GuildName = InputValidator.Escape(guild_name.Trim());
			};

			EventDelegate.Add(m_input_guild_name.onChange, () =>
			{
				OnChangeGuildName(m_input_guild_name.value);
			});
		}

		// コメント
		if(m_input_comment != null)
		{
			m_input_comment.characterLimit = GuildDef.MaxLength.GUILD_PROFILE_COMMENT;
			// A max line count of 0 lets the label wrap without a limit (NGUI UILabel), so
			// comments can span several lines; otherwise they stay on one line.
			m_input_comment.label.maxLineCount = m_allow_comment_new_line ? 0 : 1;
			m_input_comment.label.text = Localization.Get("GUILD_PROFILE_PLEASE_COMMENT");
			m_input_comment.onValidate = InputValidator.OnValidate_HasCharacter;

			eventChangeComment += (comment) =>
			{
				Comment = InputValidator.Escape(comment);
			};

			EventDelegate.Add(m_input_comment.onChange, () =>
			{
				OnChangeComment(m_input_comment.value);
			});

			// スクロールバーのリセット
			if(m_scroll_view_comment != null)
			{
				// A second onChange handler clamps the scroll view inside its bounds and refreshes
				// the scrollbars after each edit, as the comment's height changes.
				EventDelegate.Add(m_input_comment.onChange, () =>
				{
					m_scroll_view_comment.RestrictWithinBounds(true);
					m_scroll_view_comment.UpdateScrollbars();
				});
			}
		}

		// ルーキー参加許可
		if(m_toggle_rookie_condition != null)
		{
			eventChangeRookieCondition += (rookie_condition) =>
			{
				// Checked maps to 1 and unchecked to 2. SetDefaultValue treats only 1 as checked,
				// so a stored 2 round-trips unchanged.
				RookieCondition = rookie_condition ? 1 : 2;
			};

			EventDelegate.Add(m_toggle_rookie_condition.onChange, () =>
			{
				OnChangeRookieCondition(m_toggle_rookie_condition.value);
			});
		}

		// 参加申請
		if(m_toggle_approve_status != null)
		{
			eventChangeApprovalStatus += (approve_status) =>
			{
				ApproveStatus = approve_status ? 1 : 2;	
			};

			EventDelegate.Add(m_toggle_approve_status.onChange, () =>
			{
				OnChangeApprovalStatus(m_toggle_approve_status.value);
			});
		}

		// 雰囲気
		if (m_plist_attribute != null)
		{
			eventChangeAttribute += (attribute) =>
			{
				// The event carries the popup row index, not the attribute key, and it is
				// converted here through m_work_attribute.
				Attribute = Index2Attribute(attribute);
			};
		}

		// 活動レベル条件
		if(m_plist_level_condition != null)
		{
			eventChangeLevelCondition += (level_condition) =>
			{
				LevelCondition = Index2LevelCondition(level_condition);
			};
		}
	}

	// データのセット
	public override void SetDefaultValue(string guild_name, int attribute, int level_condition, int rookie_condition, int approve_status, string comment, int max_len_comment = 156)
	{
		// ギルド名
		if(m_input_guild_name != null)
		{
			m_input_guild_name.value = guild_name;
		}

		// 雰囲気
		Attribute = attribute;

		// 活動レベル条件
		LevelCondition = level_condition;

		// ルーキーチェック
		if(m_toggle_rookie_condition != null)
		{
			m_toggle_rookie_condition.value = (rookie_condition == 1) ? true : false;
		}

		// 参加申請の有無
		if(m_toggle_approve_status != null)
		{
			m_toggle_approve_status.value = (approve_status == 1) ? true : false;
		}

		// 申請メッセージ
		if(m_input_comment != null)
		{
			// Replaces the comment limit set in Awake with the caller's value, which defaults to
			// 156.
			m_input_comment.characterLimit = max_len_comment;
			m_input_comment.value = comment;
		}

		// 選択項目の作成
		if (m_plist_attribute != null)
		{
			// Rebuilt on each call, skipping key 0 so it is never offered as a choice. Row order
			// follows the dictionary's key enumeration.
			m_work_attribute = new List<WorkList>(GuildDef.ATTRIBUTE.Count);
			foreach(int attr in GuildDef.ATTRIBUTE.Keys)
			{
				if(attr == 0)
				{
					continue;
				}

				m_work_attribute.Add(new WorkList(attr, GuildDef.ATTRIBUTE[attr]));
			}
			// The names stay in the same order as m_work_attribute, so popup row i maps to
			// m_work_attribute[i].Key.
			string[] names = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Select(m_work_attribute, (WorkList item) => item.Value));
			// The initial selection is the row holding the current Attribute, or -1 when that key
			// is not in the list.
			m_plist_attribute.CreateSortList(OnChangeAtrribute, names, Attribute2Index(Attribute));
		}

		if(m_plist_level_condition != null)
		{
			m_work_level_condition = new List<WorkList>(GuildDef.LEVEL_CONDITION.Count);
			foreach(int condition in GuildDef.LEVEL_CONDITION.Keys)
			{
				if (condition == 0)
				{
					continue;
				}
				m_work_level_condition.Add(new WorkList(condition, GuildDef.LEVEL_CONDITION[condition]));
			}
			string[] names = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Select(m_work_level_condition, (WorkList item) => item.Value));
			m_plist_level_condition.CreateSortList(OnChangeLevelCondtion, names, LevelCondition2Index(LevelCondition));
		}
	}

	private void OnChangeGuildName(string guild_name)
	{
		eventChangeGuildName?.Invoke(guild_name);
	}

	private void OnChangeComment(string comment)
	{
		eventChangeComment?.Invoke(comment);
	}

	private void OnChangeRookieCondition(bool rookie_condition)
	{
		eventChangeRookieCondition?.Invoke(rookie_condition);
	}

	private void OnChangeApprovalStatus(bool approval_status)
	{
		eventChangeApprovalStatus?.Invoke(approval_status);
	}

	private void OnChangeAtrribute(int attribute)
	{
		eventChangeAttribute?.Invoke(attribute);
	}

	private void OnChangeLevelCondtion(int level_condition)
	{
		eventChangeLevelCondition?.Invoke(level_condition);
	}
}
