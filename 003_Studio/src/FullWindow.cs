using System;
using UnityEngine;

/// <summary>
/// The full screen frame (common_full_window.prefab): background, top bar with a close button and
/// the place the content of a FullWindowBase is put in.
/// </summary>
public partial class FullWindow : MonoBehaviour
{
	public UIWidget m_bg;
	public UIEventListener m_close_button;
	public Transform m_contents;
	public GameObject m_guild_point_root;
	public UILabel m_guild_point;

	private Action<GameObject> m_close_button_delegate = null;

	public Action<GameObject> CloseButtonDelegate
	{
		get { return m_close_button_delegate; }
		set { m_close_button_delegate = value; }
	}

	public bool BgVisible
	{
		get { return m_bg.gameObject.activeSelf; }
		set { m_bg.gameObject.SetActive(value); }
	}

	protected virtual void Awake()
	{
		if (m_close_button != null) {
			m_close_button.onClick = OnClickClose;
		}
		Init();
	}

	/// <summary>
	/// The bar shows no guild point until SetGuildPoint is called.
	/// </summary>
	public virtual void Init()
	{
		if (m_guild_point_root != null) {
			m_guild_point_root.SetActive(false);
		}
	}

	private void OnClickClose(GameObject go)
	{
		if (m_close_button_delegate != null) {
			m_close_button_delegate(go);
		}
	}
}
