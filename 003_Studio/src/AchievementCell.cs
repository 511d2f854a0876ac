/*
 * Displays one achievement row in a list: the window fills it through the Set methods, and its
 * reward button hands the row's achievement back to that window. SetWindow stores the owning
 * window and the achievement. The click handler and the static sort comparer both read those two
 * fields. SetReward builds the item icon without placing it, and SetComplete later parents it
 * under the completed or incomplete reward root, so SetReward must run first. SetFullComplete runs
 * after SetComplete and, for a fully completed achievement, hides both buttons that SetComplete
 * just toggled.
 */
using System;
using UnityEngine;

public class AchievementCell : MonoBehaviour
{
	[SerializeField]
	private UILabel m_name;

	[SerializeField]
	private UILabel m_description;

	[SerializeField]
	private UILabel m_progress;

	[SerializeField]
	private UnityEngine.Transform m_reward_icon_button_root;

	[SerializeField]
	private UnityEngine.Transform m_reward_icon_normal_root;

	[SerializeField]
	private UICustomLabel m_reward;

	[SerializeField]
	private UILabel m_reward_label;

	[SerializeField]
	private UICustomLabel m_reward_imcomplete;

	[SerializeField]
	private UILabel m_reward_imcomplete_label;

	[SerializeField]
	private GameObject m_complete_button;

	[SerializeField]
	private GameObject m_imcomplete_button;

	[SerializeField]
	private GameObject m_complete;

	[SerializeField]
	private UISprite m_complete_bg;

	[SerializeField]
	private UILabel m_complete_text;

	[SerializeField]
	private UISprite m_progress_gauge;

	[SerializeField]
	private UILabel m_type_progress;

	[SerializeField]
	private UIEventListener m_reward_button;

	[SerializeField]
	private UILabel m_reward_button_text;

	[SerializeField]
	private GameObject m_disable_object;

	[SerializeField]
	private UILabel m_disable_text;

	[SerializeField]
	private UISprite m_bg;

	/// <summary>
	/// Must be set by SetWindow before the reward button is clicked, because OnClickButton calls
	/// into it.
	/// </summary>
	private AchievementWindow m_window;

	/// <summary>
	/// Also read by CompareFunc through other cells, so every cell in the grid needs SetWindow
	/// before the grid sorts.
	/// </summary>
	private SvAchievement m_achievement;

	/// <summary>
	/// Owned by this cell: SetReward destroys the previous icon before creating a new one, so
	/// refreshing a row keeps a single icon.
	/// </summary>
	private ItemIcon m_item_icon;

	/// <summary>
	/// Sorts receivable rows (is_receivable 1) first and fully completed rows last; missing
	/// transforms or cells compare as equal. Example: a not receivable with progress 5 of 5 gives
	/// num 1, b not receivable with progress 2 of 5 gives num2 0, so the result 1 puts a after b.
	/// If a is receivable and b is not, 0 - 1 = -1 puts a first.
	/// </summary>
	public static int CompareFunc(UnityEngine.Transform a, UnityEngine.Transform b)
	{
		if (a == null || b == null)
		{
			return 0;
		}
		AchievementCell component = a.GetComponent<AchievementCell>();
		AchievementCell component2 = b.GetComponent<AchievementCell>();
		if (component == null || component2 == null)
		{
			return 0;
		}
		SvAchievement achievement = component.m_achievement;
		SvAchievement achievement2 = component2.m_achievement;
		if (achievement2.is_receivable == achievement.is_receivable)
		{
			int num = (achievement.is_receivable != 0 || achievement.progress < achievement.progress_max) ? 0 : 1;
			int num2 = (achievement2.is_receivable != 0 || achievement2.progress < achievement2.progress_max) ? 0 : 1;
			return num - num2;
		}
		return achievement2.is_receivable - achievement.is_receivable;
	}

	public void Open()
	{
	}

	public void Close()
	{
	}

	private void Start()
	{
		// Delegate.Combine appends this handler and keeps any handlers already on the listener.
		m_reward_button.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(m_reward_button.onClick, new UIEventListener.VoidDelegate(OnClickButton));
	}

	private void OnClickButton(GameObject obj)
	{
		SeManager.PlayJingle("ME_03");
		m_window.GetAchievementReward(m_achievement, obj);
	}

	public void SetWindow(AchievementWindow window, SvAchievement achievement)
	{
		m_window = window;
		m_achievement = achievement;
		m_reward_button_text.text = Localization.Get("ACHIVEMENT_REWARD_BUTTON");
	}

	public void SetName(string name)
	{
		m_name.text = name;
	}

	public void SetDescription(string description)
	{
		m_description.text = description;
	}

	public void SetProgress(long val, long max)
	{
		m_progress.text = val + "/" + max;
		// Float division, so a max of 0 gives an infinite or NaN fill amount rather than an
		// exception.
		m_progress_gauge.fillAmount = (float)val / (float)max;
	}

	public void SetTypeProgress(int val, int max)
	{
		m_type_progress.text = val + "/" + max;
	}

	public void SetReward(int kind, int id, int val)
	{
		string text = string.Empty;
		// A kind of 0 changes nothing, so the row keeps its previous reward text and icon.
		if (kind != 0)
		{
			text = text + "×" + val;
			m_reward.SetTagText(text);
			m_reward_imcomplete.SetTagText(text);
			m_reward.alignment = NGUIText.Alignment.Left;
			m_reward_imcomplete.SetTagText(text);
			m_reward_imcomplete.alignment = NGUIText.Alignment.Left;
			if (m_item_icon != null)
			{
				UnityEngine.Object.Destroy(m_item_icon.gameObject);
			}
			// The new icon has no parent yet; SetComplete moves it under the right root and resets
			// its position and scale.
			m_item_icon = IconBase.Create<ItemIcon>(IconType.Item);
			m_item_icon.SetItem(kind, id, val);
			m_item_icon.SetNoneNumFlag(false);
			m_item_icon.SetButtonStyle(false);
			m_item_icon.SetDepth(5);
		}
	}

	public void SetComplete(bool is_complete, bool is_new)
	{
		UnityEngine.Transform transform;
		if (is_complete)
		{
			m_bg.spriteName = "item_box_bg";
			m_reward_label.text = Localization.Get("DAILY_EVENT_COMPLETE_REWARD");
			m_complete_text.text = Localization.Get("DAILY_EVENT_COMPLETE");
			transform = m_reward_icon_button_root;
			m_complete.SetActive(value: true);
		}
		else
		{
			m_bg.spriteName = "log_mail_bg_02";
			// The is_new flag matters only for incomplete rows, where it reuses the complete badge
			// with the new text and ornament sprite.
			if (is_new)
			{
				m_complete_text.text = Localization.Get("DAILY_EVENT_NEW");
				m_complete.SetActive(value: true);
				m_complete_bg.spriteName = "log_ornament_04";
			}
			else
			{
				m_complete.SetActive(value: false);
			}
			m_reward_imcomplete_label.text = Localization.Get("DAILY_EVENT_NOTCOMPLETE_REWARD");
			transform = m_reward_icon_normal_root;
		}
		if (m_item_icon != null)
		{
			UnityEngine.Transform transform2 = m_item_icon.transform;
			transform2.parent = transform;
			transform2.localPosition = Vector3.zero;
			transform2.localScale = Vector3.one;
		}
		m_complete_button.SetActive(is_complete);
		m_imcomplete_button.SetActive(!is_complete);
		// The reward button can be pressed only while the achievement is complete.
		m_reward_button.gameObject.GetComponent<UIButton>().isEnabled = is_complete;
	}

	public void SetFullComplete(bool full_complete)
	{
		m_disable_text.text = Localization.Get("ACHIVEMENT_FULL_COMPLETE");
		// A fully complete row loses both buttons; when false, the buttons stay as SetComplete
		// left them.
		if (full_complete)
		{
			m_complete_button.SetActive(value: false);
			m_imcomplete_button.SetActive(value: false);
		}
		m_disable_object.SetActive(full_complete);
	}
}
