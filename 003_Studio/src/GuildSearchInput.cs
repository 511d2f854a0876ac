/*
 * First search step. It collects a name and four popup choices, calls SearchGuild when Next is
 * clicked, and advances only if the search succeeds. Each choice is stored as the raw popup row
 * index, starting at 0, and is sent without mapping to a key. Setup and Reflesh do nothing, so the
 * inputs keep their values when the user comes back.
 */
using UnityEngine;

public class GuildSearchInput : GuildSearchState
{
	[SerializeField] private UIInput m_input_guild_name;
	[SerializeField] private PopupList m_plist_attribute;
	[SerializeField] private PopupList m_plist_level_condition;
	[SerializeField] private PopupList m_plist_rookie_condition;
	[SerializeField] private PopupList m_plist_approval_condition;
	[SerializeField] private UIButton m_button_next;

	private int m_select_attribute;
	private int m_select_level_condition;
	private int m_select_rookie_condition;
	private int m_select_approval_condition;

	private void Awake()
	{
		m_input_guild_name.characterLimit = 10;
		m_input_guild_name.label.maxLineCount = 1;
		m_input_guild_name.label.text = string.Empty;
		m_input_guild_name.onValidate = InputValidator.OnValidate_HasCharacter;

		UIEventListener.Get(m_button_next.gameObject).onClick = OnClickNext;
	}

	private void Start()
	{
		// The lists are built in Start, after Awake, and each one preselects the stored row, which
		// is 0 the first time.
		m_plist_attribute.CreateSortList((int i) =>
		{
			m_select_attribute = i;
		}, GuildDef.ATTRIBUTE_NAMES, m_select_attribute);

		m_plist_level_condition.CreateSortList((int i) =>
		{
			m_select_level_condition = i;
		}, GuildDef.LEVEL_CONDITION_NAMES, m_select_level_condition);

		m_plist_rookie_condition.CreateSortList((int i) =>
		{
			m_select_rookie_condition = i;
		}, GuildDef.ROOKIE_CONDITION_NAMES, m_select_rookie_condition);

		m_plist_approval_condition.CreateSortList((int i) =>
		{
			m_select_approval_condition = i;
		}, GuildDef.APPROVAL_STATUS_NAMES, m_select_approval_condition);
	}

	private void OnClickNext(GameObject obj)
	{
		SeManager.PlaySelect();

		// The guild name is trimmed before sending; the four choices are sent as row indexes.
		GuildSearch.SearchGuild(
			m_input_guild_name.value.Trim(),
			m_select_attribute, 
			m_select_level_condition, 
			m_select_rookie_condition, 
			m_select_approval_condition, 
			( bool success ) =>
			{
				if(success)
				{
					NextState();
				}
			}
		);
	}

	override public void Setup()
	{
	}

	override public void Reflesh()
	{
	}
}
