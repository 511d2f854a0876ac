/*
 * Shows one term's score gauges for both guilds and marks the losing side. Setup either marks the
 * loser at once or, in production mode, hides both marks until PlayCountUp animates the gauges.
 * When both gauges report done, the coroutine leaves production mode, reruns SetLoseObj and raises
 * CompleteCountUp.
 */
using System.Collections;
using UnityEngine;

public class GvGSeasonResultProductCell : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_vs;
    [SerializeField] 
    private GameObject m_pl_lose_set;
    [SerializeField] 
    private GameObject m_en_lose_set;
    [SerializeField] 
    private GvGResultGaugeSet m_pl_gauge_set;
    [SerializeField] 
    private GvGResultGaugeSet m_en_gauge_set;

    private SvGvGTermResult m_result_data;
    private bool m_play_production;

    private float m_count_up_value;
    private float m_duration;
    private bool m_count_up_comp;
    public bool CompleteCountUp { get { return m_count_up_comp; } }

    public void Setup( SvGvGTermResult result, bool play_production = false )
    {
        m_play_production = play_production;
        m_result_data = result;

        m_vs.text = Localization.Get("GVG_TERM_RESULT_VS");
        SetGaugeSet();
        SetLoseObj();
    }

    private void SetGaugeSet()
    {
        // The player side always uses the guild name from the guild data, while the enemy name
        // comes from the term result.
        m_pl_gauge_set.Setup( Guild.GuildData.guild_profile.guild_name, m_result_data.my_point , m_result_data.my_point_max, m_result_data.my_revival, m_play_production );
        m_en_gauge_set.Setup( m_result_data.en_name, m_result_data.en_point, m_result_data.en_point_max, m_result_data.en_revival, m_play_production );
    }

    private void SetLoseObj()
    {
        // In production mode both marks stay hidden until the count-up finishes.
        if( m_play_production )
        {
            m_pl_lose_set.SetActive(false);
            m_en_lose_set.SetActive(false);
            return;
        }

        if( m_result_data.my_point > m_result_data.en_point )
        {
            m_pl_lose_set.SetActive(false);
            m_en_lose_set.SetActive(true);
        }
        else if( m_result_data.my_point == m_result_data.en_point )
        {
            // Equal points is a draw, so neither side is marked.
            m_pl_lose_set.SetActive(false);
            m_en_lose_set.SetActive(false);
        }
        else
        {
            m_pl_lose_set.SetActive(true);
            m_en_lose_set.SetActive(false);
        }
    }

    public void PlayCountUp( float duration )
    {
        // Does nothing outside production mode, so CompleteCountUp stays false there.
        if( m_play_production == false )
        {
            return;
        }

        m_duration = duration;
        StartCoroutine(_PlayCountUp());
    }

    private IEnumerator _PlayCountUp()
    {
        m_count_up_comp = false;
        float frame_value = FrameValue();
        m_pl_gauge_set.StartCountUp(m_duration, frame_value);
        m_en_gauge_set.StartCountUp(m_duration, frame_value);

        while( !m_pl_gauge_set.IsComp || !m_en_gauge_set.IsComp )
        {
            yield return null;
        }

        m_play_production = false;
        SetLoseObj();

        m_count_up_comp = true;
    }

    private float FrameValue()
    {
        float max = (m_result_data.my_point <= m_result_data.en_point) ? m_result_data.en_point : m_result_data.my_point;
        // The per-frame step scales from the larger score using this frame's deltaTime. 1000
        // points, a 0.016 s frame and a 0.8 s duration give 20 per frame. The duration must be
        // above zero.
        float frame = max * Time.deltaTime / m_duration;
        return frame;
    }
}
