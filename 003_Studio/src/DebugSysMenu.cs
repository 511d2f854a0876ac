/*
 * System debug page drawing three rows of buttons whose labels show the current setting. The first
 * row covers frame rate, frame lock, asset bundle caching, blocking load and chat enable. The
 * second sends test requests, clears session cookies for the sim and chat servers and toggles POST
 * use. The third cycles a dummy response size and opens the drama collection window.
 */
using UnityEngine;

public class DebugSysMenu : AbstractDebugMenu
{
	/// <summary>
	/// Position in the dummy size list; it is static, so the cycle carries on across menu
	/// instances.
	/// </summary>
	private static int dummySizeIndex;

	/**
	 * Static ctor
	 */
	static DebugSysMenu()
	{
		DebugSysMenu.dummySizeIndex = 0;
	}

	/**
	 * Ctor
	 */
	public DebugSysMenu()
	{
	}

	public override void Begin()
	{
		base.Begin();
	}
	public override void End()
	{
		base.End();
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override void OnGUI()
	{
		// Each button is a fifth of the screen width with integer division, so a 1280-wide screen
		// gives 256.
		GUILayoutOption buttonSize = GUILayout.Width( Screen.width / 5 );
		GUILayoutOption buttonSizeY = GUILayout.Height( 100f );

		GUILayout.BeginVertical();
		GUILayout.Space(100f);
		GUILayout.BeginHorizontal();
			// The button offers the other rate: when BtlDef.FRAME_RATE is 30 it shows 60,
			// otherwise 30. Pressing it applies that rate to both the battle setting and
			// Application.targetFrameRate.
			int frameRate = 30 != BtlDef.FRAME_RATE ? 30 : 60;
			if( GUILayout.Button( "FPS\n" + frameRate, buttonSize, buttonSizeY ) )
			{
				BtlDef.FRAME_RATE = frameRate;
				Application.targetFrameRate =  frameRate;
			}
			
			bool isFixFramerate = false;
			// Any positive captureFramerate counts as locked. Pressing while locked sets it to 0;
			// otherwise it locks to the current battle frame rate.
			if( Time.captureFramerate > 0 )
			{
				isFixFramerate = true;
			}
			if( GUILayout.Button( "FRM LOCK\n" + isFixFramerate, buttonSize, buttonSizeY ) )
			{
				if( isFixFramerate )
				{
					Time.captureFramerate = 0;
				}
				else
				{
					Time.captureFramerate = BtlDef.FRAME_RATE;
				}
			}

			if( GUILayout.Button( "CACHE\n" + AssetBundleData.IsCache, buttonSize, buttonSizeY ) )
			{
				// Turning caching off also purges everything already cached; turning it on purges
				// nothing.
				if( AssetBundleData.IsCache ){
					AssetBundleData.IsCache = false;
					AssetBundleData.PargeCacheAll();
				}else{
					AssetBundleData.IsCache = true;
				}
			}

			if( GUILayout.Button( "BLOCK LOAD\n" + AssetBundleLoadRoutine.m_is_block, buttonSize, buttonSizeY ) )
			{
				AssetBundleLoadRoutine.m_is_block = !AssetBundleLoadRoutine.m_is_block;
			}
			
			if( GUILayout.Button( "CHAT ON\n" + ChatManager.Instance.Enable, buttonSize, buttonSizeY ) )
			{
				ChatManager.Instance.Enable = !ChatManager.Instance.Enable;
			}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
			if( GUILayout.Button( "DO\nTIMEOUT", buttonSize, buttonSizeY ) )
			{
				ConnectBase connect = new ConnectBase();
				// No callback is passed, so this request's result is not handled by the menu.
				connect.Request( GameGetResCodeRequest.Create( -3 ) );
			}


			if( GUILayout.Button( "GetUserData", buttonSize, buttonSizeY ) )
			{
				ConnectBase connect = new ConnectBase();
				connect.Request( GameGetUserDataRequest.Create() );
			}

			if( GUILayout.Button( "DELETE SESSION:SIM\n", buttonSize, buttonSizeY ) )
			{
				// Blanks each cookie value held for the SIM server, then replaces the shared
				// HTTP.Request cookie container with an empty one. The CHAT button below does the
				// same for the chat server and replaces that same shared container.
				System.Net.CookieCollection cookies = ServerWebAccessControl.Instance(SERVER_TYPE.SIM).GetCookieCollection();
				foreach( System.Net.Cookie cookie in cookies )
				{
					cookie.Value = string.Empty;
				}
				HTTP.Request.cookies = new System.Net.CookieContainer();
			}

			if( GUILayout.Button( "DELETE SESSION:CHAT\n", buttonSize, buttonSizeY ) )
			{
				System.Net.CookieCollection cookies = ServerWebAccessControl.Instance(SERVER_TYPE.CHAT).GetCookieCollection();
				foreach( System.Net.Cookie cookie in cookies )
				{
					cookie.Value = string.Empty;
				}
				HTTP.Request.cookies = new System.Net.CookieContainer();
			}
			
			if( GUILayout.Button( "USE POST:" + ServerWebAccessControl.isUsePOST, buttonSize, buttonSizeY ) )
			{
				ServerWebAccessControl.isUsePOST = !ServerWebAccessControl.isUsePOST;
			}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
			if( GUILayout.Button( "DUMMY SIZE:" + ServerWebAccessManager.debugDummySize, buttonSize, buttonSizeY ) )
			{
//debug用ダミーファイルサイズ値
				int[] dummyArray = { 0, 1024, 10240, 102400, 1048576, 3<<20 };
				// The index steps and wraps with modulo: from index 5 it goes to 6 % 6 = 0. Since
				// it starts at 0, the first press selects the second entry.
				DebugSysMenu.dummySizeIndex++;
				DebugSysMenu.dummySizeIndex %= dummyArray.Length;
				ServerWebAccessManager.debugDummySize = dummyArray[DebugSysMenu.dummySizeIndex];
			}

			if( GUILayout.Button( "航海日誌", buttonSize, buttonSizeY ) )
			{
				DramaCollectionWindow.Create();
			}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override string GetMenuName()
	{
		return "System";
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override DebugState ThisState()
	{
		return DebugState.System;
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override DebugState PrevState()
	{
		return DebugState.Top;
	}
}
