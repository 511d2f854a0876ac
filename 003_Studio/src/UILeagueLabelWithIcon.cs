/*
 * Fills a league badge. A user entered in a league gets the icon, rank and block labels; otherwise
 * the icon and block are blank and the rank shows not-entered text. Backgrounds are set from the
 * league type in both cases. The icon and labels are optional and skipped when unassigned.
 */
using UnityEngine;

public class UILeagueLabelWithIcon : MonoBehaviour
{
    [SerializeField] private UISprite m_icon;
    [SerializeField] private UILabel m_rank;
    [SerializeField] private UILabel m_block;
    [SerializeField] private bool m_block_wrap_on = false;
    [SerializeField] private UISprite[] m_bg;
    
    public void SetLeagueData(League.Type type, SvUserLeagueData data)
    {
        // Null data, or a league id that LeagueUtil does not report as entered, falls back to
        // SetDefault.
        if(data != null && LeagueUtil.IsEntry(data.league_id))
        {
            SetIconSprite(data.league_id);
            SetRank(data);
            SetBlock(data.block_name);
            SetBgSprite(type);
        }
        else
        {
            // 未参加
            SetDefault(type);
        }
    }

    private void SetDefault(League.Type type)
    {
        if(m_icon)
        {
            m_icon.spriteName = string.Empty;
        }
        
        if(m_block)
        {
            m_block.text = string.Empty;
        }

        if(m_rank)
        {
            m_rank.text = LeagueUtil.GetNotEntryText();
        }

        SetBgSprite(type);
    }

    private void SetIconSprite(int league_id)
    {
        if(m_icon)
        {
            m_icon.spriteName = LeagueUtil.GetLeagueIconSprite(league_id);
        }
    }

    private void SetRank(SvUserLeagueData data)
    {
        if(m_rank)
        {
            m_rank.text = LeagueUtil.GetRankText(data.rank);
        }
    }

    private void SetBlock(string block)
    {
        if(m_block)
        {
            m_block.text = LeagueUtil.GetBlockNameText(block, m_block_wrap_on);
        }
    }

    private void SetBgSprite(League.Type type)
    {
        if(m_bg == null){ return; }

        // Every background gets the same sprite. The array itself may be absent, but each element
        // in it must be assigned.
        for(int i = 0; i < m_bg.Length; ++i)
        {
            m_bg[i].spriteName = LeagueUtil.GetLeagueBgSpriteFixed(type);
        }
    }
}
