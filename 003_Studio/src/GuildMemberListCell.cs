/*
 * One row in the guild member list, showing rank, profile, hero icon and an optional present
 * button. The present button appears only when CanPresent allows it. A successful send adds guild
 * points locally, records the recipient in the first free slot of sent_user_ids, and calls
 * m_PresentedDelegate. Tapping the row opens the member profile window and passes the closing user
 * id on to m_EditClosedDelegate.
 */
using System.Collections.Generic;

using UnityEngine;
public class GuildMemberListCell : MonoBehaviour
{
	[SerializeField]
	private UILabel m_ranking;
	[SerializeField]
	private GuildMemberProfile m_profile;
	[SerializeField]
	private GameObject m_present_button;
	[SerializeField]
	private Transform m_hero_icon_root;
	[SerializeField]
	private UIEventListener m_button;
	[SerializeField]
	private UISprite m_icon_bg;
	HeroIcon m_hero_icon;

	SvGuildMember m_member;	// 保持してたら楽かなと

	public System.Action m_PresentedDelegate = null;
	public System.Action<int> m_EditClosedDelegate = null;

	private ConnectBase m_Connector = new ConnectBase();

	public SvGuildMember MemberData
	{
		get {   return m_member;    }
	}

	public void Setup(int ranking, SvGuildMember member)
	{
		m_member = member;

		m_ranking.text = ranking.ToString();
		m_profile.Setup(member);
		SetHeroIcon(member);
		SetPresentButton(member);
	}

	public void SetPresentButton(SvGuildMember member )
	{
		// プレゼントの制限
		if( CanPresent( member.user_id ) )
		{
			m_present_button.SetActive(true);
			UIEventListener.Get( m_present_button ).onClick = OnClickPresent;
		}
		else
		{
			m_present_button.SetActive( false );
		}
		// The row tap handler is set whether or not the present button is shown.
		m_button.onClick = OnClickButton;
	}

	/// <summary>
	/// Allows a present only to another member who is not already in sent_user_ids, while at least
	/// one slot is still zero. For [12, 0, 0], member 12 gets false and member 30 gets true. For
	/// [12, 34], everyone gets false because no slot is free.
	/// </summary>
	private bool CanPresent( int member_id )
	{
		if (member_id == Guild.MyGuildMemberData.user_id)
		{
			return false;
		}

		int none_count = 0;
		foreach( int id in Guild.GuildData.sent_user_ids  )
		{
			if( member_id == id )
			{
				return false;
			}
			if( id == 0 )
			{
				++none_count;
			}
		}

		return none_count > 0;
	}

	private void SetHeroIcon(SvGuildMember member)
	{
		// The icon is created once and reused when the cell is set up again for another member.
		if (m_hero_icon == null)
		{
			m_hero_icon = HeroIcon.Create();
			m_hero_icon.transform.parent = m_hero_icon_root;
			m_hero_icon.transform.localPosition = Vector3.zero;
			m_hero_icon.transform.localScale = Vector3.one;
			m_hero_icon.SetDepth( m_icon_bg );
		}

		// An awakening type of 2 is passed as true; any other value is passed as false.
		m_hero_icon.SetHeroGuild(member.hero_id, member.hero_level, member.hero_rarity, member.hero_job_level,
									member.hero_awakening_type == 2, member.roll_status,
									HeroUtil.GetEventSpecialPoint(member.hero_id), HeroUtil.GetEventSpecialExp(member.hero_id), false);
	}

	private void OnClickPresent(GameObject go)
	{
		m_Connector.Request( GameGuildSendPresentRequest.Create(m_member.user_id), ( success, response )=>
			{
				if (success)     // 送信に成功
				{
					SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("GUILD_WINDOW_TOP_SEND_PRESENT"), ColorType.InstMessage_Accept);
					// The member's points and the guild total each grow by the same define value
					// locally, without fetching from the server again.
					Guild.MyGuildMemberData.guild_point += (long)BaseDataManager.GetDefineData(DefineDataType.GUILD_POINT_SEND_PRESENT);
					Guild.GuildData.guild_header.guild_point += (long)BaseDataManager.GetDefineData(DefineDataType.GUILD_POINT_SEND_PRESENT);

					// data refresh
					List<int> temp_user_id_array = new List<int>();
					bool add_flg = false;
					// Replaces only the first zero and keeps the array length. Sending to member
					// 30 with [12, 0, 0] gives [12, 30, 0].
					foreach( int id in Guild.GuildData.sent_user_ids )
					{
						if( id == 0 && add_flg == false )
						{
							temp_user_id_array.Add( m_member.user_id );	//　空き領域の先頭に
							add_flg = true;
						}
						else
						{
							temp_user_id_array.Add( id );
						}
					}
					Guild.GuildData.sent_user_ids = temp_user_id_array.ToArray();
					if (m_PresentedDelegate != null)
					{
						m_PresentedDelegate();
					}						
				}
			}, false, true, Guild.GuildErrorHandler );
	}

	private void OnClickButton(GameObject go)
	{	
		GuildMemberProfileWindow.Open( m_member, EditClosed );
	}

	private void EditClosed( int change_user_id )
	{
		if( m_EditClosedDelegate != null )
		{
			m_EditClosedDelegate( change_user_id );
		}
	}
}
