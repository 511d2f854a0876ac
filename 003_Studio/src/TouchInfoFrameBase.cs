using UnityEngine;

/// <summary>
/// A small window that shows what an icon holds while the icon is pressed
/// (IconExtend_TouchInfoFrame opens it on a long press and closes it on release).
/// </summary>
public abstract class TouchInfoFrameBase : MonoBehaviour
{
	public abstract void Open(IconBase target_icon);

	public abstract void Close();

	/// <summary>
	/// Puts the window over the pressed icon.
	/// </summary>
	protected void SetPosition(GameObject icon)
	{
		transform.position = icon.transform.position;
	}
}
