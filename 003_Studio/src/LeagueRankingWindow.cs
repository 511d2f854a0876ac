/*
 * Shows the league ranking window for one league type and runs its open and close cycle. Create
 * closes any previous Instance, instantiates the prefab under the anchor of the requested layer,
 * stores the new window as Instance, then runs Init and Open. Init builds a LeagueCommonData from
 * the term bar and the four part components, hooks its events, requests the league term, and sets
 * up the league-switch and battle buttons. Closing starts a fade-out and waits in WaitForAnimEnd
 * until the fade stops. OnClosed then stops the cost coroutines, destroys the object and raises
 * eventClose, and OnDestroy releases the LeagueCommonData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LeagueRankingWindow : WindowSystem
{
	/// <summary>
	/// Seconds between polls in the cost coroutines; it is wrapped once into m_update_interval and
	/// that object is reused on every loop.
	/// </summary>
	private const float COST_UPDATE_INTERVAL = 5;


    //--------------------------
    //-- Inspector
    //--------------------------
    [SerializeField] private UILabel m_title;
    [SerializeField] private PopupList m_term_bar;

    [SerializeField] private LeagueRankingWindowParts_Ranking m_ranking_parts;
    [SerializeField] private LeagueRankingWindowParts_League m_league_parts;
    [SerializeField] private LeagueRankingWindowParts_Player m_player_parts;
    [SerializeField] private LeagueRankingWindowParts_Reward m_reward_parts;

    [SerializeField] private UIButton m_button_change_league;
    [SerializeField] private UIButton m_button_battle;
    [SerializeField] private UIButtonLock_League m_button_btl_lock;
    [SerializeField] private UILabel m_button_battle_name;
    [SerializeField] private UICustomLabel m_battle_cost;
    [SerializeField] private UIComponentFader m_fader;

    /// <summary>
    /// Hidden in Awake and shown only when LeagueCommonData raises eventStarted.
    /// </summary>
    [SerializeField] private GameObject[] m_started_active_objs;


	//--------------------------
	//-- 公開メンバ
    //--------------------------
    public Action eventClose;
    public Action eventVisitFriend;

    /// <summary>
    /// The one live window. Create closes and replaces it, and OnClosed clears it only while it
    /// still points at the closing window.
    /// </summary>
    public static LeagueRankingWindow Instance;



    //--------------------------
    //-- 非公開メンバ
    //--------------------------
    private LeagueCommonData m_comm;
	private WaitForSeconds m_update_interval;
	/// <summary>
	/// Last cost and maximum written by a cost coroutine. Both start at 0, so the first poll
	/// repaints the text unless the cost and maximum are both 0.
	/// </summary>
	private int m_prev_cost;
	private int m_prev_cost_max;
	/// <summary>
	/// Tells OnDestroy to clear the league button cache. The league switch sets it false because it
	/// clears the cache itself before opening the next window.
	/// </summary>
	private bool m_clear_btn_cache;


    //--------------------------
    //-- static
    //--------------------------
	public static LeagueRankingWindow Create( League.Type type, StartParam start_param = null, PANEL_TYPE layer = PANEL_TYPE.UI_DIALOG)
	{
        // 使いまわしはしない。
        if(Instance != null)
        {
            // The old window only starts its fade-out here and finishes closing later, while the
            // new window below is already built and opened.
            Instance.CloseWindow();
        }

        Transform layer_tra = UIManager.GetAnchorTransform(layer);
        UnityEngine.Object prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/League/league_ranking_window.prefab");

        GameObject top_obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
        top_obj.transform.parent = layer_tra;
        top_obj.transform.localScale = Vector3.one;
        // Moves the whole instantiated tree onto the anchor's layer, not just the root object.
        Utility.SetLayerRecursively(top_obj, layer_tra.gameObject.layer, true);
        UIManager.Manage(top_obj, true);

        LeagueRankingWindow window = top_obj.GetComponent<LeagueRankingWindow>();
        // Instance is replaced before the old window reaches OnClosed, so that handler sees
        // another window and leaves Instance alone.
        Instance = window;
        window.Init(type, start_param);
        window.Open();

        return window;
	}

    //==============================
    // UnityEngine
    //==============================
    protected override void Awake()
    {
        base.Awake();

        // OnClosed is stored as the base window's closed callback.
        m_ClosedDelegate = OnClosed;

        // 各パーツは気にせず、Enableのままで
        m_ranking_parts.SetActive(true);
        m_league_parts.SetActive(true);
        m_reward_parts.SetActive(true);
        m_player_parts.SetActive(true);

        // These objects stay hidden until the eventStarted handler added in Init shows them.
        foreach (var obj in m_started_active_objs)
            obj.gameObject.SetActive(false);
    }

    //==============================
    // WindowSystem
    //==============================
    /// <summary>
    /// オープン
    /// </summary>
    protected override void OnOpen()
    {
        PlayFade(true);
    }

    /// <summary>
    /// クローズ
    /// </summary>
    protected override void OnClose()
    {
        // The term popup is closed first, then the fade-out starts and WaitForAnimEnd takes over
        // the close step.
        m_term_bar.Close();
        PlayFade(false);
        m_Proc.Func = WaitForAnimEnd;
    }

    /// <summary>
    /// 即クローズ
    /// </summary>
	public void CloseWindow()
	{
		// Acts on the current Instance rather than on this object; Create relies on this to close
		// the previous window.
		if (Instance != null)
		{
			Instance.Close();
		}
	}

    //==============================
    // MonoBehaviour
    //==============================
    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_comm.Abort();
        m_comm.Dispose();

        // A league switch has already cleared the cache and set this flag false, so the clear is
        // not repeated here.
        if(m_clear_btn_cache)
        {
            UILeagueButton.ClearCache();
        }
    }

    //==============================
    // original
    //==============================
    /// <summary>
    /// 初期化
    /// </summary>
    private void Init( League.Type type, StartParam start_param )
    {
        SetTitle(type);

        m_comm = new LeagueCommonData(type, m_term_bar, m_player_parts, m_league_parts, m_ranking_parts, m_reward_parts, start_param);
        m_comm.Init();
        m_comm.eventStarted += delegate
        {
            foreach (var obj in m_started_active_objs)
                obj.SetActive(true);
        };
        m_comm.eventVisitFriend += OnVisitFriend;
        // Both handlers are attached before GetLeagueTerm is called, so they are in place for
        // anything that request raises.
        m_comm.GetLeagueTerm();

        SetLeagueChangeButton(type, start_param);
        SetBattleButton(type, start_param);

        // Set last, so only a window that finished Init clears the button cache when it is
        // destroyed.
        m_clear_btn_cache = true;
    }

    /// <summary>
    /// タイトル設定
    /// </summary>
    private void SetTitle( League.Type type )
    {
        // Normal gets the PvP title; every other type gets the GA title.
        m_title.text = type == League.Type.Normal ? Localization.Get("LEAGUE_TOP_TITLE_PVP") : Localization.Get("LEAGUE_TOP_TITLE_GA");;
    }

    /// <summary>
    /// フェードプレイ
    /// </summary>
    private void PlayFade( bool forward )
    {
        if (forward)
        {
            m_fader.StartFade(UIComponentFader.DIRECTION.IN);
        }
        else
        {
            m_fader.StartFade(UIComponentFader.DIRECTION.OUT);
        }
    }

    /// <summary>
    /// アニメ終了待ち
    /// </summary>
    private void WaitForAnimEnd()
    {
        // Closing moves on to base.Closing only once the fader has stopped; while it is still
        // fading, this call does nothing.
        if (!m_fader.IsFading)
        {
            base.Closing();
        }
    }

    /// <summary>
    /// 決着時処理
    /// </summary>
    private void OnClosed()
    {
        // コルーチンを確実に止めたいので、この段階で
        StopAllCoroutines();

        // オブジェクト削除後にコールバック処理を呼びます
        UIManager.DestroyUIObject(gameObject);

        if (eventClose != null) eventClose();
        // Instance is cleared after eventClose, so the callback can still reach this window; a window
        // made meanwhile (Create closes this one) stays the Instance.
        if (Instance == this) Instance = null;
    }

    /// <summary>
    /// フレンド訪問イベント
    /// </summary>
    private void OnVisitFriend()
    {
        if (eventVisitFriend != null) eventVisitFriend();
    }

    /// <summary>
    /// リーグ切り替えボタン設定
    /// </summary>
    private void SetLeagueChangeButton( League.Type type, StartParam start_param )
    {
        // Clearing first keeps a repeated setup from stacking click handlers.
        m_button_change_league.onClick.Clear();
        // The button always targets the other league: Normal switches to Special, and any other
        // type switches to Normal.
        var changed_type = type == League.Type.Normal ? League.Type.Special : League.Type.Normal;
        EventDelegate.Add(m_button_change_league.onClick, delegate
        {
            // A StartParam with LeagueChangeButtonEnable false blocks the switch outright; a null
            // StartParam allows it.
            if (start_param != null && !start_param.LeagueChangeButtonEnable)
            {
                OpneNotChangeLeagueDialog(changed_type);
                return;
            }
            var change_func = false;
            var change_tutraial = false;
            if (changed_type == League.Type.Normal)
            {
                // Switching needs both the base function and its league function enabled, and no
                // such ingame tutorial in place. For example, PVP enabled but LEAGUE_PVP disabled
                // shows the not-changeable dialog.
                change_func = GameFunction.IsEnabled(GameFunction.EnableType.PVP) && GameFunction.IsEnabled(GameFunction.EnableType.LEAGUE_PVP);
                change_tutraial = TutorialManager.ExistseIngameTutorial(TutorialIngameDef.PVP_FreeBattle_L1);
            }
            else
            {
                change_func = GameFunction.IsEnabled(GameFunction.EnableType.GA) && GameFunction.IsEnabled(GameFunction.EnableType.LEAGUE_GA);
                change_tutraial = TutorialManager.ExistseIngameTutorial(TutorialIngameDef.GrandArenaBattle_L1);
            }
            if (!change_func || change_tutraial)
            {
                OpneNotChangeLeagueDialog(changed_type);
                return;
            }

            // While the target league is aggregating, only the lock dialog opens and this window
            // stays.
            if (LeagueUtil.IsAggregating(changed_type))
            {
                DialogMessage.Open(DIALOG_KIND.LEAGUE_AGGREGATE_LOCK, delegate() {}, null);
            }
            else
            {
                // The order matters. The flag stops this window's OnDestroy from clearing the
                // cache again, Close starts its fade-out, the cache is cleared once, and the new
                // window opens without a StartParam, so the restrictions given to this one are not
                // carried over.
                m_clear_btn_cache = false;
    			Close();
				UILeagueButton.ClearCache();
                LeagueRankingWindow.Create(changed_type);
            }
        });
    }

    /// <summary>
    /// 対人戦ボタン設定
    /// </summary>
    private void SetBattleButton( League.Type type, StartParam start_param )
    {
        // With no StartParam, the battle button keeps the active state it has in the prefab.
        if (start_param != null)
        {
            m_button_battle.gameObject.SetActive(start_param.BattleButtonActive);
        }
        // A hidden button gets no lock state, label, click handler or cost coroutine.
        if (!m_button_battle.gameObject.activeSelf)
        {
            return;
        }
        var func_type = type == League.Type.Normal ? GameFunction.EnableType.PVP : GameFunction.EnableType.GA;
        if (GameFunction.IsEnabled(func_type))
        {
            // LockAggregate receives true when the league is not aggregating; a disabled function
            // uses the server lock instead.
            m_button_btl_lock.LockAggregate(!LeagueUtil.IsAggregating(type));
        }
        else
        {
            m_button_btl_lock.LockServer();
        }
		m_button_battle.onClick.Clear();
		// Created once per setup and shared by whichever cost coroutine starts below.
		m_update_interval = new WaitForSeconds(COST_UPDATE_INTERVAL);
        if (type == League.Type.Normal)
        {
            m_button_battle_name.text = Localization.Get("PVP_SELECT_PVP_BUTTON");
            EventDelegate.Add(m_button_battle.onClick, OnClicked_PvP);

            // The text is the icon tag followed by cost/max; for example, cost 3 and max 5 give
            // the icon, then 3/5.
            m_battle_cost.SetTagText(string.Concat(new object[] {
                "<icon=font_pvp_icon_24>",
                UserDataManager.Param.pvp_cost,
                "/",
                UserDataManager.Param.pvp_cost_max,
            }));

			StartCoroutine(UpdatePvPCost());
        }
        else
        {
            m_button_battle_name.text = Localization.Get("PVP_SELECT_GA_BUTTON");
            EventDelegate.Add(m_button_battle.onClick, OnClicked_GA);

            // A GA maximum of 0 shows no cost text, and UpdateGaCost then ends at once.
            if (UserDataManager.Param.ga_cost_max == 0)
            {
                m_battle_cost.SetTagText(string.Empty);
            }
            else
            {
                m_battle_cost.SetTagText(string.Concat(new object[] {
                    "<icon=font_item_battle_ticket_icon_24>",
                    UserDataManager.Param.ga_cost,
                    "/",
                    UserDataManager.Param.ga_cost_max,
                }));
            }

			StartCoroutine(UpdateGaCost());
        }
    }

	/// <summary>
	/// Runs until OnClosed stops all coroutines, repainting the PvP cost only when the cost or its
	/// maximum has changed since the last poll.
	/// </summary>
	private IEnumerator UpdatePvPCost()
	{
		while (true)
		{
			// Unity's bool test on the label skips the update once the label has been destroyed.
			if (m_battle_cost)
			{
				// For example, with 3/5 stored and 2/5 current, the text is rewritten to 2/5 and 2
				// and 5 are stored; an unchanged 2/5 on a later poll skips the rewrite.
				if (UserDataManager.Param.pvp_cost != m_prev_cost || UserDataManager.Param.pvp_cost_max != m_prev_cost_max)
				{
		            m_battle_cost.SetTagText(string.Concat(new object[] {
						"<icon=font_pvp_icon_24>",
		                UserDataManager.Param.pvp_cost,
		                "/",
		                UserDataManager.Param.pvp_cost_max,
		            }));
					m_prev_cost = UserDataManager.Param.pvp_cost;
					m_prev_cost_max = UserDataManager.Param.pvp_cost_max;
				}
			}

			yield return m_update_interval;
		}
	}

	private IEnumerator UpdateGaCost()
	{
		// The maximum is checked only on entry, so GA with no maximum never starts polling, even
		// if a maximum appears later.
		if (UserDataManager.Param.ga_cost_max == 0)
		{
			yield break;
		}
		while (true)
		{
			if (m_battle_cost)
			{
				if (UserDataManager.Param.ga_cost != m_prev_cost || UserDataManager.Param.ga_cost_max != m_prev_cost_max)
				{
		            m_battle_cost.SetTagText(string.Concat(new object[] {
						"<icon=font_item_battle_ticket_icon_24>",
		                UserDataManager.Param.ga_cost,
		                "/",
		                UserDataManager.Param.ga_cost_max,
		            }));
					m_prev_cost = UserDataManager.Param.ga_cost;
					m_prev_cost_max = UserDataManager.Param.ga_cost_max;
				}
			}

			yield return m_update_interval;
		}
	}


    //==============================
    // details
    //==============================
    private void OpneNotChangeLeagueDialog( League.Type chaned_type )
    {
        // The dialog names the league that could not be opened, using the same title keys as
        // SetTitle.
        var type = chaned_type == League.Type.Normal ? Localization.Get("LEAGUE_TOP_TITLE_PVP") : Localization.Get("LEAGUE_TOP_TITLE_GA");
        var context = string.Format(Localization.Get("LEAGUE_TOP_NOT_CHANGED_DIALOG_CONTEXT"), type);
        var data  = new UIDialogData(string.Empty, context, DialogBase.Type.Confirm, Localization.Get("DIALOG_BUTTON_OK"), null);
        DialogMessage.Open(data, null);
    }

    /// <summary>
    /// 対人ボタン押下
    /// </summary>
    private void OnClicked_PvP()
    {
        // 出撃選択ウィンドウを開いていたら、閉じます。(遷移の発火がその後なので)
        if (SortieSelectWindow.Instance != null)
        {
            SortieSelectWindow.Instance.Close();
        }

        BtlStart.GetPvPOpponent(false);
    }

    /// <summary>
    /// GAボタン押下
    /// </summary>
    private void OnClicked_GA()
    {
        // GA防衛状況確認へ遷移
        GrandAreanaSettingWindow.Open(false);
    }


    /// <summary>
    /// Options for Create. Every flag defaults to true, and RankingMode reaches the common data
    /// through the start_param passed to it.
    /// </summary>
    public class StartParam {
        public bool RankingMode;
        public bool BattleButtonActive;
        public bool LeagueChangeButtonEnable;

        public StartParam()
        {
            RankingMode = true;
            BattleButtonActive = true;
            LeagueChangeButtonEnable = true;
        }
    }
}
