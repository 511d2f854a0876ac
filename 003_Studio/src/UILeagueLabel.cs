/*
 * Shows a user's league badge as icon-tagged rank text over background sprites. SetLeagueData
 * chooses between building the rank text from league data and writing the not-entered text when
 * the data is null. Both paths set every background to the fixed sprite for the league type.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// リーグアイコンラベルクラス
/// </summary>
public class UILeagueLabel : MonoBehaviour
{
    /// <summary>
    /// ランク
    /// </summary>
    [SerializeField]
    private UICustomLabel m_rank;

    /// <summary>
    /// 背景スプライト配列
    /// </summary>
    [SerializeField]
    private UISprite[] m_bg;

	/// <summary>
	/// ランク表記にリーグブロックを付けるかどうか 
	/// </summary>
	[SerializeField]
	private bool m_rank_with_block;

    /// <summary>
    /// リーグの情報を設定
    /// </summary>
    /// <param name="data">リーグ情報</param>
    public void SetLeagueData(League.Type type, SvUserLeagueData data)
    {
        if (data != null)
        {
            // Non-null data can still describe a user outside any league; SetRank checks the
            // league id itself.
            this.SetRank(data);
            this.SetBgSprite(type);
        }
        else
        {
            this.SetDefault(type);
        }
    }

    /// <summary>
    /// デフォルトの設定
    /// </summary>
    private void SetDefault(League.Type type)
    {
        if (m_rank)
        {
            m_rank.text = LeagueUtil.GetNotEntryText();
        }

        this.SetBgSprite(type);
	}

	/// <summary>
	/// リーグ情報からランクに反映する
	/// </summary>
	private void SetRank(SvUserLeagueData data)
	{
		// ユーザーデータ
		if (!m_rank)
		{
			return;
		}

		// IconTagを付けて文字列整形
		var sb = new StringBuilder();
		// For example, league_id 3, rank 12 and block "A" with m_rank_with_block set give the
		// league's 24-size icon tag, then LEAGUE_RANK formatted with 12, then LEAGUE_BLOCK_WRAP
		// formatted with "A". A league_id of 0 or below gives only the not-entered text.
		if (LeagueUtil.IsEntry(data.league_id))
		{
			sb.Append(IconTagDef.League.Get_24(data.league_id));
			sb.Append(LeagueUtil.GetRankText(data.rank));

			// ブロック名を追加する場合
			if (m_rank_with_block)
			{
				// An empty block name adds nothing, because GetBlockNameText returns an empty
				// string.
				sb.Append(LeagueUtil.GetBlockNameText(data.block_name, wrap:true));
			}
		}
		else
		{
			sb.Append(LeagueUtil.GetNotEntryText());
		}

        m_rank.SetTagText(sb.ToString());
    }

    /// <summary>
    /// 背景スプライト名を設定 
    /// </summary>
	private void SetBgSprite(League.Type type)
    {
        if (m_bg == null)
        {
            return;
        }

        // 固定値にする
        for (int i = 0; i < m_bg.Length; ++i)
        {
			// Every background gets the same sprite, chosen by league type alone, so the league id
			// never changes the background.
			m_bg[i].spriteName = LeagueUtil.GetLeagueBgSpriteFixed(type);
        }
	}
}
