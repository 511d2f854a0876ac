/*
 * Holds the shared state behind the league ranking window and drives its player, league, ranking
 * and reward parts plus the term bar. GetLeagueTerm must succeed first: it loads terms
 * newest-first, builds one cache per term, picks the starting league and sort, and sets m_started,
 * which gates the term and sort change handlers. After that, OpenRanking, OpenReward and
 * OpenPlayerInfo look in CacheTerms for the selected term and league and call the server only on a
 * miss. Each response callback stores the data and redraws the matching part, which reads it back
 * through SelectedRankingPlayers or SelectedRewards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class LeagueCommonData
{
    //--------------------------------------------------------
    // ソート条件
    //--------------------------------------------------------
    private class SortConditions
    {
        /// <summary>
        /// Maps a position in the sort bar to its sort condition; the keys are the positions used
        /// by the player's sort bar.
        /// </summary>
        private Dictionary<int, CondOne> m_sort_dict;

        public string[] SortNamesByPlayer
        {
            get; private set;
        }

        public string[] SortNamesByOther
        {
            get; private set;
        }

        /// <summary>
        /// The player's league and other leagues keep separate indices, so switching between them
        /// restores each one's last choice; LeagueCommonData.SelectedSortIndex decides which one
        /// applies.
        /// </summary>
        public int SortIndexByPlayer
        {
            get; set;
        }

        public int SortIndexByOther
        {
            get; set;
        }

        public int DefaultSortIndexByPlayer
        {
            get; private set;
        }

        public int DefaultSortIndexByOther
        {
            get; private set;
        }

        /// <summary>
        /// With use_bottom the keys are 0 Top, 1 Bottom, 2 Around; without it they are 0 Top, 1
        /// Around. Around is flagged player-league-only and is the last key in both cases.
        /// </summary>
        public SortConditions(bool use_bottom)
        {
            m_sort_dict = new Dictionary<int, CondOne>();

            if (use_bottom) {
                // 上位10位から見るか、下位10位から見るか選べる場合がある
                m_sort_dict[0] = new CondOne(League.SortType.Top, Localization.Get("LEAGUE_TOP_RANKING_SORT_TOP"));
                m_sort_dict[1] = new CondOne(League.SortType.Bottom, Localization.Get("LEAGUE_TOP_RANKING_SORT_BOTTOM"));
                m_sort_dict[2] = new CondOne(League.SortType.Around, Localization.Get("LEAGUE_TOP_RANKING_SORT_AROUND"), true);
                DefaultSortIndexByPlayer = 2;	// プレイヤーのリーグを見る時は「自分の周囲」を見せたい
                DefaultSortIndexByOther = 0;	// 他のリーグを見る時は「上位」を見せたい
            } else {
                // 上位10位からのみ
                m_sort_dict[0] = new CondOne(League.SortType.Top, Localization.Get("LEAGUE_TOP_RANKING_SORT_TOP"));
                m_sort_dict[1] = new CondOne(League.SortType.Around, Localization.Get("LEAGUE_TOP_RANKING_SORT_AROUND"), true);
                DefaultSortIndexByPlayer = 1;
                DefaultSortIndexByOther = 0;
            }

            SortNamesByPlayer = m_sort_dict.Select(item => item.Value.Name).ToArray();
            // Leaves out Around, so the bar for another league offers Top, plus Bottom when it is
            // enabled.
            SortNamesByOther = m_sort_dict.Where(item => !item.Value.UsePlayerLeagueOnly).Select(item => item.Value.Name).ToArray();

            SortIndexByPlayer = DefaultSortIndexByPlayer;
            SortIndexByOther = DefaultSortIndexByOther;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an index with no entry, e.g. index 2 when use_bottom is
        /// off.
        /// </summary>
        public int Index2SortType(int index)
        {
            return m_sort_dict[index].SortType;
        }

        public int SortType2Index(int sort_type)
        {
            // Returns the key of the first entry with that sort type; First throws
            // InvalidOperationException when nothing matches, e.g. Bottom when use_bottom is off.
            return m_sort_dict.Where(item => item.Value.SortType == sort_type).First().Key;
        }

        /// <summary>
        /// One selectable sort: the server sort type, its localized label, and whether it applies
        /// only when viewing the player's own league.
        /// </summary>
        private class CondOne
        {
            public CondOne(int sort_type, string name, bool use_player_league_only = false)
            {
                SortType = sort_type;
                Name = name;
                UsePlayerLeagueOnly = use_player_league_only;
            }

            public int SortType { get; private set; }
            public string Name { get; private set; }
            public bool UsePlayerLeagueOnly { get; private set; }
        }
    }

    private PopupList m_term_bar;
    private LeagueRankingWindowParts_Player m_player_parts;
    private LeagueRankingWindowParts_League m_league_parts;
    private LeagueRankingWindowParts_Ranking m_ranking_parts;
    private LeagueRankingWindowParts_Reward m_reward_parts;
    private LeagueRankingWindow.StartParam m_start_param;

    //--------------------------------------------------------
    // API通信用
    //--------------------------------------------------------
    private ConnectBase m_Connector = new ConnectBase();

    //--------------------------------------------------------
    // データキャッシュ
    //--------------------------------------------------------
    public class CacheByLeague
    {
        /// <summary>
        /// Per-league cache: Rewards stays null until AddRewards is called, Sort is keyed by sort
        /// type and PlayerInfo by user id.
        /// </summary>
        public SvLeagueRankingReward[] Rewards;
        public Dictionary<int, SvLeagueRankingPlayer[]> Sort = new Dictionary<int, SvLeagueRankingPlayer[]>();
        public Dictionary<int, GameGetLeaguePlayerInfoResponse> PlayerInfo = new Dictionary<int, GameGetLeaguePlayerInfoResponse>();
    }

    /// <summary>
    /// All cached server data for one term, keyed by league id. Each Exist method is its Get result
    /// compared with null, and each Add method creates the league entry on demand and overwrites
    /// any earlier value.
    /// </summary>
    public class CacheByTerm
    {
        public Dictionary<int, CacheByLeague> League = new Dictionary<int, CacheByLeague>();

        public CacheByTerm(string name)
        {
            Name = name;
        }

        public string Name
        {
            get; private set;
        }

        public bool ExistRankingPlayers(int league_id, int sort_type)
        {
            return GetRankingPlayers(league_id, sort_type) != null;
        }

        public SvLeagueRankingPlayer[] GetRankingPlayers(int league_id, int sort_type)
        {
            if (League.ContainsKey(league_id) && League[league_id].Sort.ContainsKey(sort_type)) {
                return League[league_id].Sort[sort_type];
            }
            return null;
        }

        public void AddRankingPlayers(int league_id, int sort_type, SvLeagueRankingPlayer[] players)
        {
            if (!League.ContainsKey(league_id)) {
                League[league_id] = new CacheByLeague();
            }
            League[league_id].Sort[sort_type] = players;
        }

        public bool ExistRewards(int league_id)
        {
            return GetRewards(league_id) != null;
        }

        public SvLeagueRankingReward[] GetRewards(int league_id)
        {
            // A league entry can exist because of ranking or player-info data while Rewards is
            // still null, so ExistRewards stays false until rewards themselves are added.
            if (League.ContainsKey(league_id)) {
                return League[league_id].Rewards;
            }
            return null;
        }

        public void AddRewards(int league_id, SvLeagueRankingReward[] rewards)
        {
            if (!League.ContainsKey(league_id)) {
                League[league_id] = new CacheByLeague();
            }
            League[league_id].Rewards = rewards;
        }

        public bool ExistPlayerInfo(int league_id, int user_id)
        {
            return GetPlayerInfo(league_id, user_id) != null;
        }

        public GameGetLeaguePlayerInfoResponse GetPlayerInfo(int league_id, int user_id)
        {
            if (League.ContainsKey(league_id) && League[league_id].PlayerInfo.ContainsKey(user_id)) {
                return League[league_id].PlayerInfo[user_id];
            }
            return null;
        }

        public void AddPlayerInfo(int league_id, int user_id, GameGetLeaguePlayerInfoResponse player_info)
        {
            if (!League.ContainsKey(league_id)) {
                League[league_id] = new CacheByLeague();
            }
            League[league_id].PlayerInfo[user_id] = player_info;
        }
    }

    //--------------------------------------------------------
    // パブリックメンバ
    //--------------------------------------------------------
    public League.Type LeagueType { get; private set; }
    /// <summary>
    /// True shows the ranking part and false the reward part; SwitchRankingMode changes this value
    /// and both parts together.
    /// </summary>
    public bool RankingMode { get; private set; }

    public event Action eventStarted;
    public event Action eventVisitFriend;

    //--------------------------------------------------------

    public int SelectedTermID
    {
        // SelectedTerm and the other term properties index m_terms, which is null until
        // GetLeagueTerm succeeds, so they can only be read after that.
        get { return SelectedTerm.term_id; }
    }

    public SvLeagueTerm SelectedTerm
    {
        get { return m_terms[m_selected_term_idx]; }
    }

    // 現在のリーグ
    public int[] GetCurrentLeagus
    {
        get { return m_terms[m_selected_term_idx].leagues; }
    }

    // 選択中のリーグ
    public int SelectedLeagueID { get; private set; }

    // 選択中のソートのインデックス
    public int SelectedSortIndex
    {
        get
        {
            // Both the getter and the setter branch on IsSelectedPlayerLeague, which compares
            // against SelectedLeagueID. SelectedLeagueID must therefore be set before the index is
            // read or written, as GetLeagueTerm does.
            return IsSelectedPlayerLeague ? m_sort_conds.SortIndexByPlayer : m_sort_conds.SortIndexByOther;
        }
        private set
        {
            if (IsSelectedPlayerLeague) {
                m_sort_conds.SortIndexByPlayer = value;
            } else {
                m_sort_conds.SortIndexByOther = value;
            }
        }
    }

    // 選択中のソートの種類
    public int SelectedSortType
    {
        get
        {
            // Example: with the bottom option enabled and another league selected,
            // SortIndexByOther 1 gives SortType.Bottom; the player's league with index 2 gives
            // Around.
            return m_sort_conds.Index2SortType(SelectedSortIndex);
        }
    }

    // 一番上のリーグ
    public int TopLeagueID
    {
        get
        {
            // Array.Sort orders the leagues ascending by LeagueUtil.GetLeagueOrder, so index 0
            // holds the smallest order, the league HigherRankThan ranks highest. An empty leagues
            // array makes leagues[0] throw.
            int[] leagues = GetCurrentLeagus;
            Array.Sort(leagues, (a, b) => LeagueUtil.GetLeagueOrder(a) - LeagueUtil.GetLeagueOrder(b));
            return leagues[0];
        }
    }

    // プレイヤーの最高を取ったリーグデータ
    public SvUserLeagueData PlayerLeagueData
    {
        get { return SelectedTerm.league_data; }
    }

    // プレイヤー情報
    public SvLeagueRankingPlayer Player
    {
        get
        {
            // Refreshes the single shared m_player with the selected term's rank and points on
            // every read. With no league data it reports rank -1 and 0 points, which the rank
            // comparisons treat as unranked.
            SvUserLeagueData league_data = m_terms[m_selected_term_idx].league_data;
            if (league_data != null) {
                m_player.rank = league_data.rank;
                m_player.point = league_data.point;
            } else {
                m_player.rank = -1;
                m_player.point = 0;
            }
            return m_player;
        }
    }

    // プレイヤーの最高を取ったリーグのリーグID
    public int PlayerLeagueID
    {
        // Unlike Player, this reads league_data without a null check, so the selected term is
        // expected to carry league data; IsSelectedPlayerLeague depends on it too.
        get { return SelectedTerm.league_data.league_id; }
    }

    // プレイヤーのランク
    public int PlayerRank
    {
        get { return m_terms[m_selected_term_idx].league_data.rank; }
    }

    // プレイヤーのリーグを選択しているか
    public bool IsSelectedPlayerLeague
    {
        get { return PlayerLeagueID == SelectedLeagueID; }
    }

    // 最新のタームを選択しているか
    public bool IsSelectedNewestTerm
    {
        // GetLeagueTerm sorts terms by descending term_id, so index 0 is the newest term.
        get { return m_selected_term_idx == 0; }
    }

    // 昇格/降格情報
    public string NewestRankInfo
    {
        get; private set;
    }

    // 報酬配布時間
    public long NextRewardGrandTime
    {
        // Always taken from m_terms[0], the newest term, whichever term is selected.
        get { return m_terms[0].reward_grant_time; }
    }

    // 自動ランキングスクロールが有効か
    public bool UseAutoRankingScroll
    {
        get
        {
            // Auto scrolling applies only when the player's own league is shown with the Around
            // sort.
            return IsSelectedPlayerLeague && (SelectedSortType == League.SortType.Around);
        }
    }

    public SvLeagueRankingReward[] SelectedRewards
    {
        get
        {
            // Both return null until the matching server response has been cached. They throw
            // KeyNotFoundException if the selected term has no CacheByTerm, and GetLeagueTerm
            // creates one for each term.
            return CacheTerms[SelectedTermID].GetRewards(SelectedLeagueID);
        }
    }

    public SvLeagueRankingPlayer[] SelectedRankingPlayers
    {
        get
        {
            return CacheTerms[SelectedTermID].GetRankingPlayers(SelectedLeagueID, SelectedSortType);
        }
    }

    /// <summary>
    /// Keyed by term_id. GetLeagueTerm creates one CacheByTerm per term, replacing any earlier one,
    /// and Dispose empties the dictionary.
    /// </summary>
    public Dictionary<int, CacheByTerm> CacheTerms
    {
        get; private set;
    }

    public SvLeagueTerm[] TermAll
    {
        get { return m_terms; }
    }

    //--------------------------------------------------------
    // プライベートメンバ
    //--------------------------------------------------------
    private SvLeagueTerm[] m_terms;

    private SortConditions m_sort_conds;
    private int m_selected_term_idx;
    private SvLeagueRankingPlayer m_player;

    /// <summary>
    /// League type for requests, derived from LeagueType in the constructor and sent with every
    /// request below.
    /// </summary>
    private int m_req_league_type;

    /// <summary>
    /// Set only at the end of a successful GetLeagueTerm response; until then OnChanged_Term and
    /// OnChanged_RankingSort return without doing anything.
    /// </summary>
    private bool m_started;

    //--------------------------------------------------------

    public LeagueCommonData(League.Type type, PopupList term_bar, LeagueRankingWindowParts_Player player_parts,
                            LeagueRankingWindowParts_League league_parts, LeagueRankingWindowParts_Ranking ranking_parts,
                            LeagueRankingWindowParts_Reward reward_parts, LeagueRankingWindow.StartParam start_param)
    {
        LeagueType = type;
        m_term_bar = term_bar;
        m_player_parts = player_parts;
        m_league_parts = league_parts;
        m_ranking_parts = ranking_parts;
        m_reward_parts = reward_parts;
        m_start_param = start_param;

        CacheTerms = new Dictionary<int, CacheByTerm>();

        m_req_league_type = LeagueUtil.GetRequestLeagueType(LeagueType);

        // 初期化
        m_player = new SvLeagueRankingPlayer();
        // The bottom sort is offered only when the LEAGUE_SORT_BOTTOM game function is enabled,
        // and that choice fixes the sort list for this object's lifetime.
        m_sort_conds = new SortConditions(GameFunction.IsEnabled(GameFunction.EnableType.LEAGUE_SORT_BOTTOM));
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Resets the selection and fills m_player from the signed-in user before the parts are
        // initialized with this object. It fetches nothing, so GetLeagueTerm is still needed
        // before term-dependent members are used.
        SelectedLeagueID = 0;
        m_selected_term_idx = 0;
        RankingMode = true;
        CreatePlayerInfo();

        m_player_parts.Init(this);
        m_league_parts.Init(this);
        m_ranking_parts.Init(this);
        m_reward_parts.Init(this);
    }

    /// <summary>
    /// 終了
    /// </summary>
    public void Dispose()
    {
        // Releases only the cached server data; the parts, the connector and the event subscribers
        // are left as they are.
        CacheTerms.Clear();
    }

    /// <summary>
    /// パーツ更新
    /// </summary>
    public void UpdateParts()
    {
        m_player_parts.UpdateParts();
        m_league_parts.UpdateParts();
        m_ranking_parts.UpdateParts();
        m_reward_parts.UpdateParts();
    }

    // 通信
    public void Abort()
    {
        // Cancels the request in progress, if any, on the single connector that every request
        // method here shares.
        if (m_Connector.IsConnecting) {
            m_Connector.Abort();
        }
    }

    //--------------------------------------------------------

    // ランキングソート変更
    public void OnChanged_RankingSort(int index)
    {
        if (!m_started) {
            return;
        }

        // Stores the index in the slot for the current kind of league, then reopens the same
        // league so the new sort is shown from cache or fetched.
        SelectedSortIndex = index;
        OpenRanking(SelectedLeagueID);
    }

    // ランキングソートリセット
    public void ResetRankingSort(int league_id)
    {
        string[] sort_names;

        // Only the player's league offers Around. This rebuilds the bar's labels but leaves the
        // stored sort index unchanged.
        if (league_id == PlayerLeagueID) {
            sort_names = m_sort_conds.SortNamesByPlayer;
        } else {
            sort_names = m_sort_conds.SortNamesByOther;
        }

        m_ranking_parts.CreateRankingSortBar(sort_names);
    }

    public void OpenRanking(int league_id)
    {
        SelectedLeagueID = league_id;

        // Switches mode and highlights the league before loading, so the right part is visible
        // whether the data comes from cache or later from the server callback.
        SwitchRankingMode(true);
        m_league_parts.SetActiveButtonEff_Ranking(league_id);

        int sort_type = SelectedSortType;
        if (CacheTerms[SelectedTermID].ExistRankingPlayers(league_id, sort_type)) {
            // キャッシュがあれば再描画するだけ
            m_ranking_parts.UpdateParts();
        } else {
            // キャッシュが無いので取りに行く
            GetLeagueRankingData(SelectedTermID, league_id, sort_type);
        }
    }

    // ランキングソートリセット付き
    public void OpenRankingWithResetSort(int league_id)
    {
        // Only selects the league and rebuilds the sort bar; it neither switches mode nor requests
        // or redraws the ranking itself.
        SelectedLeagueID = league_id;

        ResetRankingSort(SelectedLeagueID);
    }

    public void OpenReward(int league_id)
    {
        SelectedLeagueID = league_id;

        SwitchRankingMode(false);
        m_league_parts.SetActiveButtonEff_Reward(league_id);

        if (CacheTerms[SelectedTermID].ExistRewards(league_id)) {
            // キャッシュがあれば再描画するだけ
            m_reward_parts.UpdateParts();
        } else {
            // キャッシュが無いので取りに行く
            GetLeagueRankingRewardData(league_id);
        }
    }

    public void OpenPlayerInfo(SvLeagueRankingPlayer player, int league_id)
    {
        // Player info is cached per term, league and user id. A hit opens the info popup at once,
        // and a miss opens it from the response callback.
        GameGetLeaguePlayerInfoResponse player_info = CacheTerms[SelectedTermID].GetPlayerInfo(league_id, player.user_id);
        if (player_info != null) {
            // 情報をキャッシュしてあれば表示するだけ
            LeagueRankingPlayerInfo.Create(this, player, league_id, player_info);
        } else {
            // 情報がキャッシュに無いので取得する
            GetLeaguePlayerInfoData(player, league_id);
        }
    }

    public void OpenReplayLog(int league_id)
    {
        // Replay logs are not cached, so each call sends a new request.
        GetReplayLogData(league_id);
    }

    private void CreatePlayerInfo()
    {
        // Fills m_player's identity and leader-hero fields once; rank and point are filled later
        // by the Player getter.
        m_player.name = UserDataManager.Param.name;
        m_player.user_id = UserDataManager.UserID;
        m_player.level = UserDataManager.Param.level;

        SvUserHeroData leader_hero = UserDataManager.LeaderUserHeroData;
        HeroWork work = new HeroWork(leader_hero);

        m_player.hero_id = work.HeroId;
        m_player.hero_level = work.Level;
        m_player.hero_rarity = work.Rarity;
        m_player.hero_job_level = work.JobLevel;
        m_player.hero_awakening = leader_hero.awakening_type;
    }

    // リザルト/報酬を切り替える
    private void SwitchRankingMode(bool ranking_mode)
    {
        // RankingMode and the two parts are always switched together, so exactly one of the
        // ranking and reward parts is active.
        RankingMode = ranking_mode;
        m_ranking_parts.SetActive(RankingMode);
        m_reward_parts.SetActive(!RankingMode);
    }

    private void CreateTermBar()
    {
        string[] names = m_terms.Select(term => term.name).ToArray();
        // Labels come from m_terms in newest-first order, and OnChanged_Term uses the index it
        // receives directly as m_selected_term_idx.
        m_term_bar.CreateSortList(OnChanged_Term, names, m_selected_term_idx);
    }

    // タームを変更した
    private void OnChanged_Term(int term_idx)
    {
        if (!m_started) {
            return;
        }

        // Captured before the term changes, because afterwards IsSelectedPlayerLeague compares
        // against the new term's player league.
        bool is_player_league_before = IsSelectedPlayerLeague;

        m_selected_term_idx = term_idx;

        m_player_parts.UpdateParts();
        m_league_parts.UpdateParts();

        // In ranking mode the league is chosen again for the new term. If the player's own league
        // was shown and LeagueUtil.IsEntry holds for the new term, the player's league is kept.
        // Otherwise, including when another league was shown, the new term's top league is chosen.
        if (RankingMode) {
            // リザルトだったら特殊検索を挟んでリザルト表示
            if (is_player_league_before) {
                if (LeagueUtil.IsEntry(PlayerLeagueID)) {
                    // 表示分があるので自分の表示しているリーグ
                    SelectedLeagueID = PlayerLeagueID;
                } else {
                    // 表示分が無いので最上位リーグ
                    SelectedLeagueID = TopLeagueID;
                }
            } else {
                // 前回表示したリーグの表示分が無いので最上位リーグ
                SelectedLeagueID = TopLeagueID;
            }

            // Rebuilds the sort bar for the chosen league without resetting the stored sort index.
            OpenRankingWithResetSort(SelectedLeagueID);
        } else {
            // 報酬だったら報酬表示
            OpenReward(SelectedLeagueID);
        }
    }

    //--------------------------------------------------------

    // リーグタームを取得する
    public void GetLeagueTerm()
    {
        m_Connector.Request(
                GameGetLeagueTermRequest.Create(m_req_league_type),
                (bool success, ServerWebResponse response) => {
                    if (this == null) {
                        // 呼び出されたのがウィンドウクローズ後で色々破棄されてたら無視
                        return;
                    }

                    if (success) {
                        GameGetLeagueTermResponse cast_response = (GameGetLeagueTermResponse)response;

                        // The terms and rank_info replace any previous values, and the loop below
                        // also replaces every term cache.
                        m_terms = cast_response.terms;
                        NewestRankInfo = cast_response.rank_info;

                        // 並び順変えとく
                        Array.Sort(m_terms, (SvLeagueTerm a, SvLeagueTerm b) => b.term_id - a.term_id );

                        // キャッシュ作る
                        for (int i = 0 ; i < m_terms.Length ; ++i) {
                            // At this point the terms are newest first (ids 11, 13, 12 become 13,
                            // 12, 11), and each term gets an empty cache keyed by its id.
                            CacheTerms[m_terms[i].term_id] = new CacheByTerm(m_terms[i].name);
                        }

                        // ランキングデータは本データのキャッシュに入れておく
                        if (LeagueUtil.IsEntry(PlayerLeagueID)) {
                            // The term response already carries the player's surrounding ranking.
                            // It is stored as Around under the selected term (index 0, the newest,
                            // after Init), so opening the player's league needs no second request.
                            SelectedLeagueID = PlayerLeagueID;

                            var cache = CacheTerms[SelectedTermID];
                            cache.AddRankingPlayers(PlayerLeagueID, League.SortType.Around, cast_response.ranking_players);
                        } else {
                            SelectedLeagueID = TopLeagueID;
                        }

                        CreateTermBar();

                        // SelectedLeagueID is set first because this setter uses it to pick the
                        // player or other-league slot.
                        SelectedSortIndex =
                                IsSelectedPlayerLeague
                                ? m_sort_conds.DefaultSortIndexByPlayer
                                : m_sort_conds.DefaultSortIndexByOther;
                        ResetRankingSort(SelectedLeagueID);	// ソートバーを先に作りたい

                        m_league_parts.UpdateParts();
                        m_player_parts.UpdateParts();

                        m_league_parts.SetActive(true);
                        m_player_parts.SetActive(true);

                        // Without a start parameter the window opens on the ranking; a StartParam
                        // whose RankingMode is false opens the reward list instead.
                        if (m_start_param == null || m_start_param.RankingMode) {
                            OpenRanking(SelectedLeagueID);
                        } else {
                            OpenReward(SelectedLeagueID);
                        }

                        if (eventStarted != null) {
                            eventStarted();
                        }

                        // Set only after all the setup above, so the change handlers ignore
                        // anything that arrives before setup completes.
                        m_started = true;
                    }
                },
                false,
                true
        );
    }

    // リーグランキング情報を取得する
    public void GetLeagueRankingData(int term_id, int league_id, int sort_type)
    {
        m_Connector.Request(
                GameGetLeagueRankingRequest.Create(m_req_league_type, term_id, league_id, sort_type),
                (bool success, ServerWebResponse response) => {
                    if (this == null) {
                        // 呼び出されたのがウィンドウクローズ後で色々破棄されてたら無視
                        return;
                    }

                    if (success) {
                        GameGetLeagueRankingResponse cast_response = (GameGetLeagueRankingResponse)response;

                        // Stored under the term_id that was requested; an existing entry is kept.
                        if (!CacheTerms[term_id].ExistRankingPlayers(league_id, sort_type)) {
                            CacheTerms[term_id].AddRankingPlayers(league_id, sort_type, cast_response.ranking_players);
                        }

                        // Redraws even when an existing entry was kept; the part reads whatever
                        // the current term, league and sort point to.
                        m_ranking_parts.UpdateParts();
                    }
                },
                false,
                true  // ネットワークモーダルダイアログを表示しない
        );
    }

    // リーグランキング報酬情報を取得する
    public void GetLeagueRankingRewardData(int league_id)
    {
        m_Connector.Request(
                GameGetLeagueRankingRewardRequest.Create(m_req_league_type, league_id),
                (bool success, ServerWebResponse response) => {
                    if (this == null) {
                        // 呼び出されたのがウィンドウクローズ後で色々破棄されてたら無視
                        return;
                    }

                    if (success) {
                        GameGetLeagueRankingRewardResponse cast_response = (GameGetLeagueRankingRewardResponse)response;

                        // The reward request carries no term id, and the list is stored under
                        // whichever term is selected when the response arrives.
                        if (!CacheTerms[SelectedTermID].ExistRewards(league_id)) {
                            CacheTerms[SelectedTermID].AddRewards(league_id, cast_response.reward_list);
                        }

                        m_reward_parts.UpdateParts();
                    }
                },
                false,
                true  // ネットワークモーダルダイアログを表示しない
        );
    }

    // リーグプレイヤー情報を取得する
    public void GetLeaguePlayerInfoData(SvLeagueRankingPlayer player, int league_id)
    {
        // Captured before the request, so the response is cached under the term selected at
        // request time even if the term changes while waiting. league_id serves only as a cache
        // key and for the popup.
        int term_id = SelectedTermID;
        m_Connector.Request(
                GameGetLeaguePlayerInfoRequest.Create(m_req_league_type, player.user_id, term_id),
                (bool success, ServerWebResponse response) => {
                    if (this == null) {
                        // 呼び出されたのがウィンドウクローズ後で色々破棄されてたら無視
                        return;
                    }

                    if (success) {
                        GameGetLeaguePlayerInfoResponse cast_response = (GameGetLeaguePlayerInfoResponse)response;

                        if (!CacheTerms[term_id].ExistPlayerInfo(league_id, player.user_id)) {
                            CacheTerms[term_id].AddPlayerInfo(league_id, player.user_id, cast_response);
                        }

                        LeagueRankingPlayerInfo.Create(this, player, league_id, cast_response);
                    }
                },
                false,
                true  // ネットワークモーダルダイアログを表示しない
        );
    }

    // リプレイログを取得する
    public void GetReplayLogData(int league_id)
    {
        m_Connector.Request(
                GameGetLeagueReplayLogRequest.Create(m_req_league_type, league_id),
                (bool success, ServerWebResponse response) => {
                    if (this == null) {
                        // 呼び出されたのがウィンドウクローズ後で色々破棄されてたら無視
                        return;
                    }

                    if (success) {
                        GameGetLeagueReplayLogResponse cast_response = (GameGetLeagueReplayLogResponse)response;

                        LeagueReplayLogWindow.Create(this, cast_response.replay_logs);
                    }
                },
                false,
                true
        );
    }

    // 指定フレンドを訪問
    public void VisitFriend(int user_id, string name, int level)
    {
        if (eventVisitFriend != null) {
            eventVisitFriend();
        }

        // eventVisitFriend subscribers are notified before the visit is sent on the shared
        // connector.
        FriendUtil.VisitFriend(user_id, name, level, m_Connector);
    }

    // 指定フレンドにフレンド申請を送る
    public void RequestFriend(int user_id, string user_name)
    {
        // Only a successful request shows the completion dialog with user_name; on failure this
        // callback does nothing.
        System.Action<bool, ServerWebResponse> response_action = (bool success, ServerWebResponse response) => {
            if (success) {
                FriendUtil.OpenRequestedCompleteDialog(user_name);
            }
        };

        FriendUtil.RequestFriend sender = FriendUtil.CreateRequestFriend(m_Connector, response_action);
        // Sends the REQUESTED status for the given user id through the shared connector.
        sender.SendRequest(user_id, UserFriendStatus.type.REQUESTED);
    }
}
