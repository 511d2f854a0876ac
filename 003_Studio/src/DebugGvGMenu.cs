/*
 * Debug page that shows a single BackScene button, capped at 100 by 50, only while the current
 * scene is named "gvg"; the button calls SceneManager.BackScene, and the previous state is Top.
 */
using UnityEngine;

public class DebugGvGMenu : AbstractDebugMenu
{
    public override void OnGUI()
    {
        if (SceneManager.CurrentScene.name == "gvg")
        {
            var width = 100;
            var height = 50;
            GUILayout.BeginVertical();

            if (GUILayout.Button("BackScene", GUILayout.MaxWidth(width), GUILayout.MaxHeight(height)))
            {
                SceneManager.BackScene();
            }
            GUILayout.EndVertical();
        }
    }
    public override string GetMenuName() { return "GVG"; }
    public override DebugState ThisState() { return DebugState.GVG; }
    public override DebugState PrevState() { return DebugState.Top; }
}
