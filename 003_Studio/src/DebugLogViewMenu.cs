/*
 * Debug page that draws nothing itself but turns the DebugLogView singleton on in Begin and off in
 * End, with Top as its previous state.
 */
using UnityEngine;

public class DebugLogViewMenu : AbstractDebugMenu
{
    public override void OnGUI() {
	}

    public override string GetMenuName() { return "LOG View"; }

    public override DebugState ThisState() { return DebugState.LogView; }

    public override DebugState PrevState() { return DebugState.Top; }

	public override void Begin()
	{
		DebugLogView.Instance.Enable(true);
		base.Begin();
	}

	public override void End()
	{
		DebugLogView.Instance.Enable(false);
		base.End();
	}
}
