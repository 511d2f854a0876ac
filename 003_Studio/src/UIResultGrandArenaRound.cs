/*
 * Shows the result of one Grand Arena round. Open resets IsEnd and calls the virtual SetContents,
 * which reads the round index and the per-round result array from GameWork.s_btl_start_data.
 * SetContents then toggles the win or lose title, writes the win and loss count text, plays the
 * open animation and sets the trophies. Pressing next plays the close animation and sets IsEnd,
 * which is how the screen reports it is finished; the other button opens the exploit screen
 * without ending it. UIResultGrandArena reuses these helpers with its own contents.
 */
using UnityEngine;

//============================================================
/// <summary>
/// グランドアリーナのリザルト UIの一部（ラウンド数）
/// </summary>
public class UIResultGrandArenaRound : MonoBehaviour
{
    protected const string UI_GROUP_NAME = "result_grand_arena";
    
    [SerializeField] private UIGrandArenaTrophy[]  m_trophys = null;
    [SerializeField] private GameObject            m_win 	 = null;
    [SerializeField] private GameObject            m_lose	 = null;
    [SerializeField] private UILabel 			   m_round_text	 = null;

    [SerializeField] private UIEventListener m_button_exploit = null;
    [SerializeField] private UIEventListener m_button_next = null;

    //============================================================
    protected class WindowAnimation
    {
        /// <summary>
        /// Clip names played on this object's Animation component when the window opens and when
        /// next is pressed.
        /// </summary>
        public const string Open = "ResultFriendWindowOpen";
        public const string Close = "ResultFriendWindowClose";
    }

    //============================================================
    public bool IsEnd { get; private set; }

    /// <summary>生成して取得</summary>
    public static UIResultGrandArenaRound Create()
    {
        // Creating the screen between BeginGroup and EndGroup files it under UI_GROUP_NAME, so
        // Clear can later remove it by that same name.
        UIManager.BeginGroup(UI_GROUP_NAME);

        var screen = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Battle/result_arena_round.prefab", PANEL_TYPE.UI_MAIN);
        var result = screen.GetComponent<UIResultGrandArenaRound>();

        result.Open();

        UIManager.EndGroup();

        return result;
    }

    public static void Clear()
    {
        UIManager.ClearGroup(UI_GROUP_NAME);
    }

    //============================================================
    private void Awake()
    {
        if(this.m_button_exploit) this.m_button_exploit.onClick = this.OnClickExploit;
        if (this.m_button_next) this.m_button_next.onClick = this.OnClickNext;
    }

	public virtual void Open()
    {
        this.IsEnd = false;
        this.SetContents();
	}

    protected virtual void SetContents()
    {
        var round = GameWork.s_btl_start_data.round;
        
        var winner_list = GameWork.s_btl_start_data.ga_win;

        // Unlike the derived Grand Arena screen, the title here reflects only the current round's
        // entry, not the running total.
        var is_win = winner_list[round] == 1;

        int win, lose;
        this.CalcWinAndLoseCount(round, winner_list, out win, out lose);

        this.SetTitle(is_win);
        this.SetRoundText(win, lose);
        this.GetComponent<Animation>().Play(WindowAnimation.Open);
        this.SetTrophy(round, winner_list, 0.5f, false);
    }

    protected void SetTitle(bool is_win)
    {
        this.m_win.SetActive(is_win);
        this.m_lose.SetActive(!is_win);
    }

    /// <summary>	
    /// アニメーションは現在終了した試合のトロフィのみ
    /// 過去のトロフィは開始と同時に設定される
    /// 強制的に全てのトロフィのアニメーションを再生することも可能
    /// </summary>
    protected void SetTrophy(int round, int[] ga_win, float anim_wait_sec, bool force_play_anim = false)
    {
        for (int i = 0; i < this.m_trophys.Length; ++i)
        {
            // round + 1以降は初期化済み
            if (i > round) break;

            // Only the current round animates unless force_play_anim is set. For round 2 with a
            // wait of 0.5, trophies 0 and 1 are set at once with wait 0, and trophy 2 animates
            // after 0.5 seconds.
            var anim_enable = (i == round) ? true : force_play_anim;
            var wait = (anim_enable) ? anim_wait_sec : 0;

            this.m_trophys[i].Set(ga_win[i], anim_enable, wait);
        }
    }

    protected void SetRoundText(int win, int lose)
    {
        var text = string.Empty;
        // Zero counts are left out, so 0 wins and 0 losses leaves the label empty.
        if (win > 0)
        {
            text += string.Format(Localization.Get("RESULT_GRAND_ARENA_ROUND_TEXT_WIN"), win);
        }
        if (lose > 0)
        {
            text += string.Format(Localization.Get("RESULT_GRAND_ARENA_ROUND_TEXT_LOSE"), lose);
        }

        this.m_round_text.text = text;
    }

    /// <summary>勝敗数の計算</summary>
    protected void CalcWinAndLoseCount(int round, int[] ga_win, out int win, out int lose)
    {
        win  = 0;
        lose = 0;

        for (int i = 0; i < ga_win.Length; ++i)
        {
            // Only entries 0 through round are counted. A 1 is a win, a 0 is a loss and any other
            // value is neither, so {1,0,1,-1} with round 2 gives 2 wins and 1 loss.
            if (i > round) break;

            if (ga_win[i] == 1)
            {
                ++win;
            }
            else if (ga_win[i] == 0)
            {
                ++lose;
            }
        }
    }

    //============================================================
    private void OnClickNext(GameObject go)
    {
        SeManager.PlaySelect();

        this.GetComponent<Animation>().Play(WindowAnimation.Close);

        // IsEnd stays true until Open is called again.
        this.IsEnd = true;
    }

    private void OnClickExploit(GameObject go)
    {
        SeManager.PlaySelect();

        this.OpenContentsExploit();
    }

    private void OpenContentsExploit()
    {
        UIResultExploit.CreateAndOpen(BtlMain.GetBtlMain().m_game_param);
    }
}
