/*
 * Top debug page that makes a navigation button for each menu in the manager's list after the
 * first, plus a GetUserData request button. Footer labels show the saved account id, asset load
 * timing, scene change timing and the cached asset size.
 */
using UnityEngine;

public class DebugTopMenu : AbstractDebugMenu
{
	private string m_account_id;

	/**
	 * Ctor
	 */
	public DebugTopMenu()
	{
	}


	/**
	 * @see AbstractDebugMenu
	 */
	public override void OnGUI()
	{
		float buttonX = 50f;
		float buttonY = 50f;
		// With offsetX 0 every list button shares x=50 and rows are 80 apart: the menu at index 1
		// lands at y=50 and index 3 at y=210.
		float offsetX = 0f;
		float offsetY = 80f;

		AbstractDebugMenu[] list = manager.debug_menu;
		for( int i = 1; i < list.Length; ++i )
		{
			int j = i - 1;
			AbstractDebugMenu menu = list[i];
			// The PlayerParam menu is placed relative to the screen's right edge rather than in
			// the column; its column slot stays empty because j still counts it.
			if( menu.ThisState() == DebugState.PlayerParam )
			{
				Rect r = manager.GetRectBasedOnScreenSize( Screen.width, -150f, 0f, 180f );
				manager.CreateGUIButton( r, menu.GetMenuName(), menu.ThisState() );
			}
			else
			{
				manager.CreateGUIButton( buttonX + j * offsetX, buttonY + offsetY * j, menu.GetMenuName(), menu.ThisState() );
			}
		}

		// Placed one row (80) below the PlayerParam button's position.
		Rect r1 = manager.GetRectBasedOnScreenSize( Screen.width, -150f, 0f, 180f + offsetY );
		if( GUI.Button( r1, "GetUserData" ) )
		{
			ConnectBase connect = new ConnectBase();
			connect.Request( GameGetUserDataRequest.Create() );
		}

		// The id is read from PlayerPrefs only while the cached value is empty; once a non-empty
		// id is cached, it stays for this menu's lifetime.
		if( string.IsNullOrEmpty( m_account_id ) )
		{
			m_account_id = PlayerPrefs.GetString( "account_id" );
		}

		// Footer labels stack upward from the bottom edge in 20-pixel steps.
		GUI.Label( new Rect( 0f, Screen.height - 20, 100f, 20f), "ID:" + m_account_id );
		
		GUI.Label( new Rect( 0f, Screen.height - 40, 640f, 20f), AssetBundleManager.m_LoadTimeText );
		GUI.Label( new Rect( 0f, Screen.height - 60, 640f, 20f), SceneManager.m_ChangeSceneTimeText );
		GUI.Label( new Rect( 0f, Screen.height - 80, 640f, 20f), "CACHED ASSETS=" + AssetBundleData.GetCachedSize() );
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override string GetMenuName()
	{
		return "Top";
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override DebugState ThisState()
	{
		return DebugState.Top;
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override DebugState PrevState()
	{
		return DebugState.Close;
	}
}
