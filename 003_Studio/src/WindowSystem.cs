/*
 * Base window whose open and close transitions run as steps on a Procedure, executed every Update
 * until the step clears Func. Open installs Opening and Close installs Closing. While a step is
 * pending, another Open or Close only sets a request flag, so the latest request runs immediately
 * after the current step ends. A static list holds the windows that have finished opening. The
 * first one to open saves and clears UICamera.fallThrough and disables FingerGestureHandler event
 * 1, and the last one to close restores both. Open and Close lock touch, and the finished steps
 * unlock it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WindowSystem : MonoBehaviour , IClosable
{
	[SerializeField] public UIEventListener[] m_CloseButtons;

	protected Action<GameObject> m_CloseButtonDelegate = null;
	protected Procedure m_Proc = new Procedure();
	protected bool m_Locked = false;

	protected Action m_OpenedDelegate = null;
	protected Action m_ClosedDelegate = null;

	protected bool m_RequestClose = false;
	protected bool m_RequestOpen = false;

	protected Action m_AndroidBackKeyDelegate = null;
	/// <summary>
	/// Windows whose Opening step has completed and that have not yet finished Closing or been
	/// destroyed.
	/// </summary>
	static private List<WindowSystem> s_list = new List<WindowSystem>();
	/// <summary>
	/// The fallThrough value saved when the first window was added to s_list.
	/// </summary>
	static private GameObject s_pre_fallThrough = null;

	/// <summary>
	/// Becomes false when Closing finishes; Close ignores a window that is already hidden.
	/// </summary>
	bool is_showing = false;
	
	public bool BackKeyLock { set { m_Locked = value; } get { return m_Locked; } }
	public Action<GameObject> CloseButtonDelegate
	{
		get { return m_CloseButtonDelegate; }
		set { m_CloseButtonDelegate = value; }
	}
	public Action OpenedDelegate { get { return m_OpenedDelegate; } set { m_OpenedDelegate = value; } }
	public Action ClosedDelegate { get { return m_ClosedDelegate; } set { m_ClosedDelegate = value; } }
	public Action AndroidBackKeyDelegate { set { m_AndroidBackKeyDelegate = value; } }
	/// <summary>
	/// True while a Closing step is waiting to run.
	/// </summary>
	public bool IsClosing { get { return m_Proc.Func == (Action)Closing; } }

	protected virtual void Awake()
	{
		is_showing = true;

		//X inputs
		if(m_CloseButtons != null)
		{
			foreach (var bt in m_CloseButtons)
			{
				if (bt != null)
				{
					bt.onClick = OnClickClose;
				}
			}
		}

		// The default back key action; AndroidBackKeyDelegate can replace it.
		m_AndroidBackKeyDelegate = OnAndroidBackKey_DefaultAction;
	}

	protected virtual void OnDestroy()
	{
		StaticManager.Pop(this.gameObject);
		m_CloseButtonDelegate = null;
		m_Proc.Func = null;
		m_Proc = null;
		m_OpenedDelegate = null;
		m_ClosedDelegate = null;
		m_CloseButtons = null;
		m_AndroidBackKeyDelegate = null; ;
		// Destroying a window that is still open removes it from the list and restores the
		// background touch if it was the last one.
		s_list.Remove(this);
		RestoreBackgroundTouch();
	}

	protected virtual void Update()
	{
		m_Proc.Execute();
	}

	virtual protected void OnEnable() { }
	virtual protected void OnDisable() { }

	protected virtual void Opening()
	{
		// Func is cleared before Close is called, so the deferred close starts now instead of
		// setting the flag again.
		if (m_RequestClose)
		{
			// すぐ閉じる
			m_Proc.Func = null;
			m_RequestClose = false;
			Close();
			return;
		}

		m_Proc.Func = null;
		// The Contains check stops a reopened window from being added twice and from saving
		// fallThrough again.
		if (!s_list.Contains(this))
		{
			s_list.Add(this);
			KillBackgroundTouch();
		}
		UIManager.ForceUnlockTouch();
		if (m_OpenedDelegate != null)
		{
			m_OpenedDelegate();
		}
	}

	protected virtual void Closing()
	{
		if (m_RequestOpen)
		{
			// すぐ開く
			m_Proc.Func = null;
			m_RequestOpen = false;
			Open();
			return;
		}

		m_Proc.Func = null;
		StaticManager.Pop(this.gameObject);
		s_list.Remove(this);
		RestoreBackgroundTouch();
		UIManager.UnlockTouch();
		is_showing = false;
		
		if (m_ClosedDelegate != null)
		{
			m_ClosedDelegate();
		}
	}

	private void KillBackgroundTouch()
	{
		// Count is 1 only right after the first window is added, so the saved value is the one
		// from before any window opened; later windows only clear the field again.
		if (s_list.Count == 1)
		{
			// ウィンドウが始めてアクティブになったので穴を退避
			s_pre_fallThrough = UICamera.fallThrough;
		}
		UICamera.fallThrough = null;
		if (SingletonBase<FingerGestureHandler>.Instance != null) {
			// フリック入力を止める
			FingerGestureHandler.Events[1].Enabled = false;
		}
	}

	private void RestoreBackgroundTouch()
	{
		if (s_list.Count == 0)
		{
			// ウィンドウがアクティブでなくなったので元に戻す
			if (UICamera.fallThrough == null)
			{
				UICamera.fallThrough = s_pre_fallThrough;
			}
			if (SingletonBase<FingerGestureHandler>.Instance != null) {
				// フリック入力を元に戻す
				FingerGestureHandler.Events[1].Enabled = true;
			}
		}
	}

	virtual protected void OnClickClose(GameObject go)
	{
		SeManager.PlayCancel();
		Close();
		if (m_CloseButtonDelegate != null)
		{
			m_CloseButtonDelegate(go);
		}
	}

	virtual protected void OnOpen() { }
	virtual protected void OnClose() { }
	
	/// <summary>
	/// Does nothing while a step is pending or while BackKeyLock is set; during the tutorial it
	/// opens the quit confirmation instead, and otherwise it closes the window, passing the first
	/// close button's object or null.
	/// </summary>
	virtual protected void OnAndroidBackKey_DefaultAction()
	{
		if (m_Proc.Func != null)
			return;
		if (m_Locked == true)
			return;

		GameObject go = null;

		//tutorial check
		if (TutorialManager.IsTutorial) {
			ApplicationQuitConfirmDialog.Open();
			return;
		}

		if (m_CloseButtons != null && m_CloseButtons.Length > 0 && m_CloseButtons[0] != null)
		{
			go = m_CloseButtons[0].gameObject;
		}

		OnClickClose(go);
	}

	/// <summary>
	/// Runs whichever back key delegate is set, either the default or one assigned through
	/// AndroidBackKeyDelegate.
	/// </summary>
	private void SendMessageBack() {
		if (null != m_AndroidBackKeyDelegate){
			m_AndroidBackKeyDelegate();
		}
	}

	public void Open()
	{
		// For example, Open called during Closing sets the flag, and Closing then clears Func and
		// calls Open again.
		if (m_Proc.Func != null)
		{
			// 最後に使った方が勝つ処理
			m_RequestOpen = true;
			return;
		}
		is_showing = true;
		SeManager.PlayOpenWindow();
		StaticManager.Push(this.gameObject);
		UIManager.LockTouch();

		// Drops any earlier close request, so the latest call wins.
		m_RequestClose = false;
		m_Proc.Func = Opening;

		OnOpen();
	}

	public void Close()
	{
		if (is_showing == false) {
			return;
		}


		if (m_Proc.Func != null)
		{
			// 最後に使った方が勝つ処理
			m_RequestClose = true;
			return;
		}

		m_RequestOpen = false;
		m_Proc.Func = Closing;
		UIManager.LockTouch();

		OnClose();
	}

	/// <summary>
	/// Each Close only starts a Closing step, and windows leave s_list later when that step runs,
	/// so the list is not changed during this loop.
	/// </summary>
	public static void CloseAll()
	{
		foreach (var w in s_list)
		{
			w.Close();
		}
	}
}
