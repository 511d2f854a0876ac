/*
 * Lists the guild search results in a recycled scroll list and shows the selected guild's comment
 * beside it. Setup resets the selection to the first result, shows the count and the not-found
 * label, and checks once whether the player may send join requests. Cells read that flag and call
 * SelectResult when tapped, which clears the frames of all built cells, stores the index on the
 * shared GuildSearch and updates the comment. Reflesh simply reruns Setup.
 */
using System;
using UnityEngine;

public class GuildSearchResult : GuildSearchState
{
	[SerializeField]
	private UIScrollView m_scroll_view_comment;

	[SerializeField]
	private UILabel m_label_comment;

	[SerializeField]
	private UILabel m_label_result_count;

	[SerializeField]
	private UIButton m_button_back;

	[SerializeField]
	private UIDynamicContent m_guild_serach_list;

	[SerializeField]
	private UIScrollView m_scroll_view_guild_serach_list;

	[SerializeField]
	private UILabel m_label_not_found;

	/// <summary>
	/// When set, every cell built here has its request button hidden, whatever its guild status.
	/// </summary>
	[SerializeField]
	private bool m_ignore_request_button;

	private bool m_can_join_request;

	public bool CanJoinRequest
	{
		get
		{
			return this.m_can_join_request;
		}
	}

	public override void Setup()
	{
		this.GuildSearch.SelectResultIndex = 0;
		this.m_label_result_count.text = string.Format(Localization.Get("GUILD_SEARCH_RESULT_COUNT"), this.GuildSearch.Results.Length);
		// Cached until the next Setup; cells read it through CanJoinRequest.
		this.m_can_join_request = GuildUtil.CanGuildCreateLevel();
		// Cells are set up and disposed by the scroll-in and scroll-out callbacks as they enter
		// and leave view.
		this.m_guild_serach_list.Initialize(this.GuildSearch.Results.Length, new Action<int, Transform>(this.GuildSearchResultScrollInEvent), new Action<int, Transform>(this.GuildSearchResultScrollOutEvent), 0, null);
		this.m_label_not_found.gameObject.SetActive(this.GuildSearch.Results.Length < 1);
		// With no results there is no index 0, so the comment is blanked instead.
		if (this.GuildSearch.Results.Length > 0)
		{
			this.SetComment(this.GuildSearch.Results[this.GuildSearch.SelectResultIndex].guild_profile.comment);
		}
		else
		{
			this.SetComment(string.Empty);
		}
		// Scrolling is turned off when the list fits without it.
		this.m_scroll_view_guild_serach_list.enabled = this.m_guild_serach_list.CanScroll();
	}

	public override void Reflesh()
	{
		this.Setup();
	}

	public void SelectResult(int index)
	{
		// Only cells currently built are cleared; cells scrolled in later take their frame from
		// SelectResultIndex in the scroll-in callback.
		UIDynamicContent.Child[] children = this.m_guild_serach_list.GetChildren().ToArray();
		for (int i = 0; i < children.Length; i++)
		{
			UIDynamicContent.Child child = children[i];
			GuildSearchResultCell component = child.transform.GetComponent<GuildSearchResultCell>();
			if (component)
			{
				component.SetFrameActive(false);
			}
		}
		this.GuildSearch.SelectResultIndex = index;
		this.SetComment(this.GuildSearch.Results[index].guild_profile.comment);
	}

	private void Awake()
	{
		this.SetComment(string.Empty);
		UIEventListener.Get(this.m_button_back.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickBack);
	}

	private void SetComment(string comment)
	{
		this.m_label_comment.text = comment;
		// Resetting the scroll view makes each new comment start at the top.
		this.m_scroll_view_comment.ResetPosition();
	}

	private void OnClickBack(GameObject obj)
	{
		SeManager.PlaySelect();
		base.BackState(false);
	}

	private void GuildSearchResultScrollInEvent(int index, Transform go)
	{
		GuildSearchResultCell component = go.GetComponent<GuildSearchResultCell>();
		component.Setup(this, this.GuildSearch.Results[index], index, this.GuildSearch.SelectResultIndex == index);
		if (this.m_ignore_request_button)
		{
			component.SetRequestButtonActive(false);
		}
	}

	private void GuildSearchResultScrollOutEvent(int index, Transform go)
	{
		GuildSearchResultCell component = go.GetComponent<GuildSearchResultCell>();
		// Clearing the frame keeps a reused cell from carrying the old highlight.
		component.Dispose();
	}
}
