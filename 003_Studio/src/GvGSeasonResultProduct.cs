/*
 * Builds and runs the season result dialog from a server result that holds one entry per term.
 * Create instantiates the prefab and calls Setup. Setup fills the title from the win count, adds
 * one grid cell per term, wires the OK button and plays the opening animation. Pressing OK plays
 * the closing animation and then destroys the dialog through UIManager, which is what lets the
 * waiting host coroutine finish.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// GvGシーズンリザルト演出
/// </summary>
public class GvGSeasonResultProduct : MonoBehaviour 
{
    /// <summary>開き演出アニメーション名</summary>
    private const string Anim_Open = "GvgTotalResult";
    /// <summary>閉じ演出アニメーション名</summary>
    private const string Anim_Close = "GvgTotalResultClose";
    /// <summary>アニメーション</summary>
    [SerializeField]
    private Animation m_animation;

    /// <summary>結果タイトル</summary>
    [SerializeField]
    private UILabel m_title;
    /// <summary>勝利時文字色</summary>
    [SerializeField]
    private Color m_win_color;
    /// <summary>敗北/引き分け時文字色</summary>
    [SerializeField]
    private Color m_lose_color;
    /// <summary>タイトルフレーム</summary>
    [SerializeField]
    private GameObject m_title_frame;

    /// <summary>詳細結果ラベル</summary>
    [SerializeField]
    private UILabel m_result_detail;
    /// <summary>リスト発行グリッド</summary>
    [SerializeField]
    private UIGrid m_grid;
    /// <summary>リスト要素Prefab</summary>
    [SerializeField]
    private GameObject m_prefab;

    /// <summary>偽帯</summary>
    [SerializeField]
    private GameObject m_flase_set;

    [SerializeField]
    private GameObject m_ok_button;

    [SerializeField]
    private UILabel m_ok_label;

    private SvGvGSeasonResult m_result_data;

    static public GvGSeasonResultProduct Create( SvGvGSeasonResult result_data )
    {
        GameObject go = UIManager.Create("Assets/Resources/Prefabs/Interfaces/GvG/gvg_total_result.prefab",PANEL_TYPE.UI_DIALOG,UIAnchor.Side.Center,null);
        GvGSeasonResultProduct inst = go.GetComponent<GvGSeasonResultProduct>();
        inst.Setup(result_data);
        return inst;
    }

    /// <summary>
    /// Clears the labels so the prefab's placeholder text never shows before Setup writes the
    /// localized strings.
    /// </summary>
    void Awake() 
    {
        m_title.text = string.Empty;
        m_result_detail.text = string.Empty;
        m_ok_label.text = string.Empty;
    }

    public void Setup( SvGvGSeasonResult result_data )
    {
        m_result_data = result_data;

        SetTitle();
        SetList();
        SetButton();

        m_animation.Play(Anim_Open);
    }

    private void SetTitle()
    {
        int win_term = 0;

        foreach( var term_result in m_result_data.battle_result )
        {
            if( term_result.my_point > term_result.en_point ) 
            {
                ++win_term;
            }
        }

        int term_count = m_result_data.battle_result.Length;
        // A season is won only by winning more than half the terms. 3 wins of 5 gives 6 > 5 and
        // wins, 2 of 4 gives 4 > 4 and loses, and an empty list gives 0 > 0 and loses. Drawn terms
        // do not count as wins.
        bool player_win = (win_term * 2) > term_count;

        PlayJingle(player_win);

        m_title_frame.SetActive( player_win );
        m_flase_set.SetActive( player_win );

        // The localized format receives the term count as argument 0 and the win count as argument
        // 1.
        m_title.text = string.Format(Localization.Get("GVG_SEASON_RESULT_WIN_COUNT"), term_count, win_term );
        m_title.gradientBottom = player_win ? m_win_color : m_lose_color;
    }

    private void PlayJingle( bool win )
    {
        if( win )
        {
            SeManager.PlayJingle("ME_05", false);
        }
        else
        {
            SeManager.PlayJingle("ME_04", false);
        }
    }

    private void SetList()
    {
        m_result_detail.text = Localization.Get("GVG_SEASON_RESULT_DETAIL");

        foreach( var term_result in m_result_data.battle_result )
        {
            CreateCell(term_result);
        }

        // Asks the NGUI grid to lay out the new children instead of leaving them all at the
        // origin.
        m_grid.repositionNow = true;
    }

    private void CreateCell( SvGvGTermResult term_result )
    {
        GameObject go = Instantiate(m_prefab) as GameObject;
        // Reparenting keeps the world transform, so scale and position are reset afterwards to sit
        // correctly inside the grid.
        go.transform.parent = m_grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        GvGSeasonResultProductCell inst = go.GetComponent<GvGSeasonResultProductCell>();
        inst.Setup(term_result);
    }

    private void SetButton()
    {
        m_ok_label.text = Localization.Get("GVG_SEASON_RESULT_OK_BUTTON");
        UIEventListener.Get(m_ok_button).onClick = OnClickButton;
    }

    private void OnClickButton( GameObject go )
    {
        m_result_data = null;
        StartCoroutine( Close() );
    }

    private IEnumerator Close()
    {
        m_animation.Play(Anim_Close);

        // Destruction waits for the closing animation to finish, so the dialog is not removed
        // mid-animation.
        while( m_animation.isPlaying )
        {
            yield return null;
        }

        UIManager.DestroyUIObject(this.gameObject);
    }
}
