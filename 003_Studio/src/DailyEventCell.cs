/*
 * Shows one daily mission as a list row: labels for name, description, progress and reward, a
 * reward item icon, and a claim button that can be pressed only when the mission is complete.
 * SetWindow stores the owning window and mission, and SetReward builds the reward text and creates
 * the icon. SetComplete then moves that icon under the complete or incomplete reward root and
 * swaps backgrounds and buttons, so SetReward must run before SetComplete. A click on the claim
 * button passes the stored mission and this row's GameObject back to the window, which collects
 * the reward.
 */
using UnityEngine;




public class DailyEventCell : MonoBehaviour
{
	// ---------------------------------------------------
	// serialize variables

	[SerializeField]
	UILabel m_name;
	[SerializeField]
	UILabel m_description;
	[SerializeField]
	UILabel m_progress;
	[SerializeField]
	Transform m_reward_icon_button_root;
	[SerializeField]
	Transform m_reward_icon_normal_root;
	[SerializeField]
	UICustomLabel m_reward;
	[SerializeField]
	UILabel m_reward_label;
	[SerializeField]
	UICustomLabel m_reward_imcomplete;
	[SerializeField]
	UILabel m_reward_imcomplete_label;
	[SerializeField]
	GameObject m_complete_button;
	[SerializeField]
	GameObject m_imcomplete_button;
	[SerializeField]
	GameObject m_complete;
	[SerializeField]
	UISprite m_complete_bg;
	[SerializeField]
	UILabel m_complete_text;
	[SerializeField]
	UIEventListener m_reward_button;
	[SerializeField]
	UILabel m_reward_button_text;
	[SerializeField]
	UISprite m_bg;

	// ---------------------------------------------------
	// instance variables

	protected AchievementWindow m_window;
	protected SvDailyMission m_mission;
	/// <summary>
	/// Created by SetReward and read by SetComplete, so it stays null until SetReward has run.
	/// </summary>
	ItemIcon m_item_icon;


	// ---------------------------------------------------
	// CompareFunc
	//
	public static int CompareFunc(Transform a, Transform b)
	{
		// Sorts rows by completion, with completed rows first under an ascending sort: if b is
		// completed (1) and a is not (0), the result is 1 and a is placed after b. Null
		// transforms, or objects without this component, compare as equal.
		if (a == null || b == null) return 0;

		DailyEventCell a_cell = a.GetComponent<DailyEventCell>();
		DailyEventCell b_cell = b.GetComponent<DailyEventCell>();
		if (a_cell == null || b_cell == null) return 0;

		SvDailyMission a_mission = a_cell.m_mission;
		SvDailyMission b_mission = b_cell.m_mission;

		return (b_mission.is_completed - a_mission.is_completed);
	}


	// ---------------------------------------------------
	// MonoBehaviour methods

	public void Open()
	{
		return;
	}

	public void Close()
	{
		return;
	}

	void Start()
	{
		// The handler is attached once here; SetComplete decides whether the button can be pressed
		// by toggling its UIButton.
		m_reward_button.onClick += OnClickButton;
	}

	protected virtual void OnClickButton(GameObject obj)
	{
		SeManager.PlayJingle("ME_03", false);
		// Relies on SetWindow having stored both the window and the mission.
		m_window.GetDailyMissionReward(m_mission, this.gameObject);
		return;
	}

	public void SetWindow(AchievementWindow window
		, SvDailyMission mission
		)
	{
		m_window = window;
		m_mission = mission;

		m_reward_button_text.text = Localization.Get("DAILY_EVENT_REWARD_BUTTON");
		return;
	}

	public void SetName(string name)
	{
		m_name.text = name;
		return;
	}

	public void SetDescription(string description)
	{
		m_description.text = description;
		return;
	}

	public void SetProgress(int val, int max)
	{
		// Formats as value/max, so 3 and 10 give 3/10.
		m_progress.text = val.ToString() + "/" + max.ToString();
		return;
	}

	public void SetReward(SvItemData[] items, bool is_campaign)
	{
		// Each item appends × and its count, so a single item of 5 gives ×5; for campaign rewards
		// only the count is coloured.
		string reward_text = string.Empty;
		foreach (SvItemData item in items) {
			string num = item.num.ToString();

			if (is_campaign) {
				ColorCode.ApplyColor_String(ref num, ColorType.CampaignNo);
			}

			reward_text = reward_text + "×" + num;
		}

		m_reward.SetTagText(reward_text);
		m_reward.alignment = NGUIText.Alignment.Left;
		m_reward_imcomplete.SetTagText(reward_text);
		m_reward_imcomplete.alignment = NGUIText.Alignment.Left;

		// The icon shows only the first item, so items needs at least one entry.
		m_item_icon = IconBase.Create<ItemIcon>(IconType.Item);
		m_item_icon.SetItem(items[0], false);
		m_item_icon.SetNoneNumFlag(false);
		m_item_icon.SetButtonStyle(false);
		m_item_icon.SetDepth(5);
	}

	public void SetComplete(bool is_complete, bool is_new)
	{
		Transform reward_root = null;
		if (is_complete) {
			m_bg.spriteName = "item_box_bg";
			m_reward_label.text = Localization.Get("DAILY_EVENT_COMPLETE_REWARD");
			m_complete_text.text = Localization.Get("DAILY_EVENT_COMPLETE");
			reward_root = m_reward_icon_button_root;
			m_complete.SetActive(true);
		}
		else {
			m_bg.spriteName = "log_mail_bg_02";
			// The new badge reuses the complete marker with a different background sprite.
			if (is_new) {
				m_complete_text.text = Localization.Get("DAILY_EVENT_NEW");
				m_complete.SetActive(true);
				m_complete_bg.spriteName = "log_ornament_04";
			}
			else {
				m_complete.SetActive(false);
			}
			m_reward_imcomplete_label.text = Localization.Get("DAILY_EVENT_NOTCOMPLETE_REWARD");
			reward_root = m_reward_icon_normal_root;
		}

		// The icon is moved, not recreated, under the root chosen above, and reset to sit at that
		// root's origin at unit scale.
		Transform item_transform = m_item_icon.transform;
		item_transform.parent = reward_root;
		item_transform.localPosition = Vector3.zero;
		item_transform.localScale = Vector3.one;

		m_complete_button.SetActive(is_complete);
		m_imcomplete_button.SetActive(!is_complete);
		// Only complete missions get an enabled claim button, which matches which of the two
		// button objects is shown.
		m_reward_button.gameObject.GetComponent<UIButton>().isEnabled = is_complete;
		return;
	}

}
