/*
 * Shows one guild search result with a selection frame and a request button whose visibility
 * follows the result's guild_status. Setup binds the cell to its parent list and index; tapping
 * the cell makes the parent select that index and then lights this cell's frame. Tapping request
 * does the same, then moves to the next state or opens a cannot-join dialog.
 */
using UnityEngine;

public class GuildSearchResultCell : MonoBehaviour
{
	[SerializeField]
	private GuildProfile m_guild_profile;

	[SerializeField]
	private GameObject m_frame;

	[SerializeField]
	private UIEventListener m_listener;

	[SerializeField]
	private UIButton m_button_request;

	[SerializeField]
	private GameObject m_obj_none;

	[SerializeField]
	private UILabel m_label_none;

	private GuildSearchResult m_root;

	private SvGuildSearchResult m_result;

	private int m_index;

	private void Awake()
	{
		// Button and listener are optional in the prefab, so handlers are attached only when
		// present.
		if (this.m_button_request)
		{
			UIEventListener.Get(this.m_button_request.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRequest);
		}
		if (this.m_listener)
		{
			this.m_listener.onClick = new UIEventListener.VoidDelegate(this.OnClickCell);
		}
	}

	public void SetFrameActive(bool is_active)
	{
		if (this.m_frame)
		{
			this.m_frame.SetActive(is_active);
		}
	}

	/// <summary>
	/// GuildSearchJoinRequest passes a null root and index -1 to show one result.
	/// </summary>
	public void Setup(GuildSearchResult root, SvGuildSearchResult result, int index, bool is_frame_avtive)
	{
		this.m_root = root;
		this.m_result = result;
		this.m_index = index;
		this.m_guild_profile.SetGuildSearchResult(result);
		this.SetButtonByGuildStatus(result.guild_status);
		this.SetFrameActive(is_frame_avtive);
	}

	public void Dispose()
	{
		this.SetFrameActive(false);
	}

	public void SetRequestButtonActive(bool is_active)
	{
		this.m_button_request.gameObject.SetActive(is_active);
	}

	private void SetButtonByGuildStatus(int status)
	{
		// Both objects must exist; otherwise the status is ignored.
		if (this.m_button_request == null)
		{
			return;
		}
		if (this.m_obj_none == null)
		{
			return;
		}
		// 0 offers the request button, 1 hides both, 2 shows the requested label; other values
		// leave the objects unchanged.
		switch (status)
		{
		case 0:
			this.m_button_request.gameObject.SetActive(true);
			this.m_obj_none.gameObject.SetActive(false);
			break;
		case 1:
			this.m_button_request.gameObject.SetActive(false);
			this.m_obj_none.gameObject.SetActive(false);
			break;
		case 2:
			this.m_button_request.gameObject.SetActive(false);
			this.m_obj_none.gameObject.SetActive(true);
			this.m_label_none.text = Localization.Get("GUILD_SEARCH_RESULT_REQUESTED");
			break;
		}
	}

	private void OnClickRequest(GameObject obj)
	{
		SeManager.PlaySelect();
		// Selecting first stores this result's index, so the next state works with this guild.
		this.OnClickCell(obj);
		if (this.m_root.CanJoinRequest)
		{
			this.m_root.NextState();
		}
		else
		{
			DialogMessage.Open(DIALOG_KIND.GUILD_CAN_NOT_JOIN_REQUEST, null, null);
		}
	}

	private void OnClickCell(GameObject obj)
	{
		this.m_root.SelectResult(this.m_index);
		// Lit after SelectResult has cleared every built frame, so only this one stays on.
		this.SetFrameActive(true);
	}
}
