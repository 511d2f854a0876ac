/*
 * One tab button: when its toggle turns on, it plays the select sound and reports its content type
 * to the callback given in Setup. The label comes from localization per type, and the badge is
 * always hidden.
 */
using System;
using UnityEngine;

// 各リストボタン
public class GuildUIButtonCell : MonoBehaviour {
	[SerializeField] public UIToggle m_toggle;

	[SerializeField] private UILabel m_text;
	[SerializeField] private GameObject m_badge_icon;
	[SerializeField] private UILabel m_badge_text;

	private GuildUI.GuildContentType m_type;
	private Action<GuildUI.GuildContentType> OnChangeDelegate;

	public GuildUI.GuildContentType ContentType { get { return m_type; } }

	public void Setup( GuildUI.GuildContentType type, Action<GuildUI.GuildContentType> callback ) {
		m_type = type;
		OnChangeDelegate = callback;

		// SetText overwrites this label below, and it sets an empty string for any type outside
		// the four cases.
		m_text.text = m_type.ToString();
		EventDelegate.Add( m_toggle.onChange, OnChange );

		SetBadge();
		SetText();
	}

	private void SetBadge() {
		m_badge_icon.SetActive( false );
	}

	private void SetText() {
		string text = string.Empty;
		switch( m_type ) {
			case GuildUI.GuildContentType.Top:		text = Localization.Get( "GUILD_WINDOW_TAB_TOP" );		break;
			case GuildUI.GuildContentType.Info:		text = Localization.Get( "GUILD_WINDOW_TAB_INFO" );		break;
			case GuildUI.GuildContentType.Shop:		text = Localization.Get( "GUILD_WINDOW_TAB_SHOP" );		break;
			case GuildUI.GuildContentType.Command:	text = Localization.Get( "GUILD_WINDOW_TAB_COMMAND" );	break;
		}
		m_text.text = text;
	}

	/// <summary>
	/// Reacts only when the toggle turns on, so the tab being switched off does not fire the
	/// callback.
	/// </summary>
	private void OnChange() {
		if( m_toggle.value == true ) {
			SeManager.PlaySelect();
			OnChangeDelegate( m_type );
		}
	}
}
