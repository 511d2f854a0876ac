/*
 * Shows the guild's members in a recycling scroll view with guild totals above it. SetMemberList
 * wraps each Guild.GuildData.guild_member entry in a MemberListCell, fills the totals and starts
 * SetList. SetList initialises the scroll and builds the sort buttons one frame later. The order
 * of m_members is the scroll index, and a row's view cell is bound on scroll-in and cleared on
 * scroll-out. Ranks count members with a strictly higher value, so tied members share a rank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using League;

public class GuildTopMemberList : MonoBehaviour
{
    [SerializeField] private UIDynamicContent m_dynamic_scroll;
    [SerializeField] private GuildMemberSortButton m_sort_button;
    [SerializeField] private UICustomLabel m_total_contribution;
    [SerializeField] private UICustomLabel m_member_count;
    [SerializeField] private UICustomLabel m_total_power;
    [SerializeField] private UICustomLabel m_total_guild_chain_point;

    /// <summary>
    /// Row models in display order; cell is non-null only while the row's view is on screen.
    /// </summary>
    public List<MemberListCell> m_members;
    /// <summary>
    /// -1 before any sort is chosen. SetList resets it to -1, so the first selection, including
    /// index 0, differs and passes the check in onSortChange.
    /// </summary>
    public int m_sort_condition = -1;
    public SortListGuildMember m_sort_list;

    /// <summary>
    /// Invoked with the changed user's id when a cell's edit view closes.
    /// </summary>
    public System.Action<int> m_EditClosed;

    public GuildMemberSortButton MemberSortButton { get { return m_sort_button; } }

    public class MemberListCell
    {
        public System.Action<MemberListCell> eventClicked;
        public SvGuildMember MemberData;
        public GuildMemberListCell cell;
    }

    public void SetMemberList()
    {
        m_members = new List<MemberListCell>();
        foreach (var data in Guild.GuildData.guild_member)
        {
            var cell = new MemberListCell();
            cell.MemberData = data;
            m_members.Add(cell);
        }
        SetInfo();
        m_sort_list = new SortListGuildMember();
        StartCoroutine(SetList());
    }

    IEnumerator SetList()
    {
        m_sort_condition = -1;
        m_dynamic_scroll.Initialize(m_members.Count, ScrollInEvent, ScrollOutEvent);
        yield return null;
        // Button i is labelled with the i-th name of GuildMemberSortCondition, and that index
        // reaches GetRanking cast straight to the enum.
        m_sort_button.CreateSortList(onSortChange, System.Enum.GetNames(typeof(SortListGuildMember.GuildMemberSortCondition)), 0);
    }

    void SetInfo()
    {
        SetContribution();
        SetMember();
        SetPower();
        SetGuildChainPoint();
    }

    void SetContribution()
    {
        // The sum of term_guild_point is kept in a long.
        long total = 0;
        foreach(var mem in Guild.GuildData.guild_member)
        {
            total += mem.term_guild_point;
        }
        string totalStr = string.Format(Localization.Get("GUILD_WINDOW_TOP_TOTAL_CONTRIBUTION"), SimFunc.GetResourcesStr(total));
        m_total_contribution.SetTagText(totalStr);
    }

    void SetMember()
    {
        string memberStr = string.Format(Localization.Get("GUILD_WINDOW_TOP_MEMBER_COUNT"), Guild.GuildData.guild_header.member_num, Guild.GuildData.guild_header.max_member_num);
        m_member_count.SetTagText(memberStr);
    }

    void SetPower()
    {
        int power = GuildUtil.GetGuildPower(Guild.GuildData.guild_member);
        string str = string.Empty;
        // A total power of zero or less leaves the label empty.
        if (power > 0)
        {
            str = string.Format(Localization.Get("GUILD_WINDOW_TOP_TOTAL_POWER"), SimFunc.GetResourcesStr(power));
        }
        m_total_power.SetTagText(str);
    }

    void SetGuildChainPoint()
    {
        string str = string.Empty;
        SvCampaignData campaign;
        // Guild chain points are shown only while a GUILD_CHAIN campaign is running; otherwise the
        // label is blank.
        if (CampaignUtil.HasCampaign(out campaign, CampaignTypeDef.GUILD_CHAIN))
        {
            var point = Guild.GuildData.guild_header.guild_chain_point;
            str = string.Format(Localization.Get("GUILD_WINDOW_TOP_TOTAL_GUILD_CHAIN_POINT"), SimFunc.GetResourcesStr(point));
        }
        m_total_guild_chain_point.SetTagText(str);
    }

    // スクロールイベント
    void ScrollInEvent(int index, Transform parent)
    {
        // Cleared first so that a parent without a GuildMemberListCell leaves the row unbound. The
        // component is read from the parent itself, and only after it has at least one child.
        m_members[index].cell = null;

        if (parent.childCount > 0)
        {
            var cell = parent.GetComponent<GuildMemberListCell>();
            if (cell != null)
            {
                int ranking = GetRanking(m_sort_condition, m_members[index].MemberData);
                cell.Setup(ranking, m_members[index].MemberData);
                m_members[index].cell = cell;

                cell.m_PresentedDelegate = OnPresented;
                cell.m_EditClosedDelegate = OnEditClosed;
            }
        }
    }

    void OnPresented()
    {
        // Refreshes the present button on every visible cell, so rows that stay on screen reflect
        // a gift sent from any one of them.
        foreach (var member in m_members)
        {
            if (member.cell != null)
            {
                member.cell.SetPresentButton(member.MemberData);
            }
        }
    }

    void OnEditClosed(int change_user_id)
    {
        if (m_EditClosed != null)
            m_EditClosed(change_user_id);
    }

    // スクロールアウト
    void ScrollOutEvent(int index, Transform parent)
    {
        m_members[index].cell = null;
    }

    /// <summary>
    /// Rank is 1 plus the number of members strictly ahead under the given condition. With
    /// contribution points 80, 80, 50, 30, both 80s rank 1, 50 ranks 3 and 30 ranks 4. A null
    /// member or an unlisted condition returns 1. Power compares the sum hero_power + ship_power.
    /// </summary>
    public int GetRanking(int sort_condition, SvGuildMember member)
    {
        int result = 1;

        if (member != null)
        {
            switch ((SortListGuildMember.GuildMemberSortCondition)sort_condition)
            {
                case SortListGuildMember.GuildMemberSortCondition.GUILD_MEMBER_SORT_CONTRIBUTION:
                    foreach (var mem in Guild.GuildData.guild_member)
                    {
                        if (mem.term_guild_point > member.term_guild_point)
                        {
                            result++;
                        }
                    }
                    break;
                case SortListGuildMember.GuildMemberSortCondition.GUILD_MEMBER_SORT_POWER:
                    foreach (var mem in Guild.GuildData.guild_member)
                    {
                        if (mem.hero_power + mem.ship_power > member.hero_power + member.ship_power)
                        {
                            result++;
                        }
                    }
                    break;
                case SortListGuildMember.GuildMemberSortCondition.GUILD_MEMBER_SORT_LEVEL:
                    foreach (var mem in Guild.GuildData.guild_member)
                    {
                        if (mem.user_level > member.user_level)
                        {
                            result++;
                        }
                    }
                    break;
                case SortListGuildMember.GuildMemberSortCondition.GUILD_MEMBER_SORT_CHAIN:
                    foreach (var mem in Guild.GuildData.guild_member)
                    {
                        if (mem.guild_chain_point > member.guild_chain_point)
                        {
                            result++;
                        }
                    }
                    break;
                case SortListGuildMember.GuildMemberSortCondition.GUILD_MEMBER_SORT_LEAGUE_RANK_PVP:
                    foreach (var mem in Guild.GuildData.guild_member)
                    {
                        if (mem.pvp.HigherRankThan(member.pvp))
                        {
                            result++;
                        }
                    }
                    break;
                case SortListGuildMember.GuildMemberSortCondition.GUILD_MEMBER_SORT_LEAGUE_RANK_GA:
                    foreach (var mem in Guild.GuildData.guild_member)
                    {
                        if (mem.ga.HigherRankThan(member.ga))
                        {
                            result++;
                        }
                    }
                    break;
            }
        }

        return result;
    }

    void onSortChange(int i)
    {
        if (i != m_sort_condition)
        {
            Sort(i);
        }
    }

    public void Sort(int sort_value)
    {
        m_sort_condition = sort_value;
        m_sort_list.Sort(sort_value);
        // The list is sorted using the comparer from SortListGuildMember after that object has
        // been set to the same condition. The scroll is then reset so every visible row is bound
        // again in the new order.
        m_members.Sort((a, b) => m_sort_list.CompareFunc(a.MemberData, b.MemberData));
        m_dynamic_scroll.Reset(m_members.Count);
    }

    // member編集から戻ってきた時の表示更新処理
    public void UpdateCellInfo(int update_user_id)
    {
        // ギルドのメンバーかチェック 抜けてたら再取得処理
        bool is_member = false;
        // Checks the refreshed Guild data to see whether the edited user is still in the guild.
        foreach (var mem in Guild.GuildData.guild_member)
        {
            if (mem.user_id == update_user_id)
            {
                is_member = true;
                break;
            }
        }

        if (is_member)
        {
            // Only a row whose view is on screen is set up again, with a fresh rank; off-screen
            // rows get the new data on their next scroll-in.
            foreach (var mem in m_members)
            {
                if (mem.MemberData.user_id == update_user_id && mem.cell != null)
                {
                    int ranking = GetRanking(m_sort_condition, mem.MemberData);
                    mem.cell.Setup(ranking, mem.MemberData);
                }
            }

            // 表示も更新
            SetInfo();
        }
        else
        {
            // The header count is lowered locally before the whole list is rebuilt from
            // Guild.GuildData.
            --Guild.GuildData.guild_header.member_num;
            SetMemberList();
        }
    }
}
