/*
 * Shared base for the guild profile menus. It exposes the in and out tween arrays and, in Awake,
 * fills the section titles from localization keys, skipping any label that is unassigned. Setup is
 * an empty hook that subclasses override and call through.
 */
using UnityEngine;

public class GuildProfileMenu_base : MonoBehaviour
{
	[SerializeField] private UITweener[] m_tweens_in;
	[SerializeField] private UITweener[] m_tweens_out;
	[SerializeField] private UILabel m_name_title;
	[SerializeField] private UILabel m_guild_title;
	[SerializeField] private UILabel m_mood_title;
	[SerializeField] private UILabel m_condition_title;
	[SerializeField] private UILabel m_biginer_welcome_title;
	[SerializeField] private UILabel m_auto_agree_title;
	[SerializeField] private UILabel m_guild_message_title;

	public UITweener[] TweensIn
	{
		get { return m_tweens_in; }
	}
	public UITweener[] TweensOut
	{
		get { return m_tweens_out; }
	}

	private void Awake()
	{
		if(m_name_title != null)
		{
			m_name_title.text = Localization.Get("GUILD_INFO_NAME_TITLE");
		}
		if(m_guild_title != null)
		{
			// Instead of receiving text, the guild title label is hidden.
			m_guild_title.gameObject.SetActive(false);
		}
		if(m_mood_title != null)
		{
			m_mood_title.text = Localization.Get("GUILD_ATTRIBUTE");
		}
		if(m_condition_title != null)
		{
			m_condition_title.text = Localization.Get("GUILD_LEVEL_CONDITION");
		}
		if(m_biginer_welcome_title != null)
		{
			m_biginer_welcome_title.text = Localization.Get("GUILD_ROOKIE_CONDITION");
		}
		if(m_auto_agree_title != null)
		{
			m_auto_agree_title.text = Localization.Get("GUILD_APPROVE_STATUS");
		}
		if(m_guild_message_title != null)
		{
			m_guild_message_title.text = Localization.Get("GUILD_INFO_GUILD_MESSAGE_TITLE");
		}
	}

	/// <summary>
	/// Subclasses call base.Setup() first, then bind their profile data.
	/// </summary>
	public virtual void Setup()
	{
	}
}
