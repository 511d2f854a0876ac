/*
 * Base for debug menu pages. Each subclass draws its own OnGUI, reports a name plus its own and
 * previous DebugState, and may hook Begin and End. The rect helpers forward to the DebugManager
 * singleton.
 */
using UnityEngine;

public abstract class AbstractDebugMenu
{
	public abstract void OnGUI();
	public abstract string GetMenuName();
	public abstract DebugState ThisState();
	public abstract DebugState PrevState();
	public virtual void Begin() { }
	public virtual void End() { }

	/// <summary>
	/// The singleton is looked up on every access rather than cached.
	/// </summary>
	protected DebugManager manager { get { return SingletonBase<DebugManager>.Instance; } }

	protected Rect GetRect(float x, float y, float width, float height) { return manager.GetRect(x, y, width, height); }
	protected Rect GetRectBasedOnScreenSize(float screen_width, float x, float screen_height, float y) { return manager.GetRectBasedOnScreenSize(screen_width, x, screen_height, y); }
	protected Rect GetRectBasedOnScreenSize(float screen_width, float x, float screen_height, float y, float width, float height) { return manager.GetRectBasedOnScreenSize(screen_width, x, screen_height, y, width, height); }
}
