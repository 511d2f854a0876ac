/*
 * Fills the player summary panel from LeagueCommonData. Awake blanks every label, and Init wires
 * the panel's click to open the player's info. UpdateParts writes the name, then either rank,
 * points, league icon, block and hint when the player belongs to a league, or a not-belonging
 * message otherwise. It then refreshes the hero icon, which is created once and reused.
 */
using UnityEngine;

public class LeagueRankingWindowParts_Player : LeagueRankingWindowParts_Base
{
    //--------------------------
    //-- Inspector
    //--------------------------
    [SerializeField] private UISprite m_league_icon;
    [SerializeField] private UILabel m_name;
    [SerializeField] private UILabel m_rank;
    [SerializeField] private UILabel m_point;
    [SerializeField] private UILabel m_league_block;
    [SerializeField] private UILabel m_hint;
    [SerializeField] private Transform m_icon_root;
    [SerializeField] private UIButton m_clicked_player_parts;


    //-------------------------
    //-- 非公開メンバ
    //-------------------------
    private HeroIcon m_hero_icon;
    /// <summary>
    /// Kept from the last UpdateParts for the click handler; null before the first update.
    /// </summary>
    private SvLeagueRankingPlayer m_player;


    //==============================
    // unity
    //==============================
    protected override void Awake()
    {
        base.Awake();

        m_league_icon.spriteName = string.Empty;
        m_name.text = string.Empty;
        m_rank.text = string.Empty;
        m_point.text = string.Empty;
        m_league_block.text = string.Empty;
        m_hint.text = string.Empty;
    }

    //==============================
    // LeagueRankingWindowParts_Base
    //==============================
    public override void Init( LeagueCommonData comm )
    {
        base.Init(comm);

        m_clicked_player_parts.onClick.Clear();
        EventDelegate.Add(m_clicked_player_parts.onClick, OnClicked_PlayerParts);
    }

    public override void UpdateParts()
    {
        m_player = m_comm.Player;
        m_name.text = m_player.name;

        // Rank, points, icon and block appear only when the player's league counts as an entry.
        if (LeagueUtil.IsEntry(m_comm.PlayerLeagueID))
        {
            m_rank.text = LeagueUtil.GetRankText(m_player.rank);
            m_point.text = LeagueUtil.GetPointText(m_player.point);

            var user_data = m_comm.PlayerLeagueData;
            m_league_icon.spriteName = LeagueUtil.GetLeagueIconSprite(user_data.league_id);
            m_league_block.text = LeagueUtil.GetBlockNameText(user_data.block_name);

            // The rank status hint is shown only when the newest term is selected.
            if (m_comm.IsSelectedNewestTerm)
            {
                m_hint.text = LeagueUtil.GetRankStatusText(m_comm.SelectedTerm.league_data.rank_status);
            }
            else
            {
                m_hint.text = string.Empty;
            }
        }
        else
        {
            m_league_icon.spriteName = string.Empty;
            m_rank.text = Localization.Get("LEAGUE_TOP_NOT_BELONG");
            m_point.text = string.Empty;
            m_league_block.text = string.Empty;
            m_hint.text = string.Empty;
        }

        SetHeroIcon(m_player);
    }

    //==============================
    // details
    //==============================
    /// <summary>
    /// ヒーローアイコン設定
    /// </summary>
    private void SetHeroIcon(SvLeagueRankingPlayer player)
    {
        // The first call creates the icon under m_icon_root; later calls rebuild the hero data and
        // update the same icon.
        if (m_hero_icon == null)
        {
            m_hero_icon = LeagueUtil.CreateHeroIcon(m_icon_root, player);
        }
        else
        {
            var hero_id = player.hero_id;
            var awoken = HeroUtil.IsAwoken(hero_id);
            var hero_data = HeroUtil.Convert2UserData(hero_id, player.hero_level, player.hero_rarity, 0, 0, awoken, player.hero_job_level);
            m_hero_icon.SetHero(hero_data, awoken, HeroUtil.GetEventSpecialPoint(hero_id), 0f);
        }
    }


    //==============================
    // event
    //==============================
    /// <summary>
    /// プレイヤーの情報をクリックしたとき
    /// </summary>
    private void OnClicked_PlayerParts()
    {
        m_comm.OpenPlayerInfo(m_player, m_comm.PlayerLeagueID);
    }
}
