/*
 * Sets up the tab cells and gives each one its content type by array index, so cell order must
 * match the enum order Top, Info, Shop, Command. The first cell is switched on after setup.
 */
using System;
using UnityEngine;

// 各コンテンツへのリストボタン
public class GuildUIButtonList : MonoBehaviour {
	[SerializeField] private GuildUIButtonCell[] m_buttons;

	private Action<GuildUI.GuildContentType> m_callback;

	public GuildUIButtonCell[] Buttons { get { return m_buttons; } }

	public void Setup( Action<GuildUI.GuildContentType> callback ) {
		m_callback = callback;

		var length = Enum.GetValues( typeof( GuildUI.GuildContentType ) ).Length;
		if( length != m_buttons.Length ) {
			// error
		}

		for( int i = 0; i < m_buttons.Length; ++i ) {
			m_buttons[ i ].Setup( ( GuildUI.GuildContentType )i, callback );
		}
		m_buttons[ 0 ].m_toggle.value = true;
	}

	/// <summary>
	/// If the matching toggle is already on, switching it again would fire nothing, so the callback
	/// is called directly. Otherwise turning the toggle on makes the cell fire it.
	/// </summary>
	public void SelectButtonType( GuildUI.GuildContentType type ) {
		foreach ( GuildUIButtonCell btn in m_buttons ) {
			if ( btn.ContentType == type ) {
				if ( !btn.m_toggle.value ) {
					// ボタンを切り替え
					btn.m_toggle.value = true;
				}
				else {
					m_callback( type );
				}
				break;
			}
		}
	}
}
