/*
 * Shows a modal system message with one or two buttons on the UI_SYSTEM layer. Open instantiates
 * the prefab under the centre anchor, calls Set to fill in the text and wire the buttons, and then
 * opens the dialog. The back key is locked from Awake until OnDestroy. On open, every
 * ActionWebView found in the scene is disabled, and the same ones are enabled again when the
 * dialog closes. Opening and Closing do nothing until OnTweenFinished sets m_tween_finished. The
 * close plays the tween in reverse, after which Closing destroys the object.
 */
using UnityEngine;

public class SystemDialog : WindowSystem
{
	[SerializeField] private UILabel m_lbl_context;
	[SerializeField] private UIEventListener m_btn_deny;
	[SerializeField] private UILabel m_lbl_deny;
	[SerializeField] private UIEventListener m_btn_accept;
	[SerializeField] private UILabel m_lbl_accept;
	[SerializeField] private UIEventListener m_btn_long;
	[SerializeField] private UILabel m_lbl_long;

	[SerializeField] private UIPlayTween m_tween;
	[SerializeField] private UIScrollView m_scroll_view;

	private	bool m_tween_finished = false;

	/// <summary>
	/// This holds the web views that OnOpen disabled, so that Closing can enable exactly the same
	/// ones again.
	/// </summary>
	private ActionWebView[] webview = null;

	protected override void Awake()
	{
		m_Locked = true;

		m_tween.onFinished.Add(new EventDelegate (OnTweenFinished));
		// This lock is paired with the unlock in OnDestroy, so it lasts for the whole life of the
		// instance.
		StaticManager.LockBackKey ();	//!< 戻るキーロック
		base.Awake();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		StaticManager.UnlockBackKey ();	//!< 戻るキーロック解除
	}

	protected override void OnClose()
	{
		base.OnClose ();
		// The flag is cleared before the reverse play, so Closing waits for the reverse tween to
		// finish. resetOnPlay false keeps the tween from jumping back to its start.
		m_tween_finished = false;
		m_tween.resetOnPlay = false;
		m_tween.resetIfDisabled = false;
		m_tween.playDirection = AnimationOrTween.Direction.Reverse;
		m_tween.Play (true);
	}

	void OnTweenFinished()
	{
		m_tween_finished = true;
	}

	protected override void Closing ()
	{
		// アニメーションが終わっていなければ何もしない
		if (!m_tween_finished) {
			return;
		}
		base.Closing ();
		// Array entries may have been destroyed while the dialog was open, so null entries are
		// skipped.
		if (webview != null) {
		foreach (ActionWebView ac in webview) {
			if (ac != null) {
				ac.enabled = true;
			}
		}
		}
		// The dialog destroys its own GameObject only after base.Closing has run.
		GameObject.Destroy (base.gameObject);
	}

	protected override void OnOpen()
	{
		base.OnOpen();

		// FindObjectsOfTypeIncludingAssetsだと残ってしまう
		webview = GameObject.FindObjectsOfType<ActionWebView> ();
		if (webview != null) {
		foreach (ActionWebView ac in webview) {
			ac.enabled = false;
		}
		}

		// Opening returns early until the forward tween calls OnTweenFinished.
		m_tween_finished = false;
		m_tween.Play(true);
	}

	protected override void Opening ()
	{
		// アニメーションが終わっていなければ何もしない
		if (!m_tween_finished) {
			return;
		}
		base.Opening ();
	}

	/**
	 * 内容を設定する
	 */
	public void Set(string message, System.Action opened, System.Action closed, System.Action okButton, string okText, System.Action cancelButton = null, string cancelText = null, bool cancel_not_close = false)
	{
		m_lbl_context.text = message;
		// 文字列が大きい場合は文頭から表示する
		if (m_scroll_view.panel.height < m_lbl_context.height) {
			m_scroll_view.contentPivot = UIWidget.Pivot.Top;
			m_scroll_view.ResetPosition ();
		}

		m_ClosedDelegate = closed;
		m_OpenedDelegate = opened;

		// cancelTextを設定していれば2つボタンとしてセットする
		if (cancelText != null && cancelText != "") {
			SetTwoButtons(okText, okButton, cancelText, cancelButton, cancel_not_close);
		} else {
			SetOneButton(okText, okButton);
		}
	}

	private void SetTwoButtons(string okText, System.Action okButton, string cancelText, System.Action cancelButton, bool cancel_not_close = false) {
		//!< okText == null の時はOKボタンアウト
		if (okText == null) {
			m_lbl_long.text = cancelText;
			m_btn_long.gameObject.SetActive(true);
			// The cancel sound plays only when a cancel callback exists. cancel_not_close keeps
			// the dialog open after the callback runs.
			m_btn_long.onClick = (GameObject go) => {
				if (cancelButton != null) {
					SeManager.PlayCancel ();	// キャンセルSE
					cancelButton();
				}
				if( !cancel_not_close ){
					Close();
				}
			};
		} else {
				m_lbl_deny.text = cancelText;
				m_btn_deny.gameObject.SetActive(true);
				m_btn_deny.onClick = (GameObject go) => {
					if (cancelButton != null) {
						SeManager.PlayCancel ();	// キャンセルSE
						cancelButton();
					}
					if( !cancel_not_close ){
						Close();
					}
				};
			
				m_lbl_accept.text = okText;
				m_btn_accept.gameObject.SetActive(true);
				m_btn_accept.onClick = (GameObject go) => {
					if (okButton != null) {
						SeManager.PlaySelect ();	// 決定音
						okButton();
					}
					// Accept closes the dialog whether or not okButton is null.
					Close();
				};
			}
	}

	private void SetOneButton(string okText, System.Action okButton) {
		// An empty okText hides the long button, which leaves the dialog with no button. Unlike
		// the two-button case, the select sound plays even when there is no callback.
		if (!string.IsNullOrEmpty(okText)) {
			m_lbl_long.text = okText;
			m_btn_long.gameObject.SetActive(true);
			m_btn_long.onClick = (GameObject go) => {
				SeManager.PlaySelect ();	// 決定音
				if (okButton != null) {
					okButton();
				}
				Close();
			};
		} else {
			m_btn_long.gameObject.SetActive(false);
		}
	}

	public static SystemDialog Open(string message, System.Action opened, System.Action closed,
		System.Action okButton, string okText, System.Action cancelButton = null, string cancelText = null, bool cancel_not_close = false)
	{
		string path = "Assets/Resources/Prefabs/Interfaces/Common/system_window.prefab";
		Object pref = ResourceLoader.Load(path);
		GameObject instance =(GameObject)Object.Instantiate(pref);

		Transform anchor = UIManager.GetAnchorTransform(PANEL_TYPE.UI_SYSTEM, UIAnchor.Side.Center);
		UIManager.SetParent(instance.transform, anchor);	//シーンのトランスフォームにくっつけます

		SystemDialog dialog = instance.GetComponent<SystemDialog> ();
		// Set runs before Open, so the opened and closed delegates are in place when opening
		// starts.
		dialog.Set (message, opened, closed, okButton, okText, cancelButton, cancelText, cancel_not_close);
		dialog.Open ();

		return dialog;
	}
}
