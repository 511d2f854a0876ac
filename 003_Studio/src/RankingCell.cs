/*
 * Shows one ranking row for either a player or a guild. Player rows can also expand to show that
 * player's defensive ship party, which is obtained through the owning RankingWindow. Setup fills
 * in the name, the rank, the hero icon, the frame variant picked by the window's current ranking
 * type, and the league labels. If the window records this row's index as the open one, Setup
 * reopens the row. Open and Close each bump a request serial, so a party response that arrives
 * after the row has closed, reopened or been rebound is ignored. The ship icons built on Open are
 * destroyed on Close and on Dispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankingCell : OpenAjustCell
{
    const int LIST_SCROLL_COUNT = 7;

    [SerializeField]
    private UILabel m_name;

    [SerializeField]
    private UILabel m_guild_name;

    [SerializeField]
    private UILabel m_rank;

    [SerializeField]
    private UILabel m_time;

	[SerializeField]
	private Transform m_icon_node;

    //自分である場合にFrameを出すUI
    [SerializeField]
    private GameObject m_player_cell_frame;

    [SerializeField]
    private UIButton  m_button_visit;

    [SerializeField]
    private UIGrid m_icon_grid;

    [SerializeField]
    private UIScrollView m_scroll_view;

    [SerializeField]
    private UISprite m_bg;

    [SerializeField]
    private GameObject m_league_root;

    [SerializeField]
    private UILeagueLabel m_league_pvp;

    [SerializeField]
    private UILeagueLabel m_league_ga;

    /// <summary>
    /// One serialized display variant: a root object that SelectFrame switches on or off, plus its
    /// label and icon slots. m_frames is indexed by Frame.Type values, so the inspector order must
    /// match Player, PointOnly, WithCaption.
    /// </summary>
    [Serializable]
    class Frame
    {
        public enum Type
        {
            Player,
            PointOnly,
            WithCaption,
        }

        [Serializable]
        public class OneObj
        {
            [SerializeField]
            UILabel label;

            [SerializeField]
            UISprite icon;

            public void SetLabelText(string text)
            {
                if (label)
                {
                    label.text = text;
                }
            }

            public void SetIconSprite(string sprite_name)
            {
                if (icon)
                {
                    icon.spriteName = sprite_name;
                }
            }
        }

        public GameObject  obj;

        /// <summary>
        /// SetFrame_User and SetFrame_Guild write ones[0] and ones[1] for the Player and
        /// WithCaption variants, and only ones[0] for PointOnly, so each array needs at least that
        /// many entries.
        /// </summary>
        public OneObj[]    ones;
    }

    [SerializeField]
    Frame[] m_frames;

    [SerializeField]
    UIEventListener m_event_listener;

    /// <summary>
    /// Assigned in Setup. Open, Close and the visit handler dereference it without a check, so
    /// Setup must run before any of them.
    /// </summary>
    RankingWindow m_window;

    /// <summary>
    /// Row position supplied by the window. It is compared with OpenStrechCellIndex to restore the
    /// expanded state, and it is passed to GetUserID to choose which party to request.
    /// </summary>
    int m_index;

    /// <summary>
    /// Filled only by the player Setup overload. Open, SetLeagueParam(true) and the visit button
    /// read it.
    /// </summary>
    SvRankingPlayer m_user_ranking_data;

    /// <summary>
    /// Filled only by the guild Setup overload, where it feeds the name, the rank and the point
    /// text.
    /// </summary>
    SvRankingGuild m_guild_ranking_data;

    HeroIcon m_icon;

    /// <summary>
    /// SetDepth adds to existing widget depths, so this flag keeps a second call from stacking
    /// another offset.
    /// </summary>
    bool m_set_depth_onece = false;

    List<ShipIcon> m_icon_list;

    /// <summary>
    /// When false, Open returns immediately and Update skips the base per-frame update.
    /// </summary>
    bool m_can_strech = false;

    /// <summary>
    /// Incremented on every Open and Close. A pending party request remembers the value it started
    /// with and ignores its response if the value has changed since.
    /// </summary>
    int m_party_request_serial = 0;

    /// <summary>
    /// Rows that can expand get the second background sprite; all other rows get the first.
    /// </summary>
    class BgSpriteName
    {
        public const string Normal = "log_mail_bg_02";
        public const string Strech = "log_cell_bg_3";
    }

    /// <summary>
    /// Expands the row only when it is stretchable. It records the row as open in the window,
    /// raises the scroll view depth, and enables the visit button unless the row is the logged-in
    /// user. Ship icons are then built straight from the window's party cache, or after an
    /// asynchronous request when the cache misses.
    /// </summary>
    public override void Open()
    {
        if (m_can_strech == false)
        {
            return;
        }

        base.Open();
        // Bumped before any new request starts, so a response still pending from an earlier
        // opening is dropped.
        m_party_request_serial++;

        //OpenしたのでどのCellがOpenしたかを登録しておく
		m_window.OpenStrechCellIndex = m_index;

	    m_window.SetDepth(m_scroll_view.gameObject, (int)RankingWindow.MaxDepth.CellStrech);

        //初期化
        m_button_visit.defaultColor = Color.white;

        // Captured locally so the callback can check that the row still holds the same user when
        // the response arrives.
        int user_id = m_user_ranking_data.user_id;

        //自分だった場合は押せない
        m_button_visit.isEnabled = (user_id != UserDataManager.UserID);

        //=============================================================================================
        RankingWindow.PvPPartyCache party_cache = m_window.PartyCache;

        //この矢印の人はもうキャッシュしてあったので、そのデータを使って再構成
        if (party_cache.IsAlreadyCache(user_id) == true)
        {
            // Cache hit: the icons are built synchronously and no request is sent.
            CreateShipIcon(party_cache.GetPvPParty(user_id));
        }
        else
        {
            //キャッシュしていなかったので、取得していないデータを取る
            //防衛に配置されている船がある場合のみ
            int[] request_user_ids = party_cache.GetUserID(m_window.SelectTabIndex, m_index);
            // A null or empty id list sends no request, so the expanded area shows no ships.
            if (request_user_ids != null && request_user_ids.Length > 0)
            {
                // A copy of the serial at request time; the lambda compares it with the live
                // field.
                int serial = m_party_request_serial;
                m_window.GetPvPPartyData(request_user_ids, () =>
                                         {
                    // Drops the response in three cases. The component has been destroyed (Unity's
                    // == null is true for destroyed objects). The row has closed or reopened since
                    // the request: for example, opening gives serial 1, closing makes it 2, and a
                    // response captured at 1 is ignored. Or Setup has rebound the row to another
                    // user.
                    if (this == null || serial != m_party_request_serial || m_user_ranking_data.user_id != user_id)
                    {
                        return;
                    }
                    // The party is read from the shared cache by user id, not from the callback,
                    // so the request is expected to have filled the cache.
                    CreateShipIcon(party_cache.GetPvPParty(user_id));
                });
            }
        }
        //=============================================================================================
    }

    /// <summary>
    /// Sets the window's open index to -1 so no row is restored as expanded, and bumps the serial
    /// so any in-flight party response is discarded before the icons are destroyed.
    /// </summary>
    public override void Close()
    {
        m_window.OpenStrechCellIndex = -1; 

        m_party_request_serial++;
        base.Close();
        DestroyShipIcon();
    }

    /// <summary>
    /// Allocates the icon list that Close and Dispose clear, wires the visit button, and hides the
    /// league labels until a player Setup shows them.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        
        m_icon_list = new List<ShipIcon>();

        // VISIT
        UIEventListener.Get(m_button_visit.gameObject).onClick += OnClickVisitButton;

        // m_window stays null until Setup, so drag or scroll events that arrive earlier are
        // ignored instead of collapsing the window's open row.
        m_event_listener.onDrag = (g, delta) =>
        {
            if(m_window)
            {
                m_window.CloseStrechCell();
            }
        };
        m_event_listener.onScroll = (g, delta) =>
        {
            if (m_window)
            {
                m_window.CloseStrechCell();
            }
        };

        SetLeagueParam(false);
    }

	// Update is called once per frame
	protected override void Update ()
    {
        if (m_can_strech == false)
        {
            return;
        }
        
        base.Update();
	}

    public override void OnDestroy()
    {
        base.OnDestroy();

        m_icon_list = null;
    }

    /// <summary>
    /// Binds a player entry and fills the display. The row counts as the player's own when the
    /// caller forces it or when the user id matches the logged-in user; that choice affects the
    /// frame variant, the time display and the highlight frame. A stretchable row whose index
    /// matches the window's recorded open index is reopened here.
    /// </summary>
    public void Setup(RankingWindow window, int index, SvRankingPlayer ranking, bool can_strech, bool is_player = false)
    {
        m_window = window;
        m_index = index;
        m_user_ranking_data = ranking;

        m_can_strech = can_strech;

        SetName(m_user_ranking_data.name);
        SetRank(m_user_ranking_data.rank);

        // The awakened flag is true only when hero_awakening equals 2; any other value passes
        // false.
        SetHeroIcon(m_user_ranking_data.hero_id, m_user_ranking_data.hero_rarity, m_user_ranking_data.hero_level, m_user_ranking_data.hero_awakening == 2, m_user_ranking_data.hero_job_level);
		m_icon_node.gameObject.SetActive(true);

        is_player = is_player || (m_user_ranking_data.user_id == UserDataManager.UserID);
        SetFrame_User(window, is_player);
        SetPlayerCellFrame(is_player);

        // Only stretchable rows restore the open state; fixed rows such as the player's own row
        // never expand.
        if (m_can_strech)
        {
            if (m_window.OpenStrechCellIndex == m_index)
            {
                Open();
            }
        }

        m_bg.spriteName = (m_can_strech == false)
            ? BgSpriteName.Normal
            : BgSpriteName.Strech;

        SetLeagueParam(true);
    }

    /// <summary>
    /// The logged-in user's own row: it is never stretchable and is always highlighted.
    /// </summary>
    public void SetupForPlayer(RankingWindow window, int index, SvRankingPlayer ranking)
    {
        Setup(window, index, ranking, false, true);
    }

    /// <summary>
    /// Binds a guild entry. The hero icon node and the league labels are hidden, and this overload
    /// never calls Open, so guild rows do not restore an expanded state.
    /// </summary>
    public void Setup(RankingWindow window, int index, SvRankingGuild ranking, bool can_strech, bool is_player = false)
    {
        m_window = window;
        m_index = index;
        m_guild_ranking_data = ranking;

        m_can_strech = can_strech;

        SetGuildName(m_guild_ranking_data.name);
        SetRank(m_guild_ranking_data.rank);

        m_icon_node.gameObject.SetActive(false);

        is_player = is_player || (m_guild_ranking_data.guild_id == UserDataManager.GuildID);
        SetFrame_Guild(window, is_player);
        SetPlayerCellFrame(is_player);

        m_bg.spriteName = (m_can_strech == false)
            ? BgSpriteName.Normal
            : BgSpriteName.Strech;

        SetLeagueParam(false);
    }

    public void SetupForPlayer(RankingWindow window, int index, SvRankingGuild ranking)
    {
        Setup(window, index, ranking, false, true);
    }

    /// <summary>
    /// Adds the offset to every UIWidget currently under the row, and to the hero icon through its
    /// own SetDepth, once. For example, a widget at depth 3 given SetDepth(10) becomes 13, and a
    /// later SetDepth(10) leaves it at 13.
    /// </summary>
    public void SetDepth(int depth)
    {
        if (m_set_depth_onece == false)
        {
            var widgets = transform.GetComponentsInChildren<UIWidget>();
            foreach (var item in widgets)
            {
                item.depth += depth;
            }

            if (m_icon)
            {
                m_icon.SetDepth(depth);
            }

            m_set_depth_onece = true;
        }
    }

    /// <summary>
    /// Destroys the ship icons and the hero icon. m_icon is nulled so the next SetHeroIcon creates
    /// a fresh icon.
    /// </summary>
    public void Dispose()
    {
        DestroyShipIcon();

        if (m_icon != null)
        {
            m_icon.Dispose();
            m_icon = null;
        }
    }

    /// <summary>
    /// The same row prefab serves players and guilds, so each name setter shows its own label and
    /// hides the other.
    /// </summary>
    private void SetName(string name)
    {
        m_guild_name.gameObject.SetActive(false);
        m_name.gameObject.SetActive(true);
        
        m_name.text = name;
    }

    private void SetGuildName(string name)
    {
        m_name.gameObject.SetActive(false);
        m_guild_name.gameObject.SetActive(true);

        m_guild_name.text = name;
    }

    /// <summary>
    /// Ranks of 0 or below show the localized not-submitted text instead of a number; for example,
    /// rank 5 shows "5" and rank 0 shows the text.
    /// </summary>
    private void SetRank(int rank)
    {
        if (rank > 0)
        {
            m_rank.text = rank.ToString();
        }
        else
        {
            m_rank.text = Localization.Get("RANKING_INFO_RANK_NO_SUBMIT");

        }
    }

    /// <summary>
    /// The icon is created once and reused on later Setups. Its local transform is reset so it sits
    /// at the node's origin. A new SvUserHeroData is filled with only rarity, level, id and job
    /// level; every other field keeps its default.
    /// </summary>
    private void SetHeroIcon(int id, int rarity, int level, bool is_awaken, int job_level)
    {
        if (m_icon == null)
        {
            m_icon = HeroIcon.Create();
            Transform trans = m_icon.transform;
            trans.parent = m_icon_node;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;

            m_icon.SetDepth(5);
        }

        SvUserHeroData data = new SvUserHeroData();
        data.rarity = rarity;
        data.level = level;
        data.hero_id = id;
		data.job_level = job_level;
        m_icon.SetHero(data, is_awaken, HeroUtil.GetEventSpecialPoint(id), 0f);
    }

    /// <summary>
    /// Guild rows always use the WithCaption frame and always hide the time label. Known guild
    /// ranking types get a localized caption and unit text; any other type falls back to the
    /// window's ranking name and the raw point value.
    /// </summary>
    private void SetFrame_Guild(RankingWindow window, bool isPlayer)
    {
        m_time.gameObject.SetActive(false);
        
        // The window's ranking type is read here as a guild enum, while SetFrame_User reads the
        // same integer as a player enum.
        switch ((GuildRankingCountTypeDef)window.SelectRankingType)
        {
            case GuildRankingCountTypeDef.GUILD_POINT:
            {
                var frame = SelectFrame((int)Frame.Type.WithCaption);
                frame.ones[0].SetLabelText(Localization.Get("RANKING_CELL_CAPTION_GUILD_POINT"));
                frame.ones[1].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_GUILD", m_guild_ranking_data.point));
            }
                break;
            case GuildRankingCountTypeDef.GUILD_CHAIN_POINT:
            {
                var frame = SelectFrame((int)Frame.Type.WithCaption);
                frame.ones[0].SetLabelText(Localization.Get("RANKING_CELL_CAPTION_GUILD_CHAIN"));
                frame.ones[1].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_GUILD_CHAIN", m_guild_ranking_data.point));
            }
                break;
            case GuildRankingCountTypeDef.GUILD_GVG_POINT:
            {
                var frame = SelectFrame((int)Frame.Type.WithCaption);
                frame.ones[0].SetLabelText(Localization.Get("RANKING_CELL_CAPTION_GVG"));
                frame.ones[1].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_GVG", m_guild_ranking_data.point));
            }
                break;
            default:
            {
                var frame = SelectFrame((int)Frame.Type.WithCaption);
                frame.ones[0].SetLabelText(window.SelectRankingName);
                frame.ones[1].SetLabelText(m_guild_ranking_data.point.ToString());
            }
                break;
        }
    }

    /// <summary>
    /// The time is shown except on the rival tab, and for the player's own row it also requires
    /// IsEntryRanking. For example, on a non-rival tab with IsEntryRanking false, the player's own
    /// row hides the time while other rows show it. PvP and grand arena rows show an attack time;
    /// every other type shows a login time.
    /// </summary>
    private void SetFrame_User(RankingWindow window, bool isPlayer)
    {
        bool isTimeDisplay = (window.SelectTabIndex != (int)RankingWindow.ContentIndexDef.RIVAL);
        if (isPlayer)
        {
            //隣接プレイヤー内でのプレイヤーはスコアデータが存在しない場合があります
            //そうした時は従来どおりの表示に戻したいので
            //時刻表示をフラグで管理します
            isTimeDisplay = isTimeDisplay && window.IsEntryRanking;
        }

        m_time.gameObject.SetActive(isTimeDisplay);
        
        switch ((RankingCountTypeDef)window.SelectRankingType)
        {
            case RankingCountTypeDef.PVP_POINT:
            {
                if (isPlayer)
                {
                    // The player's own PvP row shows two values: the row's point, and the
                    // logged-in user's deco_point from UserDataManager.
                    var frame = SelectFrame((int)Frame.Type.Player);
                    frame.ones[0].SetIconSprite("icon_rank");
                    frame.ones[1].SetIconSprite("icon_decoration_point");
                    frame.ones[0].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_PVP", m_user_ranking_data.point));
                    frame.ones[1].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_PVP", UserDataManager.Param.deco_point));
                }
                else
                {
                    var frame = SelectFrame((int)Frame.Type.PointOnly);
                    frame.ones[0].SetIconSprite("icon_rank");
                    frame.ones[0].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_PVP", m_user_ranking_data.point));
                }

                if (isTimeDisplay)
                {
                    SetAttackTime(m_user_ranking_data.time);
                }
            }
                break;
            case RankingCountTypeDef.GOLD:
            {
                var frame = SelectFrame((int)Frame.Type.PointOnly);
                frame.ones[0].SetIconSprite("icon_gold");
                frame.ones[0].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_GOLD", m_user_ranking_data.point));

                if (isTimeDisplay)
                {
                    SetLoginTime(m_user_ranking_data.time);
                }
            }
                break;
            case RankingCountTypeDef.FOOD:
            {
                var frame = SelectFrame((int)Frame.Type.PointOnly);
                frame.ones[0].SetIconSprite("icon_food");
                frame.ones[0].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_FOOD", m_user_ranking_data.point));

                if (isTimeDisplay)
                {
                    SetLoginTime(m_user_ranking_data.time);
                }
            }
                break;
            case RankingCountTypeDef.EXP:
            {
                var frame = SelectFrame((int)Frame.Type.WithCaption);
                frame.ones[0].SetLabelText(Localization.Get("RANKING_CELL_CAPTION_EXP"));
                frame.ones[1].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_EXP", m_user_ranking_data.point));

                if (isTimeDisplay)
                {
                    SetLoginTime(m_user_ranking_data.time);
                }
            }
                break;
            case RankingCountTypeDef.WANTED_POSTER:
            {
                var frame = SelectFrame((int)Frame.Type.WithCaption);
                frame.ones[0].SetLabelText(Localization.Get("RANKING_CELL_CAPTION_WANTED_POSTER"));
                frame.ones[1].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_WANTED_POSTER", m_user_ranking_data.point));

                if (isTimeDisplay)
                {
                    SetLoginTime(m_user_ranking_data.time);
                }
            }
                break;
            case RankingCountTypeDef.GRAND_ARENA:
            {
                if (isPlayer)
                {
                    // The same two-value layout as PvP, with the second value taken from the
                    // logged-in user's peridot_point.
                    var frame = SelectFrame((int)Frame.Type.Player);
                    frame.ones[0].SetIconSprite("icon_rank_arena");
                    frame.ones[1].SetIconSprite("icon_decoration_point_arena");
                    frame.ones[0].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_GRAND_ARENA", m_user_ranking_data.point));
                    frame.ones[1].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_GRAND_ARENA", UserDataManager.Param.peridot_point));
                }
                else
                {
                    var frame = SelectFrame((int)Frame.Type.PointOnly);
                    frame.ones[0].SetIconSprite("icon_rank_arena");
                    frame.ones[0].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_GRAND_ARENA", m_user_ranking_data.point));
                }

                if (isTimeDisplay)
                {
                    SetAttackTime(m_user_ranking_data.time);
                }
            }
                break;
            case RankingCountTypeDef.TRAVEL_POINT:
            {
                var frame = SelectFrame((int)Frame.Type.PointOnly);
                frame.ones[0].SetIconSprite("ab_travel_icon");
                frame.ones[0].SetLabelText(GetPointText("RANKING_CELL_POINT_UNIT_TRAVEL", m_user_ranking_data.point));

                if (isTimeDisplay)
                {
                    SetLoginTime(m_user_ranking_data.time);
                }
            }
                break;
            default:
            {
                var frame = SelectFrame((int)Frame.Type.WithCaption);
                frame.ones[0].SetLabelText(window.SelectRankingName);
                frame.ones[1].SetLabelText(m_user_ranking_data.point.ToString());
                if (isTimeDisplay)
                {
                    SetLoginTime(m_user_ranking_data.time);
                }
            }
                break;
        }
    }

    /// <summary>
    /// Turns on only the frame whose array position equals frame_type and returns it; frame_type
    /// must be a valid index into m_frames.
    /// </summary>
    private Frame SelectFrame(int frame_type)
    {
        for (int i = 0; i < m_frames.Length; i++)
        {
            m_frames[i].obj.SetActive(i == frame_type);
        }

        return m_frames[frame_type];
    }

    private void SetAttackTime(long time)
    {
        SetTime(time, "RANKING_ATTACK_TIME");
    }

    private void SetLoginTime(long time)
    {
        SetTime(time, "RANKING_LOGIN_TIME");
    }

    private void SetTime(long time, string msg_key)
    {
		var dt = TimeUtil.GetDateTime(time, true);

		// The format gives an unpadded month, day and hour with two-digit minutes, appended
		// straight after the localized prefix.
		m_time.text = Localization.Get(msg_key) + dt.ToString("yyyy/M/d H:mm");
    }

    private string GetPointText(string localize_ley, int point)
    {
        // The localized pattern needs a {0} placeholder; without one the number is not shown.
        return string.Format(Localization.Get(localize_ley), point);
    }

    private void SetPlayerCellFrame(bool isActive)
    {
        m_player_cell_frame.SetActive(isActive);
    }

    /// <summary>
    /// The user's pvp and ga league data are read only when active is true, so guild Setup and
    /// Awake, which pass false, never touch player data.
    /// </summary>
    private void SetLeagueParam(bool active)
    {
        if (active)
        {
            m_league_pvp.SetLeagueData(League.Type.PvP, m_user_ranking_data.pvp);
            m_league_ga.SetLeagueData(League.Type.GA, m_user_ranking_data.ga);
        }
        m_league_root.gameObject.SetActive(active);
    }

    /// <summary>
    /// A null party adds nothing. Resource entries are skipped, and every other ship gets a
    /// display-only icon under the grid: collider and button are switched off so it takes no input.
    /// Icons are appended to m_icon_list, so clearing relies on Close or Dispose.
    /// </summary>
    private void CreateShipIcon(SvPvPParty pvp_party)
    {
        if (pvp_party == null)
        {
            return;
        }

        var ship_data_list = pvp_party.party;

        foreach (var ship_data in ship_data_list)
        {
            if (ShipUtil.IsResouce(ship_data.ship_id))
            {
                continue;
            }

            ShipIcon ship_icon = ShipIcon.Create();

            ship_icon.SetShip(ship_data);
            ship_icon.SetHeroIcon();              // 英雄を持たせる
            ship_icon.SetActiveCollider(false);   // コライダー解除
            ship_icon.gameObject.transform.parent = m_icon_grid.gameObject.transform; // 親をセットして
            ship_icon.gameObject.transform.localScale = Vector3.one;
            ship_icon.gameObject.transform.localPosition = Vector3.zero;
            ship_icon.GetButton().enabled = false;     // ボタンも切る
            ship_icon.SetDepth(5);

            m_icon_list.Add(ship_icon);
        }

        // The grid lays out the new icons, and the callback then refreshes the scroll bars for the
        // changed content size.
        m_icon_grid.repositionNow = true;
        m_icon_grid.onReposition = onReposition;
    }

    private void onReposition()
    {
        m_scroll_view.UpdateScrollbars();
    }

    private void DestroyShipIcon()
    {
        // Destroys every tracked icon's GameObject and empties the list so the next Open starts
        // from nothing.
        for (int i = 0; i < m_icon_list.Count; i++)
        {
            Destroy(m_icon_list[i].gameObject);
        }
        m_icon_list.Clear();
    }

    // ビジットボタン
    private void OnClickVisitButton(GameObject go)
    {
        // Fires the window's optional visit event before starting the visit with the row's user
        // id, name and level. Open already disables this button on the user's own row.
        SeManager.PlaySelect();
        if (m_window.eventVisitFriend != null) m_window.eventVisitFriend();
        FriendUtil.VisitFriend(m_user_ranking_data.user_id, m_user_ranking_data.name, m_user_ranking_data.level, null);
    }
}
