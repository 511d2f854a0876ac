/*
 * Content component that lives inside a WindowBase. SetWindow binds it, copies the stored title,
 * close button and wall settings onto the window, hooks the opened and closed callbacks, and opens
 * or closes the window according to m_open_default. The Set methods update both the stored field
 * and any bound window, so values set before binding take effect once SetWindow runs. Clicks on
 * the close button go through OnReplied with Cancel, which closes the window by default, and
 * subclasses can override this to intercept the click.
 */
using UnityEngine;

 
public class WindowContentBase : UIWidget, IClosable
{
	public Vector2 m_window_size;
	[SerializeField] protected string m_window_title;
	[HideInInspector] public WindowBase m_window = null;
	[SerializeField] protected bool m_enable_wall = true;
	[SerializeField] protected bool m_visible_wall = true;
	[SerializeField] protected bool m_enable_x_button = true;
	[SerializeField] public bool m_open_default = true;

	/// <summary>
	/// Creates this content in a window on the layer, placed at the anchor (see WindowBase.Create).
	/// </summary>
	public static T Create<T>(string content_prefab_name, PANEL_TYPE layer, UIAnchor.Side anchor = UIAnchor.Side.Center, string go_name = null) where T : MonoBehaviour
	{
		return WindowBase.Create<T>(content_prefab_name, layer, anchor, go_name);
	}

	public virtual void Open()
	{
		if (m_window != null)
			m_window.Open();
	}

	public virtual void Close()
	{
		if (m_window != null)
			m_window.Close();
	}

	/// <summary>
	/// Needs m_window to be bound, unlike Open and Close, which do nothing when it is null.
	/// </summary>
	public virtual void DestroyWindow()
	{
		WindowBase.Destroy(m_window.gameObject);
	}

	protected virtual void OnReplied(WindowResponse.Reply rep)
	{
		if (WindowResponse.Reply.Cancel == rep)
		{
			Close();
		}
	}

	public void SetWindow(WindowBase window)
	{
		m_window = window;
		// These assignments replace any opened or closed delegates the window already had.
		m_window.OpenedDelegate = OnOpend;
		m_window.ClosedDelegate = OnClosed;
		m_window.TitleText = m_window_title;
		m_window.EnableCloseButton = m_enable_x_button;
		m_window.EnableWall = m_enable_wall;
		m_window.VisibleWall = m_visible_wall;

		if (m_open_default)
		{
			m_window.Open();
		}
		else
		{
			m_window.Close();
		}

		// The X button's effect is decided by OnReplied, so overriding it changes what the button
		// does.
		m_window.CloseButtonDelegate = (go) =>
		{
			OnReplied(WindowResponse.Reply.Cancel);
		};
	}

	public void SetTitle(string title)
	{
		if (m_window != null)
			m_window.TitleText = title;
		m_window_title = title;
	}

	public void SetEnableCloseButton(bool enable)
	{
		if (m_window != null)
			m_window.EnableCloseButton = enable;
		m_enable_x_button = enable;
	}

	public void SetEnableWall(bool enable)
	{
		if (m_window != null)
			m_window.EnableWall = enable;
		m_enable_wall = enable;
	}

	public void SetVisibleWall(bool visible)
	{
		if (m_window != null)
			m_window.VisibleWall = visible;
		m_visible_wall = visible;
	}

	/// <summary>
	/// This setting is not stored on the content, so it only takes effect once a window is bound.
	/// </summary>
	public void SetEnableWallClose(bool enable)
	{
		if (m_window != null)
			m_window.EnableWallClose = enable;
	}

	protected virtual void OnOpend() { }
	protected virtual void OnClosed() { }
}
