/*
 * Debug menu page whose buttons depend on the current scene. On title, a single button goes to the
 * sim scene. On sim or sim_ship, a vertical column offers a return to title and debug server
 * requests that add a friend or a ship. The same column can toggle the guild GvG debug flag, jump
 * to the gvg scene and open the GvG defense window.
 */
using UnityEngine;

public class DebugSimMenu : AbstractDebugMenu
{
	/**
	 * Ctor
	 */
	public DebugSimMenu()
	{
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override void OnGUI()
	{
		// i and j stay 0 here, so the single title button is requested at (50, 50) with size 120
		// by 60.
		float buttonX = 50f;
		float buttonY = 50f;
		float offsetX = 200f;
		float offsetY = 100f;
		int i = 0;
		int j = 0;

		if( SceneManager.CurrentScene.name == "title" )
		{
			if( GUI.Button( GetRect( buttonX + i * offsetX, buttonY + offsetY * j, 120f, 60f ), "AGITO" ) )
			{
				SceneManager.ChangeScene( "sim" );
			}
		}
		else if( SceneManager.CurrentScene.name == "sim" || SceneManager.CurrentScene.name == "sim_ship" )
		{
			// These are upper limits through MaxWidth and MaxHeight; the FlexibleSpace calls
			// between buttons spread the column over the available height.
			int buttonW = 100;
			int buttonH = 50;

			GUILayout.BeginVertical();
				if( GUILayout.Button( "BACK", GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH)) )
				{
					SceneManager.ChangeScene( "title" );
				}

				GUILayout.FlexibleSpace();
				if( GUILayout.Button( "SIM PERFORMANCE", GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH)) )
				{
				}

				GUILayout.FlexibleSpace();
				if( GUILayout.Button( "HOGE", GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH)) )
				{
				}
				
				GUILayout.FlexibleSpace();
				if( GUILayout.Button( "ADD FRIEND", GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH) ) )
				{
					this.DebugAddFriend();
				}
				
				GUILayout.FlexibleSpace();
				if( GUILayout.Button( "ADD SHIP", GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH) ) )
				{
					this.DebugAddShip();
				}
				
				GUILayout.FlexibleSpace();
				if( GUILayout.Button( "RELEASE ALL", GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH) ) )
				{
					// The release runs only when a crew setting window instance exists.
					if( CrewSettingWindow.Instance != null )
					{
						CrewSettingWindow.Instance.HeroPart.TestReleaseAll();
					}
				}
				
				GUILayout.FlexibleSpace();
				// The label shows the static flag through bool.ToString, so it reads GvG:True or
				// GvG:False and flips on each press.
				if( GUILayout.Button( "GvG:" + Guild.s_debug_mode_gvg, GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH) ) )
				{
					Guild.s_debug_mode_gvg = !Guild.s_debug_mode_gvg;
				}

				// No FlexibleSpace precedes this button, so it sits directly below the GvG toggle.
				if( GUILayout.Button( "GoToGvgMap", GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH) ) )
				{
					SceneManager.ChangeScene( "gvg", SceneManager.Type.Object, false, true, false );
				}

				GUILayout.FlexibleSpace();
				if( GUILayout.Button( "GvGDefense", GUILayout.MaxWidth(buttonW), GUILayout.MaxHeight(buttonH) ) )
				{
					GvGDefenseSettingWindow.Open( 1 );
				}
			GUILayout.EndVertical();
		}
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override string GetMenuName()
	{
		return "SIM";
	}


	/**
	 * @see AbstractDebugMenu
	 */
	public override DebugState ThisState()
	{
		return DebugState.Sim;
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override DebugState PrevState()
	{
		return DebugState.Top;
	}

	/**
	 * Debug function - add friend
	 */
	public void DebugAddFriend()
	{
		// A new ConnectBase is made for each press, and no callback is passed, so the reply is not
		// handled here.
		ConnectBase connect = new ConnectBase();
		connect.Request( DbgDbgFriendRequest.Create( "received" ) );
	}

	/**
	 * Debug function - add ship
	 */
	public void DebugAddShip()
	{
		// Every argument is sent as a string: the ship id, captain index "0", is_my_ship as
		// "False" and both deck offsets as "0".
		int ship_id = 20010000;
		int captain_hero_index = 0;
		bool is_my_ship = false;
		Vector2 deck_offset = Vector2.zero;

		ConnectBase connect = new ConnectBase();
		connect.Request( DbgDbgUserShipRequest.Create( ship_id.ToString(), captain_hero_index.ToString(), is_my_ship.ToString(), deck_offset.x.ToString(), deck_offset.y.ToString(), "追加" ) );
	}
}
