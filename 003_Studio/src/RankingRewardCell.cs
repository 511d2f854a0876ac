/*
 * Fills one reward-tier row. It shows a new item icon under m_icon_root, up to two reward names
 * with counts, the rank or rank range the tier covers, optionally the viewer's current rank and
 * points, and a highlight frame. SetupCell creates a new icon on every call.
 */
using UnityEngine;

public class RankingRewardCell : MonoBehaviour
{
    public UILabel m_item_name1;

    public UILabel m_item_name2;

    public UILabel m_rank;

    public UILabel m_current_rank;

    public UILabel m_current_pt;

    public GameObject m_player_frame;

    public Transform m_icon_root;

    /// <summary>
    /// items must hold at least one entry, because items[0] is read unconditionally. With exactly
    /// one reward the icon shows that item; with more, it gets SetItem(-1, 0, 0) instead.
    /// </summary>
    public void SetupCell
        (
            int rank_min
            , int rank_max
            , SvItemData[] items
            , int current_rank = -1
            , int current_pt = -1
            , bool is_rank_in = false
        )
    {
        //報酬アイコン生成
        var icon = IconBase.Create<ItemIcon>(IconType.Item);
        icon.SetButtonStyle(false);

        if (items.Length == 1)
        {
            icon.SetItem(items[0], false);
        }
        else
        {
            icon.SetItem(-1, 0, 0);
        }

        //一行目第一報酬の名前テキストの挿入
        m_item_name1.text = ItemUtil.GetItemName(items[0].category, items[0].id) + "×" + items[0].num;

        //報酬数が2以上の場合は2つ目の報酬テキストを表示する
        if (items.Length >= 2)
        {
            //一行目第二報酬の名前テキストの挿入
            m_item_name2.text = ItemUtil.GetItemName(items[1].category, items[1].id) + "×" + items[1].num;
        }
        else
        {
            //必ず初期化しておく
            m_item_name2.text = string.Empty;
        }

        Transform item_icon = icon.transform;
        item_icon.parent = m_icon_root;
        item_icon.localPosition = Vector3.zero;
        item_icon.localRotation = Quaternion.identity;
        item_icon.localScale = Vector3.one;

        //報酬ランキング挿入
        string txt = Localization.Get("RANKING_INFO_RANK");

        //報酬対象の順位が1つだけのパターン
		if (rank_min == rank_max)
        {
            m_rank.text = string.Format(txt, rank_min);
        }
        //報酬対象の順位が範囲のパターン
        else
        {
            // A range joins two formatted ranks: min 4 and max 10 give pattern(4)～pattern(10).
            m_rank.text = string.Format(txt, rank_min) + "～" + string.Format(txt, rank_max);
        }

        // A current_rank of 0 or below, including the default -1, hides both current labels. A
        // positive rank with current_pt of 0 or below shows the zero text instead of points.
        if (current_rank > 0)
        {
            m_current_rank.text = string.Format(Localization.Get("LEAGUE_TOP_REWARD_CELL_CURRENT_RANK"), current_rank);
            string txt_pt;
            if (current_pt > 0)
            {
                txt_pt = LeagueUtil.GetPointText(current_pt);
            }
            else
            {
                txt_pt = Localization.Get("LEAGUE_TOP_REWARD_CELL_CURRENT_RANK_ZERO");
            }
            m_current_pt.text = txt_pt;
        }
        else
        {
            m_current_rank.gameObject.SetActive(false);
            m_current_pt.gameObject.SetActive(false);
        }

        m_player_frame.gameObject.SetActive(is_rank_in);
    }
}
