using UnityEngine;

/// <summary>
/// Content shown in a full screen window: it is put into a FullWindow frame whose close button
/// closes it, and the frame is shown and hidden with it.
/// </summary>
public partial class FullWindowBase : WindowSystem
{
	private const string FULL_WINDOW_PATH = "Assets/Resources/Prefabs/Interfaces/Common/common_full_window.prefab";

	[HideInInspector] public FullWindow m_full_window = null;

	/// <summary>
	/// Loads the content prefab and puts it in a new full window.
	/// </summary>
	public static FullWindowBase CreateContentAndFullWindow(string content_prefab_name, PANEL_TYPE panel = PANEL_TYPE.UI_DIALOG)
	{
		Object content = ResourceLoader.Load(content_prefab_name);
		GameObject content_instance = (GameObject)Object.Instantiate(content);
		return CreateFullWindow(content_instance, panel);
	}

	/// <summary>
	/// Creates the full window on the panel's layer, hidden, and moves the content into it.
	/// </summary>
	public static FullWindowBase CreateFullWindow(GameObject content, PANEL_TYPE panel)
	{
		return CreateFullWindow(content, panel, FULL_WINDOW_PATH);
	}

	static FullWindowBase CreateFullWindow(GameObject content, PANEL_TYPE panel, string window_path)
	{
		GameObject window = UIManager.Create(window_path, panel);
		window.name = "full_window_" + content.name;
		FullWindow full_window = window.GetComponent<FullWindow>();

		Transform parent = full_window.m_contents != null ? full_window.m_contents : window.transform;
		Vector3 scale = content.transform.localScale;
		content.transform.parent = parent;
		content.transform.localPosition = Vector3.zero;
		content.transform.localScale = scale;
		Utility.SetLayerRecursively(content, window.layer, true);

		FullWindowBase content_base = content.GetComponent<FullWindowBase>();
		content_base.m_full_window = full_window;
		full_window.CloseButtonDelegate = content_base.OnFullWindowCloseButton;
		window.SetActive(false);

		return content_base;
	}

	/// <summary>
	/// Opening and closing are passed to OnOpened and OnClosed.
	/// </summary>
	public void SetDelegate()
	{
		OpenedDelegate = OnOpened;
		ClosedDelegate = OnClosed;
	}

	public void SetActiveFullWindow(bool active)
	{
		m_full_window.gameObject.SetActive(active);
	}

	public void DestroyFullWindow()
	{
		UIManager.DestroyUIObject(m_full_window.gameObject);
	}

	/// <summary>
	/// Puts every widget under go in front of the window's background.
	/// </summary>
	public void SetDepth(GameObject go, UIWidget bg)
	{
		foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true)) {
			widget.depth += bg.depth + 1;
		}
	}

	protected virtual void OnFullWindowCloseButton(GameObject go)
	{
		OnClickClose(go);
	}

	protected virtual void OnOpened() { }

	/// <summary>
	/// The frame, and the content in it, are hidden once closed.
	/// </summary>
	protected virtual void OnClosed()
	{
		SetActiveFullWindow(false);
	}
}
