/*
 * Plays the dialog for a single GvG term result as a sequence of numbered phases. Setup classifies
 * the term as win, draw or loss from the two scores, fills the title, gauge cell, flash and
 * message text, and loads both character textures before starting phase 1. Each phase ends by
 * calling PlayNextPhase. The phases are the opening animation, then the gauge count-up and
 * character textures, then the jingle and second animation followed by a tap and the closing
 * animation, and finally clearing the guild's stored result and destroying the dialog. The host
 * polls Phase for the value 4.
 */
using System;
using System.Collections;
using UnityEngine;

public class GvGTermResultProduct : MonoBehaviour 
{
    private enum TermResult
    {
        WIN,
        DRAW,
        LOSE,
    }

    private const string ANIM_NAME_1 = "GvgBattleResult1";
    private const string ANIM_NAME_2 = "GvgBattleResult2";
    private const string ANIM_NAME_CLOSE = "GvgBattleResultClose";

    /// <summary>アニメーション</summary>
    [SerializeField] private Animation m_animation;

    [SerializeField] private UILabel m_title;                       // タイトル
    [SerializeField] private GameObject m_title_frame;
    [SerializeField] private Color m_title_color_win;               // 文字色：勝利時
    [SerializeField] private Color m_title_color_lose;

    /// <summary>
    /// Passed to the gauge cell as the count-up length in seconds, so it must be above zero.
    /// </summary>
    [SerializeField] private float m_gauge_product_duration = 0.8f;           // ゲージ演出時間

    [SerializeField] private UILabel m_vs;
    [SerializeField] private GvGSeasonResultProductCell m_gauge_set;
    [SerializeField] private GameObject m_player_lose_set;
    [SerializeField] private GameObject m_enemy_lose_set;

    [SerializeField] private UITexture m_tex_right;
    [SerializeField] private UITexture m_tex_left;

    [SerializeField] private UILabel m_reward_title;                // 特別報酬
    [SerializeField] private UICustomLabel m_reward_text;           // 特別報酬

    [SerializeField] private GameObject m_flase_set;
    [SerializeField] private UIEventListener m_event_listener;

    private static string GvGResultSDPath = "Assets/Download/Textures/GvG/Result/";

    public static string WinSDPath
    {
        get { return GvGResultSDPath + "win.png"; }
    }

    public static string LoseSDPath
    {
        get { return GvGResultSDPath + "lose.png"; }
    }

    /// <summary>
    /// Returns a new array with both character texture paths on every call.
    /// </summary>
    public static string[] SDPathList
    {
        get
        {
            string[] fileList = new string[]{ WinSDPath, LoseSDPath };
            return fileList;
        }
    }

    private Texture2D m_win_sd_tex;
    private Texture2D m_lose_sd_tex;

    /// <summary>
    /// Set once the second animation ends and cleared after the closing animation, so taps before
    /// that do nothing.
    /// </summary>
    private Action<GameObject> on_tap_event;

    private int m_phase;
    public int Phase { get { return m_phase; } }

    private TermResult m_term_result;
    private SvGvGTermResult m_result_data;
    /// <summary>
    /// Assigning the result also derives m_term_result; my 120 against 80 is WIN, and 100 against
    /// 100 is DRAW.
    /// </summary>
    private SvGvGTermResult ResultData
    {
        get { return m_result_data; }
        set
        {
            m_result_data = value;

            if( m_result_data.my_point > m_result_data.en_point )
            {
                m_term_result = TermResult.WIN;
            }
            else if( m_result_data.my_point == m_result_data.en_point )
            {
                m_term_result = TermResult.DRAW;
            }
            else
            {
                m_term_result = TermResult.LOSE;
            }
        }
    }

    private void OnDestroy()
    {
        // Releases the two textures that LoadSDTexture loaded, once the dialog is destroyed.
        AssetBundleData.Unload(WinSDPath, true);
        AssetBundleData.Unload(LoseSDPath, true);
        AssetBundleManager.UnloadExec();
    }

    static public GvGTermResultProduct Create( SvGvGTermResult result_data )
    {
        GameObject go = UIManager.Create("Assets/Resources/Prefabs/Interfaces/GvG/gvg_battle_result.prefab",PANEL_TYPE.UI_DIALOG,UIAnchor.Side.Center,null);
        GvGTermResultProduct inst = go.GetComponent<GvGTermResultProduct>();
        inst.Setup(result_data);
        return inst;
    }

    public void Setup( SvGvGTermResult result_data )
    {
        // ResultData must be set first, since every later setup step reads the derived result or
        // the stored data.
        ResultData = result_data;

        SetTitle();
        SetGaugeInit();
        LoadSDTexture();
        SetFlash();
        SetRewards();

        m_event_listener.onClick = OnTap;

        // PlayNextPhase increments before dispatching, so starting at 0 begins phase 1.
        m_phase = 0;
        PlayNextPhase();
    }

    private void LoadSDTexture()
    {
        m_win_sd_tex = (Texture2D)ResourceLoader.Load(WinSDPath);
        m_lose_sd_tex = (Texture2D)ResourceLoader.Load(LoseSDPath);
    }

    private void SetTitle()
    {
        string text = string.Empty;

        switch( m_term_result )
        {
            case TermResult.WIN:
                m_title_frame.SetActive(true);
                text = Localization.Get("GVG_TERM_RESULT_TITLE_WIN");
                m_title.gradientBottom = m_title_color_win;
                break;
            case TermResult.DRAW:
                m_title_frame.SetActive(false);
                text = Localization.Get("GVG_TERM_RESULT_TITLE_DRAW");
                // A draw is styled like a loss, with no frame and the lose color.
                m_title.gradientBottom = m_title_color_lose;
                break;
            case TermResult.LOSE:
                m_title_frame.SetActive(false);
                text = Localization.Get("GVG_TERM_RESULT_TITLE_LOSE");
                m_title.gradientBottom = m_title_color_lose;
                break;
        }

        m_title.text = text;
    }

    private void SetGaugeInit()
    {
        // Production mode hides the lose marks until phase 2 runs the count-up.
        m_gauge_set.Setup( ResultData, true );
    }

    private void SetFlash()
    {
        if( m_term_result == TermResult.WIN )
        {
            m_flase_set.SetActive(true);
        }
        else
        {
            m_flase_set.SetActive(false);
        }
    }

    private void SetRewards()
    {
        m_reward_title.text = Localization.Get("GVG_TERM_RESULT_MESSAGE_TITLE");

        // Server text is shown when present; null or empty text falls back to the localized
        // default message.
        if ( m_result_data.result_info_text != null && m_result_data.result_info_text.Length>0 )
        {
            m_reward_text.text = m_result_data.result_info_text;
        }
        else
        {
            m_reward_text.text = Localization.Get("GVG_TERM_RESULT_MESSAGE_TEXT");
        }
    }

    private void PlayNextPhase()
    {
        // Values above 4 match no branch, so the sequence stops after phase 4.
        ++m_phase;

        if( Phase == 1 )
        {
            StartCoroutine(Phase1());
        }
        else if( Phase == 2 )
        {
            StartCoroutine(Phase2());
        }
        else if( Phase == 3 )
        {
            StartCoroutine(Phase3());
        }
        else if( Phase == 4 )
        {
            Phase4();
        }
    }

    /// <summary>
    /// 動画１開始
    /// </summary>
    private IEnumerator Phase1()
    {
        m_animation.Play(ANIM_NAME_1);

        while( m_animation.isPlaying )
        {
            yield return null;
        }

        PlayNextPhase();
    }

    /// <summary>
    /// ゲージ演出→ドヤ顔表示
    /// </summary>
    private IEnumerator Phase2()
    {
        m_gauge_set.PlayCountUp(m_gauge_product_duration);

        // Polls the cell's flag, which turns true once both gauges finish and the lose marks are
        // shown.
        while( m_gauge_set.CompleteCountUp == false )
        {
            yield return null;
        }

        SetSDTex();

        yield return new WaitForSeconds(0.2f);

        PlayNextPhase();
    }

    private void SetSDTex()
    {
        switch( m_term_result )
        {
            case TermResult.WIN:
                // On a win the left texture is the win image and the right is the lose image. A
                // loss swaps them, and a draw clears both.
                m_tex_left.mainTexture = m_win_sd_tex;
                m_tex_right.mainTexture = m_lose_sd_tex;
                break;
            case TermResult.LOSE:
                m_tex_left.mainTexture = m_lose_sd_tex;
                m_tex_right.mainTexture = m_win_sd_tex;
                break;
            case TermResult.DRAW:
                m_tex_right.mainTexture = null;
                m_tex_left.mainTexture = null;
                break;
        }
    }

    /// <summary>
    /// 動画２再生後、画面タップで閉じる
    /// </summary>
    private IEnumerator Phase3()
    {
        PlayJingle();
        m_animation.Play(ANIM_NAME_2);

        while( m_animation.isPlaying )
        {
            yield return null;
        }

        bool tap = false;
        // The lambda sets this coroutine's local flag, which OnTap reaches through on_tap_event.
        on_tap_event = (obj) => 
        {
            tap = true;
        };

        // タップしてください
        while( tap == false )
        {
            yield return null;
        }

        m_animation.Play(ANIM_NAME_CLOSE);

        while( m_animation.isPlaying )
        {
            yield return null;
        }

        on_tap_event = null;

        PlayNextPhase();
    }

    private void PlayJingle()
    {
        switch( m_term_result )
        {
            case TermResult.WIN:
                SeManager.PlayJingle("ME_03", false);
                break;
            case TermResult.DRAW:
                SeManager.PlayJingle("ME_01", false);
                break;
            case TermResult.LOSE:
                SeManager.PlayJingle("ME_02", false);
                break;
        }
    }

    private void Phase4()
    {
        // Clears the stored term result on the guild data before the dialog is destroyed.
        Guild.GvGTermResultData = null;
        UIManager.DestroyUIObject(this.gameObject);
    }

    private void OnTap( GameObject go )
    {
        if( on_tap_event != null)
        {
            on_tap_event(go);
        }
    }
}
