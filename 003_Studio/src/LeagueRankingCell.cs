/*
 * Displays one row of the league ranking list. Setup fills the name, rank, points, leader-hero
 * icon, own-player frame and next-status marker from an SvLeagueRankingPlayer. A click asks the
 * shared LeagueCommonData to open that player's info for the currently selected league. Dispose
 * releases the hero icon created by the first Setup.
 */
using UnityEngine;

public class LeagueRankingCell : MonoBehaviour
{
    // バインドパス
    [SerializeField]
    private UILabel m_name;

    [SerializeField]
    private UILabel m_rank;

    [SerializeField]
    private UILabel m_point;

    [SerializeField]
    private Transform m_icon_root;

    [SerializeField]
    private GameObject m_player_frame;

    [SerializeField]
    private GameObject[] m_next_status;

    [SerializeField]
    private UIButton m_cell_button;

    LeagueCommonData m_comm;
    int m_index;
    SvLeagueRankingPlayer m_player;

    HeroIcon m_hero_icon;

    void Awake()
    {
        // ボタンイベント紐付け
        m_cell_button.onClick.Clear();
        // Clearing first leaves OnClicked as the only click handler, even if the button already
        // had others bound.
        EventDelegate.Add(m_cell_button.onClick, OnClicked);
    }

    public void Setup(LeagueCommonData comm, int index, SvLeagueRankingPlayer player)
    {
        m_comm = comm;
        m_index = index;
        m_player = player;

        m_name.text = m_player.name;
        m_rank.text = LeagueUtil.GetRankText(m_player.rank);
        m_point.text = LeagueUtil.GetPointText(m_player.point);

        SetHeroIcon(m_player);

        SetPlayerFrame(player.user_id == UserDataManager.UserID);
        SetNextStatus();
    }

    public void Dispose()
    {
        if (m_hero_icon != null) {
            m_hero_icon.Dispose();
            m_hero_icon = null;
        }
    }

    private void SetHeroIcon(SvLeagueRankingPlayer player)
    {
        // The icon is created on the first call and reused afterwards; later calls only push the
        // new hero's data into the existing icon.
        if (m_hero_icon == null) {
            m_hero_icon = LeagueUtil.CreateHeroIcon(m_icon_root, player);
        } else {
            int hero_id = player.hero_id;
            bool is_awoken = HeroUtil.IsAwoken(hero_id);
            SvUserHeroData user_data = HeroUtil.Convert2UserData(
                    hero_id,
                    m_player.hero_level,
                    m_player.hero_rarity,
                    0,   // not use
                    0,   // not use
                    is_awoken,
                    m_player.hero_job_level
            );
            m_hero_icon.SetHero(user_data, is_awoken, HeroUtil.GetEventSpecialPoint(hero_id), 0.0f, false);
        }
    }

    private void SetPlayerFrame(bool active)
    {
        m_player_frame.gameObject.SetActive(active);
    }

    private void SetNextStatus()
    {
        //次が昇格、降格、かいなし
        for (int i = 0; i < m_next_status.Length; i++)
        {
            // Every marker is hidden first, so a cell set up again never keeps the previous
            // player's marker.
            m_next_status[i].gameObject.SetActive(false);
        }

        // rank_status 1 shows m_next_status[0] and 2 shows m_next_status[1]; 0 or any other value
        // leaves every marker hidden.
        switch (m_player.rank_status)
        {
            case 0:
                break;
            case 1:
                m_next_status[0].gameObject.SetActive(true);
                break;
            case 2:
                m_next_status[1].gameObject.SetActive(true);
                break;
        }
    }

    //--------------------------------------------------------
    // イベントハンドラ
    //--------------------------------------------------------

    // ボタンが押下された
    private void OnClicked()
    {
        // Uses the league selected at click time, not a value stored by Setup.
        m_comm.OpenPlayerInfo(m_player, m_comm.SelectedLeagueID);
    }
}
