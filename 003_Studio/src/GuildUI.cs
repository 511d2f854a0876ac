/*
 * Hosts the guild screen, where a tab list switches between content panels and the host owns the
 * shared background, the character texture and the sub-menu bar that each panel sets from its
 * Open. Setup wires the top bar's back button, the chat buttons and the tab list, whose toggles
 * call back into OnClickButton. _CreateContent closes the current panel and waits for its tweens,
 * its destruction, any guild data refresh and the new texture loads before it opens the next one.
 * While it runs, m_is_changing blocks both tab clicks and the back button. Bundle paths that were
 * loaded are remembered, so each swap unloads the previous asset and OnDestroy unloads both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ギルドトップ画面
public class GuildUI : MonoBehaviour {
	/// <summary>
	/// Holds the first GuildUI that wakes; any later one destroys its own GameObject in Awake.
	/// </summary>
	private static GuildUI instance;

	public enum GuildContentType { Top = 0, Info, Shop, Command, }
	public UITexture m_guild_bg;

	[SerializeField] private GuildUIButtonList m_button_list;
	[SerializeField] private UITexture m_chara_tex;
	[SerializeField] private TweenPosition m_chara_tween;
	[SerializeField] private GameObject m_select_sub_menu;
	[SerializeField] private GuildSubMenuList m_sub_menu_list_button;
	[SerializeField] private UITexture m_bg_2;
	[SerializeField] private TweenPosition m_bg_tween;
	[SerializeField] private TweenAlpha m_bg_alpha;
	[SerializeField] private UIEventListener[] m_chat_events;
	[SerializeField] private ChatOneLineMessage m_chat_one_line_message;

	/// <summary>
	/// Runs whatever function is set in Func once per Update; here it is only set to WaitClose, by
	/// the back button.
	/// </summary>
	private Procedure m_proc = new Procedure();
	private FullWindow bar_top;
	private GuildUIContentBase m_current;
	/// <summary>
	/// True from the start of _CreateContent until the new panel and its loads have settled.
	/// </summary>
	private bool m_is_changing;
	/// <summary>
	/// Set when a switch is requested, not when it finishes; the toggles are compared against it at
	/// the end of _CreateContent.
	/// </summary>
	public GuildContentType m_current_content_type;

	/// <summary>
	/// Bundle path of the loaded character texture, or empty if none; an equal path makes
	/// LoadAndSetTexture skip the reload.
	/// </summary>
	private string m_tex_path = string.Empty;
	private bool m_loading_chara_tex;

	/// <summary>
	/// Holds the full path including the Bg folder prefix, because LoadAndSetBG compares the full
	/// path.
	/// </summary>
	private string m_bg_path = string.Empty;
	private bool m_loading_bg_tex;

	/// <summary>
	/// Set by the first accepted back press and never cleared here, so a second press on the same
	/// instance does nothing.
	/// </summary>
	private bool m_is_back;

	public static GuildUI Instance { get { return instance; } }
	public GuildUIButtonList TabList { get { return m_button_list; } }

	private void Awake() {
		if( instance == null ) {
			instance = this;
		} else {
			Destroy( gameObject );
		}

		StaticManager.Push( gameObject );
	}

	private void Update() {
		m_proc.Execute();
	}

	/// <summary>
	/// Each stored path is marked with UnloadFile first, and UnloadExec then runs once for all of
	/// them.
	/// </summary>
	private void OnDestroy() {
		if( !string.IsNullOrEmpty( m_tex_path ) ) {
			AssetBundleManager.UnloadFile( m_tex_path );
		}
		if( !string.IsNullOrEmpty( m_bg_path ) ) {
			AssetBundleManager.UnloadFile( m_bg_path );
		}

		AssetBundleManager.UnloadExec();

		StaticManager.Pop( gameObject );
	}

	public void Setup() {
		var obj = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/common_full_window.prefab", transform, "bar_top" );
		bar_top = obj.GetComponent<FullWindow>();
		bar_top.BgVisible = false;
		bar_top.CloseButtonDelegate = OnClicked_BackScene;
		bar_top.SetGuildPoint();

		SingletonBase<ChatViewController>.Instance.SetOneLineMessage( m_chat_one_line_message );
		foreach( var evt in m_chat_events ) {
			evt.onClick = OnClicked_ChatButton;
		}

		m_button_list.Setup( OnClickButton );
	}

	private void OnClickButton( GuildContentType type ) {
		// A blocked click still flips the tab toggle; the end of _CreateContent picks that up.
		if( m_is_changing ) { return; }
		CreateContent( type );
	}

	private void CreateContent( GuildContentType type ) {
		m_current_content_type = type;
		StartCoroutine( _CreateContent( type ) );
	}

	private IEnumerator _CreateContent( GuildContentType type ) {
		m_is_changing = true;

		if( m_current != null ) {
			// 現在表示されているコンテンツを消す
			m_current.Close();
			m_sub_menu_list_button.CloseMenuList();
			m_chara_tween.PlayReverse();

			// コンテンツ上にボタンとかあったら先に無効にする
			var cols = m_current.gameObject.GetComponentsInChildren<BoxCollider>();
			foreach( var c in cols ) {
				if( c != null ) {
					c.enabled = false;
				}
			}

			// 依頼ハブだったら情報更新する
			if( type == GuildContentType.Top ) {
				Guild.RefreshGuildData();
			}

			while( m_current.IsTweenPlaying ) { yield return null; }
			// Becomes null once the panel's own WaitClose destroys its GameObject, because Unity
			// treats a destroyed object as null.
			while( m_current != null ) { yield return null; }
			while( m_chara_tween.enabled ) { yield return null; }
			while( Guild.IsRefreshing ) { yield return null; }

			CheckRemainDialog();
		}

		// GetContent also hides the sub-menu and blanks the character texture before the new
		// panel's Open sets them again.
		var content = GetContent( type );
		m_current = content;
		m_current.gameObject.transform.parent			= this.transform;
		m_current.gameObject.transform.localScale		= Vector3.one;
		m_current.gameObject.transform.localPosition	= Vector3.zero;

		// Open calls SetBG and SetCharaTex, and StartCoroutine runs each load up to its first
		// yield. So the loading flags are already true when the waits below poll them.
		m_current.Open();

		while( m_current.IsTweenPlaying ) { yield return null; }
		while( m_loading_chara_tex ) { yield return null; }
		while( m_chara_tween.enabled ) { yield return null; }
		while( m_loading_bg_tex ) { yield return null; }
		while( m_bg_tween.enabled || m_bg_alpha.enabled ) { yield return null; }

		// If the user tapped another tab mid-switch, that toggle is on but differs from the
		// requested type. A new switch then starts and m_is_changing stays true for it. For
		// example, Shop is requested and Info is tapped during the fade, so the toggle on Info
		// does not match Shop and CreateContent(Info) runs.
		foreach( var btn in m_button_list.Buttons ) {
			if( btn.m_toggle.value ) {
				// ボタンを連打されていたら改めて最後に選択されていたものに切り替える
				if( btn.ContentType != m_current_content_type ) {
					CreateContent( btn.ContentType );
					yield break;
				}
				break;
			}
		}

		m_is_changing = false;

		yield break;
	}

	/// <summary>
	/// Takes the first WindowContentBase under the dialog layer, starts its close animation, and
	/// destroys it after the animation ends.
	/// </summary>
	private void CheckRemainDialog() {
		var dialog_parent = UIManager.GetLayerTransform( PANEL_TYPE.UI_DIALOG );
		var dialog = dialog_parent.GetComponentInChildren<WindowContentBase>();
		if( dialog != null ) {
			dialog.Close();
			StartCoroutine( CloseRemainDialog( dialog ) );
		}
	}

	private IEnumerator CloseRemainDialog( WindowContentBase dialog ) {
		while( dialog.m_window.IsClosing ) { yield return null; }
		// Waits one more frame after the closing ends, then destroys the window only if it still
		// exists.
		yield return null;

		if( dialog != null ) {
			dialog.DestroyWindow();
		}
	}

	private GuildUIContentBase GetContent( GuildContentType type ) {
		GuildUIContentBase ret = null;

		SetSubMenuList( null );
		m_chara_tex.mainTexture = null;

		switch( type ) {
			case GuildContentType.Top:		ret = GuildUI_Top.Create();			break;
			case GuildContentType.Info:		ret = GuildUI_Info.Create();		break;
			case GuildContentType.Shop:		ret = GuildUI_ItemShop.Create();	break;
			case GuildContentType.Command:	ret = GuildUI_CommandShop.Create();	break;
			// Any value outside the four named types gets the GuildUI_Kari panel.
			default:
				ret = GuildUI_Kari.Create();
				break;
		}
	    return ret;
	}

	public void SetCharaTex( string path ) {
		StartCoroutine( LoadAndSetTexture( m_chara_tex, path ) );
	}

	/// <summary>
	/// Does nothing when the path matches the current one. The new path is stored before loading,
	/// so a repeated call during the load is also skipped. An empty path loads nothing and only
	/// unloads the previous texture. The character tween plays forward only when a texture actually
	/// loaded.
	/// </summary>
	private IEnumerator LoadAndSetTexture( UIWidget widet, string asset_path ) {
		if( m_tex_path != asset_path ) {
			m_loading_chara_tex = true;

			var before_path = m_tex_path;
			m_tex_path = asset_path;

			if( !string.IsNullOrEmpty( asset_path ) ) {
				var itr = AssetBundleManager.LoadAsset<Texture2D>( asset_path, false );
				while( itr.MoveNext() ) { yield return null; }
				if( itr.Current != null ) {
					widet.mainTexture = itr.Current;
					m_chara_tween.PlayForward();
				}
			}
			if( !string.IsNullOrEmpty( before_path ) ) {
				AssetBundleManager.UnloadFile( before_path );
			}

			m_loading_chara_tex = false;
		}
	}

	/// <summary>
	/// A null or empty array hides the bar. Otherwise on_change and default_count are passed
	/// straight to the sub-menu list.
	/// </summary>
	public void SetSubMenuList( string[] values, Action<int> on_change = null, int default_count = 0 ) {
		if( values != null && values.Length > 0 ) {
			m_select_sub_menu.SetActive( true );
			m_sub_menu_list_button.SetMenuList( on_change, values, default_count );
		} else {
			m_select_sub_menu.SetActive( false );
		}
	}

    public void SetBG( string bg_name, bool animation = true ) {
	    StartCoroutine( LoadAndSetBG( bg_name, animation ) );
    }
	/// <summary>
	/// With animation, the new texture goes on the m_bg_2 overlay, which tweens and fades in, and
	/// is then copied to the main background. After that the overlay is cleared and its tweens are
	/// reversed, which happens in both modes. The flag is cleared even when the path is unchanged.
	/// </summary>
	private IEnumerator LoadAndSetBG( string bg_name, bool animation ) {
		var bg_path = "Assets/Download/Textures/Drama/Bg/" + bg_name;
		if( bg_path != m_bg_path ) {
			m_loading_bg_tex = true;

			var before_path = m_bg_path;
			m_bg_path = bg_path;

			var itr = AssetBundleManager.WaitForLoad( m_bg_path, false );
			while( itr.MoveNext() ) { yield return null; }
			// テクスチャ情報が読み込めてないと差し替え中に一瞬ピンク表示になることがありえるのでここで待つ
			while( DataTableManager.IsLoading() ) { yield return null; }
			var tex = (Texture2D)ResourceLoader.Load( m_bg_path );

			if( animation ) {
				m_bg_2.mainTexture = tex;
				yield return null;
				m_bg_tween.PlayForward();
				m_bg_alpha.PlayForward();
				while( m_bg_tween.enabled ) { yield return null; }
				while( m_bg_alpha.enabled ) { yield return null; }
			}

		    m_guild_bg.mainTexture = tex;
			// The overlay is cleared only a frame after the main background has taken the new
			// texture.
			yield return null;

			m_bg_2.mainTexture = null;
			m_bg_tween.PlayReverse();
			m_bg_alpha.PlayReverse();

			if( !string.IsNullOrEmpty( before_path ) ) {
				AssetBundleManager.UnloadFile( before_path );
			}
		}

		m_loading_bg_tex = false;

		yield break;
	}

	/// <summary>
	/// Accepted once, and only when no switch is running. It closes the current panel and lets
	/// m_proc poll WaitClose every frame.
	/// </summary>
	void OnClicked_BackScene( GameObject btn ) {
		if( !m_is_back && !m_is_changing ) {
			m_is_back = true;
			if( m_proc.Func == null ) {
				m_current.Close();
				m_proc.Func = WaitClose;
			}
		}
	}

	private void OnClicked_ChatButton( GameObject go ) {
		SingletonBase<ChatViewController>.Instance.OpenChatLogWindow( ChatCategory.Alliance );
	}

	/// <summary>
	/// Waits until the closed panel has destroyed itself, stops polling, then leaves the guild
	/// scene.
	/// </summary>
	private void WaitClose() {
		if( m_current != null ) {
			return; 
		}
		m_proc.Func = null;
		Guild.BackScene(false);
	}

	/// <summary>
	/// During the tutorial it opens the quit confirmation. Otherwise it first tries to step back
	/// inside the search menu and falls back to the back button.
	/// </summary>
	private void SendMessageBack() {
		  if ( TutorialManager.IsTutorial ) {
		    // チュートリアル中はタイトルに戻る
		    ApplicationQuitConfirmDialog.Open();
		  }
		  else if ( !BackSearchResult() ) {
		    OnClicked_BackScene( gameObject );
		  }
		}

	/// <summary>
	/// The cast relies on an Info type meaning m_current is a GuildUI_Info. It returns true only
	/// when the search menu is visible and not in its Input state, after stepping that state back.
	/// </summary>
	private bool BackSearchResult() {
		if( m_current_content_type == GuildContentType.Info ) {
			GuildUI_Info info_page = ( GuildUI_Info )m_current;
			if( info_page.SearchMenu != null && info_page.SearchMenu.gameObject.activeSelf
						&& info_page.SearchMenu.Search.CurrentState != GuildSearch.State.Input ) {
				info_page.SearchMenu.Search.BackState(false);
				return true;
			}
	    }
	    return false;
	}
}
