/*
 * Debug page that shows the ingame tutorial list and locks touch while open; on leaving, it writes
 * ingame tutorial progress and then unlocks touch.
 */
using UnityEngine;

public class DebugTutorialMenu : AbstractDebugMenu
{
	public DebugTutorialMenu(){}

	public override void OnGUI()
	{
		SingletonBase<DebugTutorial>.Instance.DrawGUI_Ingame();
	}

	public override string GetMenuName()
	{
		return "Tutorial";
	}

	public override DebugState ThisState()
	{
		return DebugState.Tutorial;
	}

	public override DebugState PrevState()
	{
		return DebugState.Top;
	}

	public override void Begin()
	{
		base.Begin();
		UIManager.LockTouch();
	}

	public override void End()
	{
		base.End();
		if( SingletonBase<DebugTutorial>.Instance.ingame.do_debug )
		{
			// The fixed mask is ANDed with the complement of one bit at position IngameNumber,
			// clearing that bit and keeping the rest; IngameNumber 3 clears bit 3, value 8.
			long save_value = 144115188075855870L & ( ~( ((long)1) << SingletonBase<DebugTutorial>.Instance.IngameNumber ));
			TutorialManager.SetProgress_Ingame( save_value );
		}
		else
		{
			TutorialManager.SetProgress_Ingame( SingletonBase<DebugTutorial>.Instance.ingame.server_progress );
		}
		UIManager.UnlockTouch();
	}
}
