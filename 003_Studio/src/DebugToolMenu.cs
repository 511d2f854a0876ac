/*
 * Tool debug page laying out a grid of fixed-size buttons that load the model viewer level, change
 * to the edit scene, or return to title for a debug battle. Others toggle the static monkey,
 * chimpanzee and automatic chat test flags.
 */
using UnityEngine;

public class DebugToolMenu : AbstractDebugMenu
{
	/**
	 * Ctor
	 */
	public DebugToolMenu()
	{
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override void OnGUI()
	{
		// i picks the column, 200 apart, and j the row, 100 apart, both starting at 50; i=1, j=0
		// gives (250, 50).
		float buttonX = 50f;
		float buttonY = 50f;
		float offsetX = 200f;
		float offsetY = 100f;
		int i = 0;
		int j = 0;
	
		if( GUI.Button( GetRect( buttonX + i * offsetX, buttonY + offsetY * j, 120f, 60f ), "MODLE_VIEWER" ) )
		{
			Application.LoadLevel("ModelViewer");
		}

		// ++i inside the call moves to the next column before the position is computed.
		if( GUI.Button( GetRect( buttonX + (++i) * offsetX, buttonY + offsetY * j, 120f, 60f ), "EDIT" ) )
		{
			SceneManager.ChangeScene( "edit", SceneManager.Type.Object, false, false );
		}

		// Each new row increments j and resets i to column 0.
		++j;
		i = 0;
		if( GUI.Button( GetRect( buttonX + i * offsetX, buttonY + offsetY * j, 120f, 60f ), "DEBUG BATTLE" ) )
		{
			// デバッブバトルはタイトルに遷移してタッチしないと再生できないのでタイトルに戻る
			SceneManager.ChangeScene( "title" );
		}

		++j;
		i = 0;
		if( GUI.Button( GetRect( buttonX + i * offsetX, buttonY + offsetY * j, 120f, 60f ), "MONKEY : " + DebugManager.monkeyTest ) )
		{
			DebugManager.monkeyTest = !DebugManager.monkeyTest;
		}

		if( GUI.Button( GetRect( buttonX + (++i) * offsetX, buttonY + offsetY * j, 120f, 60f ), "CHIMPANZEE : " + DebugManager.chimpanzeeTest ) )
		{
			DebugManager.chimpanzeeTest = !DebugManager.chimpanzeeTest;
		}

		++j;
		i = 0;
		if( GUI.Button( GetRect( buttonX + i * offsetX, buttonY + offsetY * j, 120f, 60f ), "AUTO_CHAT : " + ChatUtil.s_auto_chat ) )
		{
			ChatUtil.s_auto_chat = !ChatUtil.s_auto_chat;
			// Only switching auto chat on starts the coroutine, with 2.5 as its argument;
			// switching it off only flips the flag here.
			if( ChatUtil.s_auto_chat )
			{
				SingletonBase<DebugManager>.Instance.StopCoroutine( ChatUtil.SubmitRandomMessage( 2.5f ) );
				SingletonBase<DebugManager>.Instance.StartCoroutine( ChatUtil.SubmitRandomMessage( 2.5f ) );
			}
		}
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override string GetMenuName()
	{
		return "TOOL";
	}


	/**
	 * @see AbstractDebugMenu
	 */
	public override DebugState ThisState()
	{
		return DebugState.Tool;
	}

	/**
	 * @see AbstractDebugMenu
	 */
	public override DebugState PrevState()
	{
		return DebugState.Top;
	}
}
