/*
 * Builds the full-screen options window with three tabs and swaps the tab content. CreateAndOpen
 * creates the shared tab-list window, adds this component to the same object, and calls Load,
 * SetActive and Open in that order. Each tab's content is instantiated from its prefab the first
 * time the tab is selected and is then cached, so switching tabs hides the other two and
 * reactivates the chosen one. On close, a request still running is aborted, chat restarts if the
 * user name changed, and the whole window is destroyed.
 */
using UnityEngine;

public class OptionWindow : MonoBehaviour {
	/// <summary>
	/// Tab indices passed to the toggle methods; the three values match TabLayout.Three.
	/// </summary>
	private struct TabType {
		public const int Profile = 0;
		public const int Setting = 1;
		public const int Other   = 2;
	}

	//=========================================================================
	// 変数
	//=========================================================================
	private ScrollListWithTabWindow	m_window            = null;

	private GameObject				m_option_01_prefab  = null;
	private GameObject				m_option_02_prefab  = null;
	private GameObject 				m_option_03_prefab  = null;

	private OptionContents01		m_option_contents_01 = null;
	private OptionContents02 		m_option_contents_02 = null;
	private OptionContents03		m_option_contents_03 = null;

	private ConnectBase				m_Connector = new ConnectBase();

	//=========================================================================
	// パブリック
	//=========================================================================
	public static OptionWindow CreateAndOpen()
	{
		ScrollListWithTabWindow window = (FullWindowBase.CreateContentAndFullWindow (
			"Assets/Resources/Prefabs/Interfaces/Common/common_tab_list.prefab", PANEL_TYPE.UI_DIALOG )
			as ScrollListWithTabWindow );

		window.SetDelegate ();
		
		OptionWindow	script = window.gameObject.AddComponent< OptionWindow > ();
		script.Load();
		script.SetActive (true);
		script.Open ();
		return script;
	}

	//=========================================================================
	// 内部関数
	//=========================================================================
	public void Load()
	{		
		// Finds the window that CreateAndOpen created, since this component was added to that
		// window's GameObject.
		m_window = this.GetComponent<ScrollListWithTabWindow>();
		m_window.OpenedDelegate += OnOpen;
		m_window.ClosedDelegate += OnClose;
		
		m_window.SetDisableDragIfFits( true );
		m_window.SetTabLayout( ScrollListWithTabWindow.TabLayout.Three );
		m_window.SelectToggle( TabType.Profile );
		
		m_window.SetToggleText( TabType.Profile, Localization.Get("OPTION_TAB_PROFILE") );
		m_window.SetToggleText( TabType.Setting, Localization.Get("OPTION_TAB_SETTING") );
		m_window.SetToggleText( TabType.Other, Localization.Get("OPTION_TAB_OTHER") );

		m_window.SetToggleChangeEvent( TabType.Profile, OnClickProfile );
		m_window.SetToggleChangeEvent( TabType.Setting, OnClickSetting );
		m_window.SetToggleChangeEvent( TabType.Other, OnClickOther );
		
		m_window.SetToggleMarkNum( TabType.Profile, 0 );
		m_window.SetToggleMarkNum( TabType.Setting, 0 );
		m_window.SetToggleMarkNum( TabType.Other, 0 );


		// The prefabs are only loaded here; instantiation waits until a tab is first shown.
		m_option_01_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Option/option_01.prefab") as GameObject;
		m_option_02_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Option/option_02.prefab") as GameObject;
		m_option_03_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Option/option_03.prefab") as GameObject;

	}

	public void SetActive( bool is_active )
	{
		m_window.m_full_window.gameObject.SetActive (is_active);		
	}

	public void Open()
	{
		SetActive( true );
		m_window.Open();
	}

	//=========================================================================
	// デリゲート
	//=========================================================================
	private void OnOpen()
	{
	}
	
	private void OnClose()
	{
		// A request still in progress on this connector is aborted before the window object is
		// destroyed.
		if( m_Connector.IsConnecting )
		{
			m_Connector.Abort();
		}
		
		// The profile content exists only if its tab was opened; if it reports a changed user
		// name, chat is restarted.
		if( m_option_contents_01 != null && m_option_contents_01.IsChanagedUserName )
		{
			SingletonBase<ChatManager>.Instance.ReStart();
		}
		
		UIManager.DestroyUIObject( m_window.m_full_window.gameObject );
	}

	private void OnClickProfile( bool is_selected )
	{
		// Calls with false are ignored; only the selection of a tab swaps the content.
		if( is_selected )
		{		
			m_window.RemoveChildAll ();
			
			HideSetting();
			HideOther();
			SetProfile();
		}
	}
		
	private void OnClickSetting( bool is_selected )
	{		
		if( is_selected )
		{
			m_window.RemoveChildAll ();
			
			HideProfile();
			HideOther();
			SetSetting();
		}
	}
	
	private void OnClickOther( bool is_selected )
	{
		if( is_selected )
		{
			m_window.RemoveChildAll ();
			
			HideProfile();
			HideSetting();
			SetOther();
		}
	}
	
	private void SetProfile()
	{
		// Created once and cached, so later selections skip instantiation and reuse the same
		// object.
		if( m_option_contents_01 == null )
		{
			GameObject option_01 = SceneManager.Instantiate( m_option_01_prefab ) as GameObject;
			m_option_contents_01 = option_01.GetComponent<OptionContents01>();
			m_window.AddAnchorChild( option_01.transform, ScrollListWindow.Anchor.Center );
		}
		
		// The content's scroll panel takes the window's scroll panel depth; the settings tab does
		// not get this call.
		m_option_contents_01.SetPanelDepth( m_window.m_scroll_view.panel.depth );
		m_option_contents_01.gameObject.SetActive( true );
		
		// The position reset and reposition come after activation, so the list is laid out with
		// the new content active.
		m_window.ResetPostion();
		m_window.SetRepositionNow();
	}
		
	private void SetSetting()
	{
		if( m_option_contents_02 == null )
		{
			GameObject option_02 = SceneManager.Instantiate( m_option_02_prefab ) as GameObject;
			m_option_contents_02 = option_02.GetComponent<OptionContents02>();
			m_window.AddAnchorChild( option_02.transform, ScrollListWindow.Anchor.Center );
		}
		
		m_option_contents_02.gameObject.SetActive( true );
		
		m_window.ResetPostion();
		m_window.SetRepositionNow();
	}

	private void SetOther()
	{
		if( m_option_contents_03 == null )
		{
			GameObject option_03 = SceneManager.Instantiate( m_option_03_prefab ) as GameObject;
			m_option_contents_03 = option_03.GetComponent<OptionContents03>();
			m_window.AddAnchorChild( option_03.transform, ScrollListWindow.Anchor.Center );
		}
		
		m_option_contents_03.SetPanelDepth( m_window.m_scroll_view.panel.depth );
		m_option_contents_03.gameObject.SetActive( true );
		
		m_window.ResetPostion();
		m_window.SetRepositionNow();
	}
	
	private void HideProfile()
	{
		// Unity's object-to-bool test is false for null and for destroyed objects, so hiding a tab
		// that was never created does nothing.
		if( m_option_contents_01 )
		{
			m_option_contents_01.gameObject.SetActive (false);
		}
	}
	
	private void HideSetting()
	{
		if( m_option_contents_02 )
		{
			m_option_contents_02.gameObject.SetActive (false);
		}
	}
	
	private void HideOther()
	{
		if( m_option_contents_03 )
		{
			m_option_contents_03.gameObject.SetActive (false);
		}
	}
}
