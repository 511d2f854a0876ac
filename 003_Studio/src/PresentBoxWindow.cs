/*
 * Runs the present inbox: it fetches the user's presents when opened, lists those not yet received
 * in a virtualised scroll list, and offers one button that either receives all, deletes all, or is
 * disabled. CreateAndOpen wires the button and loads the cell prefab, and OnOpen sends the fetch
 * request. The fetch callback stores the server array in m_sv_present, filters it into
 * m_sv_present_draw_messages, builds the list and picks the button mode. Receive and delete each
 * go through a yes/no dialog before their request is sent. On close, ids of presents whose is_new
 * is 2 are collected in a static list and sent in an open-present request. When filtering or the
 * empty-label check throws, the current data is written to Crashlytics as key/value pairs.
 */
using Fabric.Crashlytics;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PresentBoxWindow : ScrollListWindow
{
	private enum ALL_RECIEVE_TYPE
	{
		ALL_RECIEVE,
		ALL_DELETE,
		NO_PRESENT
	}
	public const int IS_NEW_FLAG_OFF = 2;
	[SerializeField]
	private UILabel m_page_title;
	[SerializeField]
	private UIButton m_page_back;
	[SerializeField]
	private UIButton m_page_forward;
	[SerializeField]
	private UIButton m_all_recieve_btn;
	[SerializeField]
	private UILabel m_all_recieve_label;
	[SerializeField]
	private UIDynamicContent m_dynamic_list;
	[SerializeField]
	private UILabel m_mail_count_label;
	[SerializeField]
	private UILabel m_no_present_label;
	/// <summary>
	/// One connector is shared by the fetch, open, receive and delete requests.
	/// </summary>
	private ConnectBase m_Connector = new ConnectBase();
	private SvPresent[] m_sv_present;
	private List<PresentCell> m_presentCell = new List<PresentCell>();
	/// <summary>
	/// Keeps the GetUserPresentRequest coroutine alive until CallbackUserPresent runs.
	/// </summary>
	private bool m_waiting = true;
	private GameObject m_present_cell_prefab;
	private int m_all_pager;
	private PresentBoxWindow.ALL_RECIEVE_TYPE m_all_recieve_type;
	/// <summary>
	/// The dynamic list reads rows from this list by index, so it must be rebuilt before the list
	/// is initialised or reset with its count.
	/// </summary>
	private List<SvPresent> m_sv_present_draw_messages = new List<SvPresent>();
	/// <summary>
	/// Non-null while a confirmation dialog is open; it stops a second dialog from opening on top.
	/// </summary>
	private DialogBase m_currentOpenDialog;
	private float m_panel_root_org_y;
	/// <summary>
	/// Static, so it is shared by every window instance and outlives any one of them.
	/// </summary>
	public static List<long> m_present_read_list = new List<long>();
	public static PresentBoxWindow CreateAndOpen()
	{
		string presentCellPath = "Assets/Resources/Prefabs/Interfaces/Sim/present_box_list.prefab";
		PresentBoxWindow presentBoxWindow = (PresentBoxWindow)FullWindowBase.CreateContentAndFullWindow(presentCellPath, PANEL_TYPE.UI_DIALOG);
		presentBoxWindow.SetDelegate();
		presentBoxWindow.Load();
		presentBoxWindow.m_full_window.gameObject.SetActive(true);
		presentBoxWindow.Open();
		// Unless the fetch has already answered, m_sv_present is still null here, so the button
		// starts disabled in NO_PRESENT mode until CallbackUserPresent sets the mode again.
		presentBoxWindow.SetAllRecieveType();
		return presentBoxWindow;
	}
	public bool GetActive()
	{
		return base.gameObject.activeSelf;
	}
	public void Load()
	{
		UIEventListener uIEventListener = UIEventListener.Get(this.m_all_recieve_btn.gameObject);
		// Delegate.Combine adds the handler, so each call to Load adds the click handler again.
		uIEventListener.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(uIEventListener.onClick, new UIEventListener.VoidDelegate(this.OnClickAllRecieve));
		this.m_present_cell_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/present_cell.prefab") as GameObject;
	}
	protected override void OnOpen()
	{
		base.OnOpen();
		this.m_mail_count_label.text = string.Empty;
		base.StartCoroutine(this.GetUserPresentRequest());
		Action action = this.ClosedDelegate;
		// The earlier ClosedDelegate is kept in action, so the read report is sent first and the
		// earlier handler then still runs.
		this.ClosedDelegate = delegate
		{
			this.SetPresentReadList();
			if (PresentBoxWindow.m_present_read_list.Count > 0)
			{
				this.OpenPresentRequest(PresentBoxWindow.m_present_read_list.ToArray());
			}
			if (action != null)
			{
				action();
			}
		};
	}
	protected override void OnClosed()
	{
		this.m_full_window.gameObject.SetActive(false);
		UIManager.DestroyUIObject(this.m_full_window.gameObject);
	}
	protected override void OnClose()
	{
		// The badge is cleared only when no listed present still has is_new set to 1.
		List<SvPresent> list = this.m_sv_present_draw_messages.FindAll((SvPresent i) => i.is_new == 1);
		if (list.Count == 0 && SingletonBase<SimNewBadgeManager>.Instance != null)
		{
			SingletonBase<SimNewBadgeManager>.Instance.InvalidateBadge(1);
		}
		base.OnClose();
	}
	private void CreatePresentCell()
	{
		this.SetPresentCellList();
		this.CreatePresentCellList();
		this.m_page_title.text = Localization.Get("SIM_UI_MAIL_BOX");
		if (this.m_sv_present_draw_messages.Count <= 0)
		{
			this.m_no_present_label.gameObject.SetActive(true);
		}
	}
	private void SetPresentCellList()
	{
		try
		{
			this.m_sv_present_draw_messages.Clear();
			// Example: is_received values 0, 1, 0 give two listed presents, and the count text has
			// {0} replaced with 2.
			for (int i = 0; i < this.m_sv_present.Length; i++)
			{
				if (this.m_sv_present[i].is_received != 1)
				{
					this.m_sv_present_draw_messages.Add(this.m_sv_present[i]);
				}
			}
			string text = Localization.Get("MAIL_BOX_MAIL_COUNT");
			text = text.Replace("{0}", this.m_sv_present_draw_messages.Count.ToString());
			this.m_mail_count_label.text = text;
		}
		catch (Exception ex)
		{
			// Null checks come first because the failure may be the null array itself. The data is
			// recorded as key/value pairs before the custom exception, and ex appears only through
			// its message.
			if (this.m_sv_present != null)
			{
				Crashlytics.SetKeyValue("m_sv_present.Length", this.m_sv_present.Length.ToString());
				for (int i = 0; i < this.m_sv_present.Length; i++)
				{
					if (this.m_sv_present[i] != null)
					{
						Crashlytics.SetKeyValue("m_sv_present[" + i + "].is_received", this.m_sv_present[i].is_received.ToString());
					}
				}
			}
			if (this.m_sv_present_draw_messages != null)
			{
				Crashlytics.SetKeyValue("m_sv_present_draw_messages.Count", this.m_sv_present_draw_messages.Count.ToString());
				for (int j = 0; j < this.m_sv_present_draw_messages.Count; j++)
				{
					if (this.m_sv_present_draw_messages[j] != null)
					{
						Crashlytics.SetKeyValue("m_sv_present_draw_messages[" + j + "].is_received", this.m_sv_present_draw_messages[j].is_received.ToString());
					}
				}
			}
			Crashlytics.Log(ex.Message);
			Crashlytics.SetUserIdentifier(PlayerPrefs.GetString("account_id"));
			System.Diagnostics.StackTrace exception = new System.Diagnostics.StackTrace(new Exception("TrackException"));
			Crashlytics.RecordCustomException("track exception", "PresentBoxWindow.SetPresentCellList", exception);
		}
	}
	private void SetPresentCellOne(PresentCell lmc, SvPresent message)
	{
		if (lmc == null)
		{
			return;
		}
		lmc.SetMessage(message);
		lmc.m_owner = this;
	}
	public void SetNewCount()
	{
		int num = 0;
		SvPresent[] sv_present = this.m_sv_present;
		for (int i = 0; i < sv_present.Length; i++)
		{
			SvPresent svPresent = sv_present[i];
			if (svPresent.is_new == 1)
			{
				num++;
			}
		}
	}
	private IEnumerator GetUserPresentRequest()
	{
		// The callback fills the list; the loop then checks m_waiting once per frame.
		this.m_Connector.Request(GameGetUserPresentRequest.Create(), new Action<bool, ServerWebResponse>(this.CallbackUserPresent), false, true, null, null);
		while (this.m_waiting)
		{
			yield return null;
		}
		yield break;
	}
	private void CallbackUserPresent(bool success, ServerWebResponse response)
	{
		// Unity's overloaded == makes this true once the component is destroyed, so a reply that
		// arrives after the window is gone is ignored.
		if (this == null)
		{
			return;
		}
		if (success)
		{
			GameGetUserPresentResponse gameGetUserPresentResponse = response as GameGetUserPresentResponse;
			this.m_sv_present = gameGetUserPresentResponse.presents;
			this.CreatePresentCell();
			this.SetNewCount();
			this.SetAllRecieveType();
		}
		// Set even when the request fails, so the waiting coroutine always ends.
		this.m_waiting = false;
	}
	private void OpenPresentRequest(long[] read_ids)
	{
		this.m_Connector.Request(GameOpenPresentRequest.Create(read_ids), new Action<bool, ServerWebResponse>(this.CallbackOpenPresent), false, false, null, null);
	}
	private void CallbackOpenPresent(bool success, ServerWebResponse response)
	{
	}
	private void SetPresentReadList()
	{
		if (this.m_sv_present == null)
		{
			return;
		}
		for (int i = 0; i < this.m_sv_present.Length; i++)
		{
			// Only entries whose is_new is exactly 2 are reported, and null entries are skipped.
			if (this.m_sv_present[i] != null && this.m_sv_present[i].is_new == 2)
			{
				PresentBoxWindow.m_present_read_list.Add(this.m_sv_present[i].user_present_id);
			}
		}
	}
	public void SetDeleteMessage()
	{
		this.SetPresentCellList();
		// The filtered list is rebuilt before the scroll list is reset to its new count, since the
		// reset uses that count.
		this.ResetPresentCellList();
		try
		{
			if (this.m_sv_present_draw_messages.Count <= 0)
			{
				this.m_no_present_label.gameObject.SetActive(true);
			}
		}
		catch (Exception ex)
		{
			if (this.m_sv_present_draw_messages != null)
			{
				Crashlytics.SetKeyValue("m_sv_present_draw_messages.Count", this.m_sv_present_draw_messages.Count.ToString());
			}
			if (this.m_no_present_label != null && this.m_no_present_label.gameObject != null)
			{
				Crashlytics.SetKeyValue("m_no_present_label.gameObject.name", this.m_no_present_label.gameObject.name);
			}
			Crashlytics.Log(ex.Message);
			Crashlytics.SetUserIdentifier(PlayerPrefs.GetString("account_id"));
			System.Diagnostics.StackTrace exception = new System.Diagnostics.StackTrace(new Exception("TrackException"));
			Crashlytics.RecordCustomException("track exception", "PresentBoxWindow.SetDeleteMessage", exception);
		}
	}
	public void SetAllRecieveType()
	{
		// Receive takes priority over delete. Example: unreceived presents that all have empty
		// reward lists give ALL_DELETE, and an array in which every present has is_received 1
		// gives NO_PRESENT with the button disabled.
		if (this.CheckRecievePresent())
		{
			this.m_all_recieve_type = PresentBoxWindow.ALL_RECIEVE_TYPE.ALL_RECIEVE;
			this.m_all_recieve_label.text = Localization.Get("MAIL_BOX_ALL_RECEIVE");
			this.m_all_recieve_btn.isEnabled = true;
		}
		else if (this.CheckDrawPresent())
		{
			this.m_all_recieve_type = PresentBoxWindow.ALL_RECIEVE_TYPE.ALL_DELETE;
			this.m_all_recieve_label.text = Localization.Get("MAIL_BOX_ALL_DELETE");
			this.m_all_recieve_btn.isEnabled = true;
		}
		else
		{
			this.m_all_recieve_type = PresentBoxWindow.ALL_RECIEVE_TYPE.NO_PRESENT;
			this.m_all_recieve_label.text = Localization.Get("MAIL_BOX_ALL_RECEIVE");
			this.m_all_recieve_btn.isEnabled = false;
		}
	}
	public bool CheckRecievePresent()
	{
		if (this.m_sv_present == null)
		{
			return false;
		}
		for (int i = 0; i < this.m_sv_present.Length; i++)
		{
			if (this.m_sv_present[i].is_received != 1 && this.m_sv_present[i].reward_list != null && this.m_sv_present[i].reward_list.Length > 0)
			{
				return true;
			}
		}
		return false;
	}
	public bool CheckDrawPresent()
	{
		if (this.m_sv_present == null)
		{
			return false;
		}
		for (int i = 0; i < this.m_sv_present.Length; i++)
		{
			// Only is_received equal to 0 counts here, while the list filter uses not equal to 1.
			if (this.m_sv_present[i].is_received == 0)
			{
				return true;
			}
		}
		return false;
	}
	private void OnClickAllRecieve(GameObject go)
	{
		switch (this.m_all_recieve_type)
		{
		case PresentBoxWindow.ALL_RECIEVE_TYPE.ALL_RECIEVE:
			this.OpenAllReceiveDialog();
			break;
		case PresentBoxWindow.ALL_RECIEVE_TYPE.ALL_DELETE:
			this.OpenAllDeleteDialog();
			break;
		case PresentBoxWindow.ALL_RECIEVE_TYPE.NO_PRESENT:
			break;
		}
	}
	private void ReceivePresentRequest()
	{
		if (this.m_sv_present == null)
		{
			return;
		}
		if (this.m_sv_present.Length <= 0)
		{
			return;
		}
		this.m_Connector.Request(GameReceivePresentRequest.Create(0L, 1), new Action<bool, ServerWebResponse>(this.CallbackReceivePresent), false, false, null, null);
	}
	private void CallbackReceivePresent(bool success, ServerWebResponse response)
	{
		if (this == null)
		{
			return;
		}
		if (success)
		{
			// This runs before m_sv_present is replaced, so it loops over the old array's
			// unreceived entries, the ones this request just claimed.
			this.GoWrapProc();
			GameReceivePresentResponse gameReceivePresentResponse = response as GameReceivePresentResponse;
			this.m_sv_present = gameReceivePresentResponse.presents;
			this.SetDeleteMessage();
			this.SetNewCount();
			this.SetAllRecieveType();
		}
	}
	private void GoWrapProc()
	{
		SvPresent[] sv_present = this.m_sv_present;
		for (int i = 0; i < sv_present.Length; i++)
		{
			SvPresent presentSingle = sv_present[i];
			if (presentSingle.is_received != 1)
			{
				PresentTools.GoPayPresentProc(presentSingle);
			}
		}
	}
	private void DeletePresentRequest()
	{
		if (this.m_sv_present == null)
		{
			return;
		}
		if (this.m_sv_present.Length <= 0)
		{
			return;
		}
		this.m_Connector.Request(GameDeletePresentRequest.Create(new long[1]), new Action<bool, ServerWebResponse>(this.CallbackDeletePresent), false, false, null, null);
		// The local list is emptied straight away, without waiting for the server reply.
		this.m_sv_present = new SvPresent[0];
		this.SetDeleteMessage();
		this.SetAllRecieveType();
	}
	private void CallbackDeletePresent(bool success, ServerWebResponse response)
	{
	}
	private void OpenAllReceiveDialog()
	{
		if (this.m_currentOpenDialog == null)
		{
			Action<WindowResponse.Reply> yes_action = delegate(WindowResponse.Reply rep)
			{
				if (rep == WindowResponse.Reply.YES)
				{
					this.ReceivePresentRequest();
				}
				// Cleared on any reply, so the button can open a dialog again.
				this.m_currentOpenDialog = null;
			};
			this.m_currentOpenDialog = DialogMessage.Open(DIALOG_KIND.PRESENT_BOX_ALL_RECEIVE, null, yes_action);
		}
	}
	private void OpenAllDeleteDialog()
	{
		if (this.m_currentOpenDialog == null)
		{
			Action<WindowResponse.Reply> yes_action = delegate(WindowResponse.Reply rep)
			{
				if (rep == WindowResponse.Reply.YES)
				{
					this.DeletePresentRequest();
				}
				this.m_currentOpenDialog = null;
			};
			this.m_currentOpenDialog = DialogMessage.Open(DIALOG_KIND.PRESENT_BOX_ALL_DELETE, null, yes_action);
		}
	}
	private void CreatePresentCellList()
	{
		// With nothing to show, the list is never initialised, and the no-present label shown by
		// the caller takes its place.
		if (this.m_sv_present_draw_messages.Count <= 0)
		{
			return;
		}
		// The scroll-in and scroll-out callbacks get the row index into m_sv_present_draw_messages
		// and the Transform of the reused cell.
		this.m_dynamic_list.Initialize(this.m_sv_present_draw_messages.Count, new Action<int, Transform>(this.PresentScrollInEvent), new Action<int, Transform>(this.PresentScrollOutEvent), 0, null);
		this.ResetPostion();
	}
	private void ResetPresentCellList()
	{
		this.m_dynamic_list.Reset(this.m_sv_present_draw_messages.Count, 0);
	}
	private void PresentScrollInEvent(int index, Transform go)
	{
		PresentCell component = go.GetComponent<PresentCell>();
		this.SetPresentCellOne(component, this.m_sv_present_draw_messages[index]);
	}
	private void PresentScrollOutEvent(int index, Transform go)
	{
		PresentCell component = go.GetComponent<PresentCell>();
		// A cell leaving view is disposed before the list reuses it for another row.
		component.Dispose();
	}
}
