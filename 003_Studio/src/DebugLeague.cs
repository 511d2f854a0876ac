/*
 * Debug page named League that draws nothing; its previous state is Close.
 */
using UnityEngine;

public class DebugLeague : AbstractDebugMenu
{
    public override void OnGUI()
    {

    }

    public override string GetMenuName() { return "League"; }
    public override DebugState ThisState() { return DebugState.League; }
    public override DebugState PrevState() { return DebugState.Close; }
}
