/*
 * Renders one pending guild join request as a list row and handles its visit, accept and reject
 * buttons. SetPendingMemberCell stores the member, the owning list and the row index, fills the
 * labels and places a hero icon under m_icon_node. Accept and reject open a
 * GuildPendingMemberDialog bound to this cell and the list, and ClearPendingMemberCell asks the
 * list to delete the row by its stored index.
 */
using System;
using UnityEngine;

public class GuildPendingMemberCell : MonoBehaviour
{
	[SerializeField]
	private UILabel m_user_name;

	[SerializeField]
	private UILabel m_user_level;

	[SerializeField]
	private UILabel m_total_status;

	[SerializeField]
	private UILabel m_comment;

	[SerializeField]
	private UIEventListener m_visit_button;

	[SerializeField]
	private UIEventListener m_accept_button;

	[SerializeField]
	private UIEventListener m_reject_button;

	[SerializeField]
	private GameObject m_icon_node;

	[SerializeField]
	private UIWidget m_bg;

	private SvGuildMember m_user_data;

	private GuildPendingMemberList m_pending_list;

	private GuildPendingMemberDialog m_dialog;

	private HeroIcon m_hero_icon;

	private int m_cell_index;

	private ConnectBase m_Connector = new ConnectBase();

	private void Start()
	{
		// Handlers are bound once when the component starts, separately from the data set on each
		// call to SetPendingMemberCell.
		m_visit_button.onClick = OnClickVisitButton;
		m_accept_button.onClick = OnClickAcceptButton;
		m_reject_button.onClick = OnClickRejectButton;
	}

	public void SetPendingMemberCell(SvGuildMember member, SvGuildMember my_status, GuildPendingMemberList list, int index)
	{
		m_user_data = member;
		m_pending_list = list;
		m_cell_index = index;
		m_user_name.text = m_user_data.user_name;
		m_user_level.text = string.Format(Localization.Get("GUILD_PENDING_CELL_LEVEL"), m_user_data.user_level);
		m_comment.text = m_user_data.comment;
		m_total_status.text = GuildUtil.GetMemberPower(m_user_data).ToString();
		// Each call creates a new hero icon and keeps only the latest one in m_hero_icon, which
		// Dispose destroys.
		m_hero_icon = HeroIcon.Create();
		// The role value given to the icon is fixed at 100 here, and awakening is derived through
		// HeroUtil.IsAwoken.
		m_hero_icon.SetHeroGuild(m_user_data.hero_id, m_user_data.hero_level, m_user_data.hero_rarity, m_user_data.hero_job_level, HeroUtil.IsAwoken((HeroAwakeningTypeDef)m_user_data.hero_awakening_type), 100, HeroUtil.GetEventSpecialPoint(m_user_data.hero_id), HeroUtil.GetEventSpecialExp(m_user_data.hero_id), false);
		m_hero_icon.gameObject.transform.parent = m_icon_node.gameObject.transform;
		m_hero_icon.gameObject.transform.localPosition = Vector3.zero;
		m_hero_icon.gameObject.transform.localScale = Vector3.one;
		m_hero_icon.SetDepth(m_bg);
		// Accept and reject are disabled only when the viewer's status is given and
		// GuildUtil.CanAcceptJoinRequest refuses its role; with null, both stay enabled.
		if (my_status != null && !GuildUtil.CanAcceptJoinRequest(my_status.roll_status))
		{
			m_accept_button.gameObject.GetComponent<UIButton>().isEnabled = false;
			m_reject_button.gameObject.GetComponent<UIButton>().isEnabled = false;
		}
	}

	public void Dispose()
	{
		UnityEngine.Object.Destroy(m_hero_icon.gameObject);
	}

	public void ClearPendingMemberCell()
	{
		m_pending_list.DeletePendingMemberCell(m_cell_index);
	}

	private void OnClickVisitButton(GameObject go)
	{
		FriendUtil.VisitFriend(m_user_data.user_id, m_user_data.user_name, m_user_data.user_level);
	}

	private void OnClickRejectButton(GameObject go)
	{
		m_dialog = GuildPendingMemberDialog.Create(GuildPendingMemberDialog.DialogType.Reject, m_user_data, this, m_pending_list);
	}

	private void OnClickAcceptButton(GameObject go)
	{
		// When the list reports that the guild is full, a short message is shown and no dialog
		// opens; reject has no such check.
		if (m_pending_list.IsFullMember())
		{
			SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("GUILD_JOIN_ACCEPT_FULL_MEMBER"));
		}
		else
		{
			m_dialog = GuildPendingMemberDialog.Create(GuildPendingMemberDialog.DialogType.Accept, m_user_data, this, m_pending_list);
		}
	}
}
