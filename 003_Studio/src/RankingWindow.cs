/*
 * Drives a four-tab ranking screen for player and guild rankings. Load builds the list of rankings
 * open now and wires the tabs and the ranking selector. OnRankingChange fetches a ranking's data
 * from the server once and stores it by ranking ID, and Setup rebuilds the tabs from that stored
 * data. Each tab's list is built on first view after each Setup, guarded by a per-tab flag. Scroll
 * callbacks set up and dispose row cells and, for stretch rankings, register them in the per-list
 * StrechCellCache; PvPPartyCache holds chunked user IDs and fetched party data.
 */
using System;
using System.Collections.Generic;
using LinqWrapper;
using UnityEngine;

public partial class RankingWindow : MonoBehaviour, IClosable
{
    /// <summary>
    /// Parent node for the fixed row that shows the user's own entry under the total ranking list.
    /// </summary>
    [SerializeField]
    private Transform m_player_node_total_ranking;

    /// <summary>
    /// Parent node for the own-entry row under the previous-period list.
    /// </summary>
    [SerializeField]
    private Transform m_player_node_prev_rankking;

    [SerializeField]
    private UIDynamicContent m_total_ranking_list;

    [SerializeField]
    private UIDynamicContent m_player_ranking_list;

    [SerializeField]
    private UIDynamicContent m_prev_ranking_list;

    [SerializeField]
    private RankingSortButton m_sort_button;

    /// <summary>
    /// The tab window on the same GameObject; it is set in Load, so no method that uses it may run
    /// before Load.
    /// </summary>
    private RankingTabListWindow m_window;

    private GameObject m_reward_cell_prefab;

    private RankingRewardInfo m_reward_info;

    private RankingCell m_player_cell_total_ranking;

    private RankingCell m_player_cell_prev_ranking;

    /// <summary>
    /// Per-tab build flags: Setup clears all four, and each Create method sets its own once it has
    /// built its tab.
    /// </summary>
    private bool m_total_rank_initialized;

    private bool m_player_rank_initialized;

    private bool m_reward_initialized;

    private bool m_prev_rank_initialized;

    /// <summary>
    /// Rankings open when Load ran, with player rankings first and then guild rankings;
    /// m_select_ranking_index indexes this list.
    /// </summary>
    private List<SelectRakingData> m_select_ranking_list;

    /// <summary>
    /// Server responses keyed by ranking ID; an entry is added only after a successful fetch, and
    /// selecting that ranking again reuses it without a new request.
    /// </summary>
    private Dictionary<int, GameGetUserRankingResponse> m_player_ranking_datas;

    private Dictionary<int, GameGetGuildRankingResponse> m_guild_ranking_datas;

    private int m_select_ranking_index;

    /// <summary>
    /// Tab to show on the next Setup; Setup resets it to 0 after using it.
    /// </summary>
    private int m_selected_toggle_index;

    /// <summary>
    /// One stretch-cell cache per scroll list, indexed by the tab window's SelectListIndex.
    /// </summary>
    private StrechCellCache[] m_strech_cell_caches;

    private PvPPartyCache m_pvp_party_cache;

    /// <summary>
    /// One connection carries every request here; OnClose aborts it while a request is still
    /// running.
    /// </summary>
    private ConnectBase m_Connector = new ConnectBase();

    public Action eventClose;

    public Action eventVisitFriend;

    /// <summary>
    /// These accessors index the stored response by the selected ranking ID. They throw
    /// KeyNotFoundException until that ranking's data has been fetched, so callers check
    /// HasRankingData first.
    /// </summary>
    private SvRankingPlayer[] TopPlayers
    {
        get
        {
            return m_player_ranking_datas[SelectRankingID].top_players;
        }
    }

    private SvRankingPlayer[] NearPlayers
    {
        get
        {
            return m_player_ranking_datas[SelectRankingID].near_players;
        }
    }

    private SvRankingPlayer[] PrevPayers
    {
        get
        {
            return m_player_ranking_datas[SelectRankingID].pre_top_players;
        }
    }

    private SvRankingGuild[] TopGuilds
    {
        get
        {
            return m_guild_ranking_datas[SelectRankingID].top_guilds;
        }
    }

    private SvRankingGuild[] NearGuilds
    {
        get
        {
            return m_guild_ranking_datas[SelectRankingID].near_guilds;
        }
    }

    private SvRankingGuild[] PrevGuilds
    {
        get
        {
            return m_guild_ranking_datas[SelectRankingID].pre_top_guilds;
        }
    }

    /// <summary>
    /// Reads the guild or the player response, depending on the kind of the selected ranking.
    /// </summary>
    private long RankingEndTime
    {
        get
        {
            if (IsGuildRanking)
            {
                return m_guild_ranking_datas[SelectRankingID].end_time;
            }
            return m_player_ranking_datas[SelectRankingID].end_time;
        }
    }

    private long StartRewardTime
    {
        get
        {
            if (IsGuildRanking)
            {
                return m_guild_ranking_datas[SelectRankingID].start_reward_time;
            }
            return m_player_ranking_datas[SelectRankingID].start_reward_time;
        }
    }

    private long EndRewardTime
    {
        get
        {
            if (IsGuildRanking)
            {
                return m_guild_ranking_datas[SelectRankingID].end_reward_time;
            }
            return m_player_ranking_datas[SelectRankingID].end_reward_time;
        }
    }

    private SvRankingReward[] Rewards
    {
        get
        {
            if (IsGuildRanking)
            {
                return m_guild_ranking_datas[SelectRankingID].reward_guilds;
            }
            return m_player_ranking_datas[SelectRankingID].reward_list;
        }
    }

    /// <summary>
    /// All the Select properties, IsGuildRanking and UseStrechCell read the entry at
    /// m_select_ranking_index.
    /// </summary>
    private SelectRakingData SelectRankingData
    {
        get
        {
            return m_select_ranking_list[m_select_ranking_index];
        }
    }

    public int SelectRankingID
    {
        get
        {
            return SelectRankingData.ID;
        }
    }

    public int SelectRankingType
    {
        get
        {
            return SelectRankingData.CtType;
        }
    }

    public string SelectRankingName
    {
        get
        {
            return SelectRankingData.Name;
        }
    }

    public bool IsGuildRanking
    {
        get
        {
            return SelectRankingData.IsGuild;
        }
    }

    public bool UseStrechCell
    {
        get
        {
            return SelectRankingData.UseStrech;
        }
    }

    public int SelectTabIndex
    {
        get
        {
            return m_window.GetSelectedToggleIndex();
        }
    }

    /// <summary>
    /// True only when the user, or the user's guild for guild rankings, appears in the near list; a
    /// null near list counts as not entered.
    /// </summary>
    public bool IsEntryRanking
    {
        get
        {
            int num = -1;
            if (IsGuildRanking)
            {
                if (NearGuilds != null)
                {
                    num = Array.FindIndex(NearGuilds, (SvRankingGuild a) => a.guild_id == UserDataManager.GuildID);
                }
            }
            else if (NearPlayers != null)
            {
                num = Array.FindIndex(NearPlayers, (SvRankingPlayer a) => a.user_id == UserDataManager.UserID);
            }
            return num >= 0;
        }
    }

    public PvPPartyCache PartyCache
    {
        get
        {
            return m_pvp_party_cache;
        }
    }

    /// <summary>
    /// Reads and writes the open row of the stretch cache for the list now shown.
    /// </summary>
    public int OpenStrechCellIndex
    {
        get
        {
            return m_strech_cell_caches[m_window.SelectListIndex].OpenCellIndex;
        }
        set
        {
            m_strech_cell_caches[m_window.SelectListIndex].OpenCellIndex = value;
        }
    }

    /// <summary>
    /// Gives the user's own entry from the near list when it is there, otherwise a placeholder with
    /// rank -1 built from local user data.
    /// </summary>
    private SvRankingPlayer CurrentMyRankData
    {
        get
        {
            if (IsEntryRanking)
            {
                int num = Array.FindIndex(NearPlayers, (SvRankingPlayer a) => a.user_id == UserDataManager.UserID);
                return NearPlayers[num];
            }
            return GetNotEntryPlayerData();
        }
    }

    /// <summary>
    /// Guild counterpart: the guild's own near-list entry, else the result of GetNotEntryGuildData.
    /// </summary>
    private SvRankingGuild CurrentMyGuildRankData
    {
        get
        {
            if (IsEntryRanking)
            {
                int num = Array.FindIndex(NearGuilds, (SvRankingGuild a) => a.guild_id == UserDataManager.GuildID);
                return NearGuilds[num];
            }
            return GetNotEntryGuildData();
        }
    }

    /// <summary>
    /// The server's previous-period entry is used only if it belongs to the current user; a null
    /// entry or another user's entry gives the rank -1 placeholder.
    /// </summary>
    private SvRankingPlayer PreMyRankData
    {
        get
        {
            SvRankingPlayer svRankingPlayer = m_player_ranking_datas[SelectRankingID].pre_my_rank;
            if (svRankingPlayer == null || svRankingPlayer.user_id != UserDataManager.UserID)
            {
                svRankingPlayer = GetNotEntryPlayerData();
            }
            return svRankingPlayer;
        }
    }

    /// <summary>
    /// Guild counterpart: the previous-period entry is kept only if it matches the user's guild ID,
    /// else GetNotEntryGuildData decides.
    /// </summary>
    private SvRankingGuild PreMyGuildRankData
    {
        get
        {
            SvRankingGuild svRankingGuild = m_guild_ranking_datas[SelectRankingID].pre_my_rank;
            if (svRankingGuild == null || svRankingGuild.guild_id != UserDataManager.GuildID)
            {
                svRankingGuild = GetNotEntryGuildData();
            }
            return svRankingGuild;
        }
    }

    /// <summary>
    /// A null reward list and an empty one both count as no rewards, which disables the reward tab
    /// in Setup.
    /// </summary>
    private bool ExistRewardRanking
    {
        get
        {
            if (Rewards == null)
            {
                return false;
            }
            return Rewards.Length > 0;
        }
    }

    /// <summary>
    /// No previous-period rows, whether null or empty, disables tab 3 in Setup.
    /// </summary>
    private bool ExistPrevRankingData
    {
        get
        {
            if (IsGuildRanking)
            {
                if (PrevGuilds == null)
                {
                    return false;
                }
                return PrevGuilds.Length > 0;
            }
            if (PrevPayers == null)
            {
                return false;
            }
            return PrevPayers.Length > 0;
        }
    }

    /// <summary>
    /// Creates the tab window prefab, takes the RankingWindow on the same GameObject, loads it with
    /// the guild type left as NONE, then shows and opens it.
    /// </summary>
    public static RankingWindow OpenPlayerRanking(RankingCountTypeDef start_ranking_type = RankingCountTypeDef.NONE, int start_toggle_index = 0)
    {
        RankingTabListWindow rankingTabListWindow = (RankingTabListWindow)FullWindowBase.CreateContentAndFullWindow("Assets/Resources/Prefabs/Interfaces/Sim/ranking_tab_list.prefab");
        rankingTabListWindow.SetDelegate();
        RankingWindow component = rankingTabListWindow.gameObject.GetComponent<RankingWindow>();
        component.Load(start_ranking_type, GuildRankingCountTypeDef.NONE, start_toggle_index);
        component.SetActive(true);
        component.Open();
        return component;
    }

    /// <summary>
    /// Same steps as OpenPlayerRanking, but the player type is left as NONE and the guild type is
    /// the requested start.
    /// </summary>
    public static RankingWindow OpenGuildRanking(GuildRankingCountTypeDef start_ranking_type = GuildRankingCountTypeDef.NONE, int start_toggle_index = 0)
    {
        RankingTabListWindow rankingTabListWindow = (RankingTabListWindow)FullWindowBase.CreateContentAndFullWindow("Assets/Resources/Prefabs/Interfaces/Sim/ranking_tab_list.prefab");
        rankingTabListWindow.SetDelegate();
        RankingWindow component = rankingTabListWindow.gameObject.GetComponent<RankingWindow>();
        component.Load(RankingCountTypeDef.NONE, start_ranking_type, start_toggle_index);
        component.SetActive(true);
        component.Open();
        return component;
    }

    public void Load(RankingCountTypeDef start_player_ct_type, GuildRankingCountTypeDef start_guild_ct_type, int start_toggle_index)
    {
        // The selectable list comes from the base data's player and guild ranking tables, keeping
        // only rankings open now.
        m_select_ranking_list = GetSelectRankingList(BaseDataManager.GetBaseData().rankingList, BaseDataManager.GetBaseData().guildRankingList);
        // A player type above -1 is checked before a guild type; each search matches both kind and
        // ct type. FindIndex returns -1 when nothing matches, and the check below turns that into
        // 0, so the first ranking is selected.
        if ((int)start_player_ct_type > -1)
        {
            m_select_ranking_index = m_select_ranking_list.FindIndex((SelectRakingData data) => !data.IsGuild && data.CtType == (int)start_player_ct_type);
        }
        else if ((int)start_guild_ct_type > -1)
        {
            m_select_ranking_index = m_select_ranking_list.FindIndex((SelectRakingData data) => data.IsGuild && data.CtType == (int)start_guild_ct_type);
        }
        if (m_select_ranking_index < 0)
        {
            m_select_ranking_index = 0;
        }
        // Indices of 4 or more are ignored, leaving the stored tab unchanged.
        if (start_toggle_index < 4)
        {
            m_selected_toggle_index = start_toggle_index;
        }
        m_window = GetComponent<RankingTabListWindow>();
        RankingTabListWindow window = m_window;
        // Delegate.Combine appends OnOpen and OnClose, so handlers already on the window's
        // delegates are kept.
        window.OpenedDelegate = (Action)Delegate.Combine(window.OpenedDelegate, new Action(OnOpen));
        RankingTabListWindow window2 = m_window;
        window2.ClosedDelegate = (Action)Delegate.Combine(window2.ClosedDelegate, new Action(OnClose));
        m_window.SelectToggle(start_toggle_index);
        m_window.SetToggleText(0, Localization.Get("RANKING_TAB_TOTAL_RANKING"));
        m_window.SetToggleText(1, Localization.Get("RANKING_TAB_PLAYER_RANKING"));
        m_window.SetToggleText(2, Localization.Get("RANKING_TAB_RANKING_REWARD"));
        m_window.SetToggleText(3, Localization.Get("RANKING_TAB_RANKING_PREV"));
        // Toggle indices map to handlers in TabType order: total, near, reward, previous.
        m_window.SetToggleChangeEvent(0, OnClickTotalRanking);
        m_window.SetToggleChangeEvent(1, OnClickNearPlayerRanking);
        m_window.SetToggleChangeEvent(2, OnClickReward);
        m_window.SetToggleChangeEvent(0, OnClickTotalRanking);
        m_window.SetToggleChangeEvent(3, OnClickPrevRanking);
        m_window.HideCenterLabel();
        // The reward tab's root, index 2, carries the RankingRewardInfo whose labels
        // CreateRewardInfoCell fills.
        m_reward_info = m_window.m_root_list[2].GetComponent<RankingRewardInfo>();
        m_guild_ranking_datas = new Dictionary<int, GameGetGuildRankingResponse>();
        m_player_ranking_datas = new Dictionary<int, GameGetUserRankingResponse>();
        // Four stretch caches, one for each scroll list.
        m_strech_cell_caches = new StrechCellCache[4];
        for (int i = 0; i < 4; i++)
        {
            m_strech_cell_caches[i] = new StrechCellCache();
        }
        // The chunk size for party requests comes from define data, floored; a value below 1, such
        // as 0.5 floored to 0, falls back to 10.
        int num = Mathf.FloorToInt(BaseDataManager.GetDefineData(DefineDataType.PVP_PARTY_GET_NUM));
        num = ((num < 1) ? 10 : num);
        // Four blocks, one per tab index.
        m_pvp_party_cache = new PvPPartyCache(4, num);
        // The sort button gets CanRankingChange as its CanSortChange check, OpenEndRankingDialog
        // as its SortChangeError handler and OnRankingChange as its change callback. Its labels
        // are the ranking names in m_select_ranking_list order, so a button index is a list index.
        m_sort_button.CanSortChange = CanRankingChange;
        m_sort_button.SortChangeError = OpenEndRankingDialog;
        string[] button_labels = Linq.ToArray<string>(Linq.Select<SelectRakingData, string>(m_select_ranking_list, (SelectRakingData data) => data.Name));
        m_sort_button.CreateSortList(OnRankingChange, button_labels, m_select_ranking_index);
    }

    public void SetActive(bool is_active)
    {
        m_window.m_full_window.gameObject.SetActive(is_active);
    }

    public void Open()
    {
        SetActive(true);
        m_window.Open();
    }

    /// <summary>
    /// Puts a UIPanel on go add_depth above the current scroll view's panel; for example, a scroll
    /// panel at depth 5 and add_depth 2 give 7. Objects without a UIPanel are left as they are.
    /// </summary>
    public void SetDepth(GameObject go, int add_depth)
    {
        UIPanel component = go.GetComponent<UIPanel>();
        if ((bool)component)
        {
            component.depth = m_window.CurrentScrollView.panel.depth + add_depth;
        }
    }

    private void OnOpen()
    {
    }

    /// <summary>
    /// Registered on ClosedDelegate in Load: aborts any running request, closes the sort button,
    /// destroys the full window's GameObject and then raises eventClose.
    /// </summary>
    private void OnClose()
    {
        if (m_Connector.IsConnecting)
        {
            m_Connector.Abort();
        }
        m_sort_button.Close();
        UIManager.DestroyUIObject(m_window.m_full_window.gameObject);
        if (eventClose != null)
        {
            eventClose();
        }
    }

    public void Close()
    {
        m_window.Close();
    }

    /// <summary>
    /// Tab handlers act only when their toggle becomes selected: each hides the empty-list label,
    /// switches to its scroll list and builds it if it has not been built since the last Setup.
    /// </summary>
    private void OnClickTotalRanking(bool is_selected)
    {
        if (is_selected)
        {
            m_window.HideCenterLabel();
            m_window.ChangeScrollList(0);
            CreateTotalRankingCell();
        }
    }

    private void OnClickNearPlayerRanking(bool is_selected)
    {
        if (is_selected)
        {
            m_window.HideCenterLabel();
            m_window.ChangeScrollList(1);
            CreatePlayerRankingCell();
        }
    }

    private void OnClickReward(bool is_selected)
    {
        if (is_selected)
        {
            m_window.HideCenterLabel();
            m_window.ChangeScrollList(2);
            CreateRewardInfoCell();
        }
    }

    private void OnClickPrevRanking(bool is_selected)
    {
        if (is_selected)
        {
            m_window.HideCenterLabel();
            m_window.ChangeScrollList(3);
            CreatePrevRankingCell();
        }
    }

    /// <summary>
    /// Player rankings go in before guild rankings. Player ct_type 0 is left out while LEAGUE_PVP
    /// is enabled, and ct_type 5 while LEAGUE_GA is enabled; every other ranking is kept only if it
    /// is open now.
    /// </summary>
    private List<SelectRakingData> GetSelectRankingList(SvRankingData[] rank_datas, SvRankingData[] guild_rank_datas)
    {
        List<SelectRakingData> list = new List<SelectRakingData>();
        foreach (SvRankingData svRankingData in rank_datas)
        {
            if (svRankingData.ct_type == 0 && GameFunction.IsEnabled(GameFunction.EnableType.LEAGUE_PVP))
            {
                continue;
            }
            if (svRankingData.ct_type == 5 && GameFunction.IsEnabled(GameFunction.EnableType.LEAGUE_GA))
            {
                continue;
            }
            if (IsOpenedRanking(svRankingData.start, svRankingData.end))
            {
                list.Add(new SelectRakingData(svRankingData, is_guild: false));
            }
        }
        SvRankingData[] array = guild_rank_datas;
        foreach (SvRankingData rank_data in array)
        {
            if (IsOpenedRanking(rank_data.start, rank_data.end))
            {
                list.Add(new SelectRakingData(rank_data, is_guild: true));
            }
        }
        return list;
    }

    /// <summary>
    /// Open means start &lt;= now &lt; end, with both read as UTC; a ranking whose end equals now
    /// counts as closed.
    /// </summary>
    private bool IsOpenedRanking(long start, long end)
    {
        DateTime dateTime = TimeUtil.GetDateTime(start, isUtc: true);
        DateTime dateTime2 = TimeUtil.GetDateTime(end, isUtc: true);
        return dateTime <= TimeUtil.Now && TimeUtil.Now < dateTime2;
    }

    private void Setup()
    {
        // Clearing the flags and emptying the three scroll lists and the reward rows forces every
        // tab to rebuild from the newly selected ranking.
        m_player_rank_initialized = false;
        m_total_rank_initialized = false;
        m_reward_initialized = false;
        m_prev_rank_initialized = false;
        m_total_ranking_list.Initialize(0, null);
        m_player_ranking_list.Initialize(0, null);
        m_prev_ranking_list.Initialize(0, null);
        m_window.RemoveChildAll();
        // Cached cells belong to the old lists, so every stretch cache is emptied and its open row
        // reset to -1.
        for (int i = 0; i < 4; i++)
        {
            m_strech_cell_caches[i].Clear();
        }
        // The party blocks are filled only once, from the first stretch ranking set up. Slots 0, 1
        // and 3 match the total, near and previous tab indices, and row 0 of the total list starts
        // open.
        if (UseStrechCell && !m_pvp_party_cache.m_initialized)
        {
            m_pvp_party_cache.CreateBlock(0, TopPlayers);
            m_pvp_party_cache.CreateBlock(1, NearPlayers);
            m_pvp_party_cache.CreateBlock(3, PrevPayers);
            m_pvp_party_cache.m_initialized = true;
            m_strech_cell_caches[0].OpenCellIndex = 0;
        }
        m_window.HideCenterLabel();
        m_window.SelectToggle(m_selected_toggle_index);
        // Tab 1 needs the user in the near list, tab 2 needs rewards and tab 3 needs
        // previous-period data.
        m_window.SetToggleEnable(1, IsEntryRanking);
        m_window.SetToggleEnable(2, ExistRewardRanking);
        m_window.SetToggleEnable(3, ExistPrevRankingData);
        m_window.ChangeScrollList(m_selected_toggle_index);
        // Builds the requested tab; any index other than 1 to 3 falls to the total ranking.
        switch (m_selected_toggle_index)
        {
            case 1:
                CreatePlayerRankingCell();
                break;
            case 2:
                CreateRewardInfoCell();
                break;
            case 3:
                CreatePrevRankingCell();
                break;
            default:
                CreateTotalRankingCell();
                break;
        }
        // Setups after this one, such as after a ranking switch, start on the total tab unless
        // Load sets it again.
        m_selected_toggle_index = 0;
        // For player rankings, the user's current rank and point are copied into UserDataManager's
        // stored entry for this ct type, if one exists; a user missing from the near list gets
        // rank -1 and point 0 from the placeholder.
        if (!IsGuildRanking)
        {
            SvUserCurrentRanking svUserCurrentRanking = UserDataManager.CurrentRanking[(RankingCountTypeDef)SelectRankingData.CtType];
            if (svUserCurrentRanking != null)
            {
                svUserCurrentRanking.rank = CurrentMyRankData.rank;
                svUserCurrentRanking.point = CurrentMyRankData.point;
            }
        }
    }

    private void CreateTotalRankingCell()
    {
        // Nothing is built until the selected ranking's data is stored.
        if (!HasRankingData(SelectRankingData))
        {
            return;
        }
        bool flag = false;
        if (IsGuildRanking)
        {
            flag = TopGuilds.Length > 0;
            // Gives the list one row per top entry with the matching scroll callbacks, and creates
            // or refreshes the fixed own-entry row. The flag makes later calls do nothing until
            // the next Setup.
            if (flag && !m_total_rank_initialized)
            {
                m_window.ResetPostion();
                m_total_ranking_list.Initialize(TopGuilds.Length, Guild_TotalRankingScrollInEvent, Guild_TotalRankingScrollOutEvent);
                CreatePlayerCell(ref m_player_cell_total_ranking, CurrentMyGuildRankData, m_player_node_total_ranking);
                m_total_rank_initialized = true;
            }
        }
        else
        {
            flag = TopPlayers.Length > 0;
            if (flag && !m_total_rank_initialized)
            {
                m_window.ResetPostion();
                m_total_ranking_list.Initialize(TopPlayers.Length, Player_TotalRankingScrollInEvent, Player_TotalRankingScrollOutEvent);
                CreatePlayerCell(ref m_player_cell_total_ranking, CurrentMyRankData, m_player_node_total_ranking);
                m_total_rank_initialized = true;
            }
        }
        // An empty top list hides any own-entry row left from an earlier ranking and shows the
        // no-entry message instead.
        if (!flag)
        {
            if ((bool)m_player_cell_total_ranking)
            {
                m_player_cell_total_ranking.gameObject.SetActive(value: false);
            }
            m_window.SetCenterLabelText(GetNotEntryRankingText());
        }
    }

    /// <summary>
    /// Creates the own-entry row once from the total list's row prefab, parented to parent_node
    /// with a reset local transform, then reuses it. Row index -1 and a depth one above the full
    /// window background set it apart from the list rows.
    /// </summary>
    private void CreatePlayerCell(ref RankingCell player_cell, SvRankingPlayer my_player, Transform parent_node)
    {
        if (player_cell == null)
        {
            GameObject gameObject = (GameObject)SceneManager.Instantiate(m_total_ranking_list.prefab);
            player_cell = gameObject.GetComponent<RankingCell>();
            Transform transform = gameObject.transform;
            transform.parent = parent_node;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
        player_cell.SetupForPlayer(this, -1, my_player);
        player_cell.SetDepth(m_window.m_full_window.m_bg.depth + 1);
        player_cell.gameObject.SetActive(value: true);
    }

    /// <summary>
    /// Guild version of the own-entry row; it differs only in the data passed to SetupForPlayer.
    /// </summary>
    private void CreatePlayerCell(ref RankingCell player_cell, SvRankingGuild my_guild, Transform parent_node)
    {
        if (player_cell == null)
        {
            GameObject gameObject = (GameObject)SceneManager.Instantiate(m_total_ranking_list.prefab);
            player_cell = gameObject.GetComponent<RankingCell>();
            Transform transform = gameObject.transform;
            transform.parent = parent_node;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
        player_cell.SetupForPlayer(this, -1, my_guild);
        player_cell.SetDepth(m_window.m_full_window.m_bg.depth + 1);
        player_cell.gameObject.SetActive(value: true);
    }

    /// <summary>
    /// Scroll-in binds the entry at index to the recycled cell and registers it in the stretch
    /// cache. The matching scroll-out disposes the cell and unregisters it, so the cache tracks
    /// only visible rows.
    /// </summary>
    private void Guild_TotalRankingScrollInEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Setup(this, index, TopGuilds[index], UseStrechCell);
        AddStrechCell(index, component);
    }

    private void Guild_TotalRankingScrollOutEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Dispose();
        RemoveStrechCell(index);
    }

    /// <summary>
    /// Player counterpart of the guild callbacks, reading TopPlayers.
    /// </summary>
    private void Player_TotalRankingScrollInEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Setup(this, index, TopPlayers[index], UseStrechCell);
        AddStrechCell(index, component);
    }

    private void Player_TotalRankingScrollOutEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Dispose();
        RemoveStrechCell(index);
    }

    private void CreatePlayerRankingCell()
    {
        if (!HasRankingData(SelectRankingData))
        {
            return;
        }
        bool flag = false;
        if (IsGuildRanking)
        {
            flag = NearGuilds.Length > 0;
            if (flag && !m_player_rank_initialized)
            {
                m_window.ResetPostion();
                // The near list opens at the guild's own position in it, or -1 when the guild is
                // absent.
                int initial_select_index = Array.FindIndex(NearGuilds, (SvRankingGuild a) => a.guild_id == UserDataManager.GuildID);
                m_player_ranking_list.Initialize(NearGuilds.Length, Guild_NearRankingScrollInEvent, Guild_NearRankingScrollOutEvent, initial_select_index);
                m_player_rank_initialized = true;
            }
        }
        else
        {
            flag = NearPlayers.Length > 0;
            if (flag && !m_player_rank_initialized)
            {
                m_window.ResetPostion();
                // The same for the player near list, using the user's position.
                int initial_select_index2 = Array.FindIndex(NearPlayers, (SvRankingPlayer a) => a.user_id == UserDataManager.UserID);
                m_player_ranking_list.Initialize(NearPlayers.Length, Player_NearRankingScrollInEvent, Player_NearRankingScrollOutEvent, initial_select_index2);
                m_player_rank_initialized = true;
            }
        }
        // Unlike the total tab, this tab has no own-entry row to hide.
        if (!flag)
        {
            m_window.SetCenterLabelText(GetNotEntryRankingText());
        }
    }

    private void Guild_NearRankingScrollInEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Setup(this, index, NearGuilds[index], UseStrechCell);
        AddStrechCell(index, component);
    }

    private void Guild_NearRankingScrollOutEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Dispose();
        RemoveStrechCell(index);
    }

    /// <summary>
    /// Near-list callbacks follow the same bind-and-register, dispose-and-unregister pairing as the
    /// total list.
    /// </summary>
    private void Player_NearRankingScrollInEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Setup(this, index, NearPlayers[index], UseStrechCell);
        AddStrechCell(index, component);
    }

    private void Player_NearRankingScrollOutEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Dispose();
        RemoveStrechCell(index);
    }

    private void CreateRewardInfoCell()
    {
        if (HasRankingData(SelectRankingData) && !m_reward_initialized)
        {
            // The end time is shown in UTC as yyyy/M/d H:mm, followed by (UTC).
            m_reward_info.m_end_time.text = string.Format(Localization.Get("RANKING_INFO_END_TIME"), TimeUtil.GetDateTime(RankingEndTime, isUtc: true).ToString("yyyy/M/d H:mm") + "(UTC)");
            // Only a positive rank is printed; the placeholder's -1, or 0, shows the not-submitted
            // text instead.
            int num = ((!IsGuildRanking) ? CurrentMyRankData.rank : CurrentMyGuildRankData.rank);
            if (num > 0)
            {
                m_reward_info.m_rank.text = string.Format(Localization.Get("RANKING_INFO_RANK"), num);
            }
            else
            {
                m_reward_info.m_rank.text = Localization.Get("RANKING_INFO_RANK_NO_SUBMIT");
            }
            // The reward period shows both ends in UTC, joined by a full-width tilde.
            m_reward_info.m_reward_duraration.text = TimeUtil.GetDateTime(StartRewardTime, isUtc: true).ToString("yyyy/M/d H:mm") + "～" + TimeUtil.GetDateTime(EndRewardTime, isUtc: true).ToString("yyyy/M/d H:mm");
            if (ExistRewardRanking)
            {
                // The reward row prefab is loaded on first use and kept for later rebuilds.
                if (m_reward_cell_prefab == null)
                {
                    m_reward_cell_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/ranking_reward_cell.prefab") as GameObject;
                }
                SvRankingReward[] rewards = Rewards;
                // One reward row per tier, holding its rank range and items, is added as a child
                // of the tab window; positions are then reset and refreshed.
                foreach (SvRankingReward svRankingReward in rewards)
                {
                    GameObject gameObject = SceneManager.Instantiate(m_reward_cell_prefab) as GameObject;
                    m_window.AddChild(gameObject.transform);
                    RankingRewardCell component = gameObject.GetComponent<RankingRewardCell>();
                    component.SetupCell(svRankingReward.start_rank, svRankingReward.end_rank, svRankingReward.items);
                }
                m_window.ResetPostion();
                m_window.SetRepositionNow();
            }
            // Set even when there are no rewards, so the header labels are not rebuilt until the
            // next Setup.
            m_reward_initialized = true;
        }
    }

    private void CreatePrevRankingCell()
    {
        if (!HasRankingData(SelectRankingData))
        {
            return;
        }
        bool flag = false;
        if (IsGuildRanking)
        {
            flag = PrevGuilds.Length > 0;
            if (flag && !m_prev_rank_initialized)
            {
                m_window.ResetPostion();
                m_prev_ranking_list.Initialize(PrevGuilds.Length, Guild_PrevRankingScrollInEvent, Guild_PrevRankingScrollOutEvent);
                // Rows come from the previous-period list, which the fetch sorted by rank, and the
                // own row uses the previous-period entry.
                CreatePlayerCell(ref m_player_cell_prev_ranking, PreMyGuildRankData, m_player_node_prev_rankking);
                m_prev_rank_initialized = true;
            }
        }
        else
        {
            flag = PrevPayers.Length > 0;
            if (flag && !m_prev_rank_initialized)
            {
                m_window.ResetPostion();
                m_prev_ranking_list.Initialize(PrevPayers.Length, Player_PrevRankingScrollInEvent, Player_PrevRankingScrollOutEvent);
                CreatePlayerCell(ref m_player_cell_prev_ranking, PreMyRankData, m_player_node_prev_rankking);
                m_prev_rank_initialized = true;
            }
        }
        // An empty previous list only hides the own-entry row; no center message is shown.
        if (!flag && (bool)m_player_cell_prev_ranking)
        {
            m_player_cell_prev_ranking.gameObject.SetActive(value: false);
        }
    }

    /// <summary>
    /// Previous-period callbacks follow the same pairing as the other lists, reading PrevGuilds and
    /// PrevPayers.
    /// </summary>
    private void Guild_PrevRankingScrollInEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Setup(this, index, PrevGuilds[index], UseStrechCell);
        AddStrechCell(index, component);
    }

    private void Guild_PrevRankingScrollOutEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Dispose();
        RemoveStrechCell(index);
    }

    private void Player_PrevRankingScrollInEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Setup(this, index, PrevPayers[index], UseStrechCell);
        AddStrechCell(index, component);
    }

    private void Player_PrevRankingScrollOutEvent(int index, Transform go)
    {
        RankingCell component = go.GetComponent<RankingCell>();
        component.Dispose();
        RemoveStrechCell(index);
    }

    /// <summary>
    /// Routes the request by ranking kind; the response arrives later, and Setup runs only from its
    /// callback.
    /// </summary>
    private void GetRankingData(SelectRakingData select_ranking_data)
    {
        if (select_ranking_data.IsGuild)
        {
            GetGuildRankingData(select_ranking_data.ID);
        }
        else
        {
            GetUserRankingData(select_ranking_data.ID);
        }
    }

    private void GetGuildRankingData(int ranking_id)
    {
        // The callback ignores failures and a destroyed window, which Unity's == null detects.
        // Otherwise it sorts the previous top guilds by ascending rank, stores the response under
        // ranking_id and runs Setup; Dictionary.Add throws if that ID is already stored.
        m_Connector.Request(GameGetGuildRankingRequest.Create(0, ranking_id), delegate(bool success, ServerWebResponse response)
        {
            if (!(this == null) && success)
            {
                GameGetGuildRankingResponse gameGetGuildRankingResponse = response as GameGetGuildRankingResponse;
                if (gameGetGuildRankingResponse.pre_top_guilds != null)
                {
                    gameGetGuildRankingResponse.pre_top_guilds = Linq.ToArray(Linq.OrderBy(gameGetGuildRankingResponse.pre_top_guilds, (SvRankingGuild guild) => guild.rank));
                }
                m_guild_ranking_datas.Add(ranking_id, gameGetGuildRankingResponse);
                Setup();
            }
        });
    }

    private void GetUserRankingData(int ranking_id)
    {
        // Player version: the same steps, sorting pre_top_players.
        m_Connector.Request(GameGetUserRankingRequest.Create(0, ranking_id), delegate(bool success, ServerWebResponse response)
        {
            if (!(this == null) && success)
            {
                GameGetUserRankingResponse gameGetUserRankingResponse = response as GameGetUserRankingResponse;
                if (gameGetUserRankingResponse.pre_top_players != null)
                {
                    gameGetUserRankingResponse.pre_top_players = Linq.ToArray(Linq.OrderBy(gameGetUserRankingResponse.pre_top_players, (SvRankingPlayer player) => player.rank));
                }
                m_player_ranking_datas.Add(ranking_id, gameGetUserRankingResponse);
                Setup();
            }
        });
    }

    /// <summary>
    /// Fetches party data for the given users in one request, with the IDs packed by
    /// GetUnderScoreString. Fetched parties go into the cache, and call_back runs only on success
    /// while the window still exists.
    /// </summary>
    public void GetPvPPartyData(int[] user_ids, Action call_back = null)
    {
        m_Connector.Request(GameGetPvPPartyRequest.Create(m_Connector.GetUnderScoreString(user_ids)), delegate(bool success, ServerWebResponse response)
        {
            if (!(this == null) && success)
            {
                GameGetPvPPartyResponse gameGetPvPPartyResponse = response as GameGetPvPPartyResponse;
                if (gameGetPvPPartyResponse.party_list != null)
                {
                    m_pvp_party_cache.AddCache(gameGetPvPPartyResponse.party_list);
                }
                if (call_back != null)
                {
                    call_back();
                }
            }
        });
    }

    private bool HasRankingData(SelectRakingData ranking_data)
    {
        if (ranking_data.IsGuild)
        {
            return m_guild_ranking_datas.ContainsKey(ranking_data.ID);
        }
        return m_player_ranking_datas.ContainsKey(ranking_data.ID);
    }

    /// <summary>
    /// A ranking whose data is already stored may be chosen even after it has closed; one without
    /// data is allowed only while it is still open, since its data would have to be fetched.
    /// </summary>
    private bool CanRankingChange(int select_ranking_index)
    {
        SelectRakingData selectRakingData = m_select_ranking_list[select_ranking_index];
        if (HasRankingData(selectRakingData))
        {
            return true;
        }
        return IsOpenedRanking(selectRakingData.Start, selectRakingData.End);
    }

    /// <summary>
    /// Switching to a ranking already loaded rebuilds at once; otherwise the data is fetched first,
    /// and Setup follows in the callback.
    /// </summary>
    private void OnRankingChange(int select_ranking_index)
    {
        m_select_ranking_index = select_ranking_index;
        if (HasRankingData(SelectRankingData))
        {
            Setup();
        }
        else
        {
            GetRankingData(SelectRankingData);
        }
    }

    /// <summary>
    /// The ct type is read as a player or guild enum according to the ranking's kind; types without
    /// a message give an empty string.
    /// </summary>
    private string GetNotEntryRankingText()
    {
        if (!IsGuildRanking)
        {
            return GetNotEntryRankingText_UserRanking((RankingCountTypeDef)SelectRankingType);
        }
        return GetNotEntryRankingText_GuildRanking((GuildRankingCountTypeDef)SelectRankingType);
    }

    private string GetNotEntryRankingText_GuildRanking(GuildRankingCountTypeDef select_ranking_type)
    {
        switch (select_ranking_type)
        {
            case GuildRankingCountTypeDef.GUILD_POINT:
                return Localization.Get("RANKING_NO_RANK_MSG_GUILD");
            case GuildRankingCountTypeDef.GUILD_CHAIN_POINT:
                return Localization.Get("RANKING_NO_RANK_MSG_GUILD_CHAIN");
            default:
                return string.Empty;
        }
    }

    private string GetNotEntryRankingText_UserRanking(RankingCountTypeDef select_ranking_type)
    {
        switch (select_ranking_type)
        {
            case RankingCountTypeDef.PVP_POINT:
                return Localization.Get("RANKING_NO_RANK_MSG_PVP");
            case RankingCountTypeDef.GOLD:
                return Localization.Get("RANKING_NO_RANK_MSG_GOLD");
            case RankingCountTypeDef.FOOD:
                return Localization.Get("RANKING_NO_RANK_MSG_FOOD");
            case RankingCountTypeDef.EXP:
                return Localization.Get("RANKING_NO_RANK_MSG_EXP");
            case RankingCountTypeDef.WANTED_POSTER:
                return Localization.Get("RANKING_NO_RANK_MSG_WANTED_POSTER");
            case RankingCountTypeDef.GRAND_ARENA:
                return Localization.Get("RANKING_NO_RANK_MSG_GRAND_ARENA");
            case RankingCountTypeDef.TRAVEL_POINT:
                return Localization.Get("RANKING_NO_RANK_MSG_TRAVEL");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Placeholder for a user missing from the ranking: ID, name and level come from local data,
    /// point is 0, rank and times are -1, and the hero fields come from the first hero with
    /// is_leader 1 found while enumerating UserDataManager.Heroes.
    /// </summary>
    private SvRankingPlayer GetNotEntryPlayerData()
    {
        SvUserHeroData svUserHeroData = null;
        foreach (SvUserHeroData value in UserDataManager.Heroes.Values)
        {
            if (value.is_leader == 1)
            {
                svUserHeroData = value;
                break;
            }
        }
        return new SvRankingPlayer
        {
            user_id = UserDataManager.UserID,
            name = UserDataManager.Param.name,
            level = UserDataManager.Param.level,
            point = 0,
            last_attack_time = -1L,
            time = -1L,
            rank = -1,
            hero_id = svUserHeroData.hero_id,
            hero_level = svUserHeroData.level,
            hero_rarity = svUserHeroData.rarity,
            hero_awakening = svUserHeroData.awakening_type,
            hero_job_level = svUserHeroData.job_level
        };
    }

    /// <summary>
    /// Uses the server's my_rank for the selected guild ranking unless it is null or has guild_id
    /// 0. In that case it returns a placeholder named with the not-joined message, with rank and
    /// hero fields -1. The ranking's guild data must already be stored.
    /// </summary>
    private SvRankingGuild GetNotEntryGuildData()
    {
        SvRankingGuild svRankingGuild = m_guild_ranking_datas[SelectRankingID].my_rank;
        if (svRankingGuild == null || svRankingGuild.guild_id == 0)
        {
            SvRankingGuild svRankingGuild2 = new SvRankingGuild();
            svRankingGuild2.guild_id = 0;
            svRankingGuild2.name = Localization.Get("RANKING_NOT_JOIN_GUILD_MSG");
            svRankingGuild2.level = 0;
            svRankingGuild2.point = 0;
            svRankingGuild2.time = -1L;
            svRankingGuild2.rank = -1;
            svRankingGuild2.hero_id = -1;
            svRankingGuild2.hero_level = -1;
            svRankingGuild2.hero_rarity = -1;
            svRankingGuild2.hero_awakening = -1;
            svRankingGuild = svRankingGuild2;
        }
        return svRankingGuild;
    }

    /// <summary>
    /// Assigned in Load as the sort button's SortChangeError handler; shows a confirm dialog with
    /// one OK button.
    /// </summary>
    private void OpenEndRankingDialog()
    {
        UIDialogData dialog_data = new UIDialogData(Localization.Get("RANKING_DISP_END_DIALOG_TITLE"), Localization.Get("RANKING_DISP_END_DIALOG_CONTEXT"), DialogBase.Type.Confirm, Localization.Get("DIALOG_BUTTON_OK"));
        DialogMessage.Open(dialog_data);
    }

    /// <summary>
    /// Cells are cached only for stretch rankings, in the cache of the list now shown.
    /// </summary>
    private void AddStrechCell(int index, RankingCell cell)
    {
        if (UseStrechCell)
        {
            m_strech_cell_caches[m_window.SelectListIndex].Add(index, cell);
        }
    }

    private void RemoveStrechCell(int index)
    {
        if (UseStrechCell)
        {
            m_strech_cell_caches[m_window.SelectListIndex].Remove(index);
        }
    }

    /// <summary>
    /// Closes every visible cached row, but only when a row is recorded as open, meaning index 0 or
    /// above.
    /// </summary>
    public void CloseStrechCell()
    {
        if (UseStrechCell && OpenStrechCellIndex >= 0)
        {
            m_strech_cell_caches[m_window.SelectListIndex].Close();
        }
    }
}
