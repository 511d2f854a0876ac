/*
 * Runs the battle screen's interface. The first instance to wake becomes the shared singleton.
 * Start collects every child BtlUIComponent. Init then sets up buttons, labels, campaign text and
 * round effects according to the battle kind reported by BtlMain, and Exec passes execution on to
 * the collected parts. Button handlers switch BtlMain's auto and speed modes and open the give-up,
 * continue and next-enemy dialogs. Paid choices go through ResourceConsumeManager with server
 * request and response callbacks. currentOpenDialog is shared state that most handlers check
 * before acting. Init iterates the array filled in Start, so it must be called after Start has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトルUI
/// </summary>
public class BtlUI : MonoBehaviour
{
    private const int SPEED_LOCK_QUEST_MEDAL = 1;

    /// <summary>
    /// バトルUIインスタンス
    /// </summary>
    private static BtlUI s_instance;
    
    /// <summary>
    /// タイムキーパー
    /// </summary>
    public UITimeKeeper timeKeeper;

    /// <summary>
    /// 艦コマンドUI
    /// </summary>
    public UIShipCommand shipCommand;

    /// <summary>
    /// 艦選択セレクタ
    /// </summary>
    public UIShipSelector shipSelector;

    /// <summary>
    /// キャノンターゲット管理
    /// </summary>
    public BtlCannonTargetManager cannonTargetMng;

	/// <summary>
	/// 艦ごとの情報表示
	/// </summary>
	public UISkillInfo skillInfo;

	/// <summary>
	/// 敗戦情報表示
	/// </summary>
	public UIDefeatInfo defeatInfo;

    /// <summary>
    /// タッチオペレータ
    /// </summary>
    public UIBtlTouchOperator touchOperator;
    
    /// <summary>
    /// GvGお宝取得表示用アイコン
    /// </summary>
    public UIGvGTreasureIcon gvgTreasureIcon;

    /// <summary>
    /// 次の敵本選択ボタン
    /// </summary>
    public UIEventListener m_select_btn;

    /// <summary>
    /// 行動開始ボタン
    /// </summary>
    public UIEventListener m_start_btn;

    /// <summary>
    /// Button state of the next-enemy control. CallbackNextEnemy disables it once the cost has been
    /// paid.
    /// </summary>
    public UIButton m_select_button;

    /// <summary>
    /// Button state of the start control. SetIntroBtlButton disables it until SetWaitBtlButton
    /// runs, and CallbackNextEnemy disables it again.
    /// </summary>
    public UIButton m_start_button;

    /// <summary>
    /// 次の敵本選択ボタンラベル
    /// </summary>
    public UILabel m_select_label;

    /// <summary>
    /// 行動開始ボタンラベル
    /// </summary>
    public UILabel m_start_btn_label;

    /// <summary>
    /// 勝利条件ラベル
    /// </summary>
    public UILabel m_achive_label;

    /// <summary>
    /// ラウンドラベル
    /// </summary>
    public UILabel m_round_label;

    /// <summary>
    /// 終了ボタン
    /// </summary>
    public UIEventListener m_battle_end_btn;

    public UIEventListener m_ga_battle_end_btn;

    /// <summary>
    /// 終了ボタンの状態
    /// </summary>
    public UIButton m_end_btn;
    
    /// <summary>
    /// 戦力値
    /// </summary>
    public UIFightingPower[] m_fighting_power;
    
    /// <summary>
    /// 資源表示
    /// </summary>
    public UIResourceAmount[] m_resource_amount;
    
    /// <summary>
    /// ランキング情報（RTS）
    /// </summary>
    public UIRankPointInfo m_rank_info;
    
    /// <summary>
    /// 装飾情報（RTS）
    /// </summary>
    public UIDecorationPointInfo m_deco_info;
    
    /// <summary>
    /// 闘勲ルート
    /// </summary>
    public GameObject m_warMedalRoot;
    
    /// <summary>
    /// GvGアイコンルート
    /// </summary>
    public GameObject m_gvgIconRoot;

    /// <summary>
    /// 艦スキルを戦闘テストするボタン
    /// </summary>
    public UIEventListener m_skill_play_button;

    /// <summary>
    /// スピードボタン
    /// </summary>
    public UIButton m_speed_button;

    /// <summary>
    /// オートボタン
    /// </summary>
    public UIButton m_auto_button;

    /// <summary>
    /// スピードチェックマーク
    /// </summary>
    public GameObject m_speed_checkmark;

    /// <summary>
    /// オートチェックマーク
    /// </summary>
    public GameObject m_auto_checkmark;

    /// <summary>
    /// スピードラベル
    /// </summary>
    public UILabel m_speed_label;

    /// <summary>
    /// オートラベル
    /// </summary>
    public UILabel m_auto_label;

    /// <summary>
    /// オートラベルの色（オフ）
    /// </summary>
    public Color m_auto_off_color;

    /// <summary>
    /// オートラベルの色（オン）
    /// </summary>
    public Color m_auto_on_color;

    /// <summary>
    /// Holds the menu returned by UIBattleMenu.CreateAndOpen in OnQuitClicked.
    /// </summary>
    public UIBattleMenu battle_menu;
    
    /// <summary>
    /// キャンペーンイベントで出現するオブジェクトのルート
    /// </summary>
    public GameObject m_campaign_ship_obj;
    
    /// <summary>
    /// 艦出現キャンペーンのラベル
    /// </summary>
    public UILabel m_campaign_ship_label;
    
    /// <summary>
    /// 艦ごとの残りHP
    /// </summary>
    public UIShipLife[] m_ship_life;
    
    /// <summary>
    /// やっぱ止めたプレハブ
    /// </summary>
    public GameObject m_enemy_giveup_prefab;
    
    /// <summary>
    /// 勝利演出のプレハブ
    /// </summary>
    public GameObject m_win_complete_prefab;

    /// <summary>
    /// ラウンド開始のプレハブ
    /// </summary>
    public GameObject m_round_start_prefab;

    /// <summary>
    /// ラウンド開始のオブジェクト
    /// </summary>
    public GameObject m_round_start_obj;

    /// <summary>
    /// Activated by Init when the battle start data marks a replay.
    /// </summary>
    public GameObject m_replay_obj;

    /// <summary>
    /// Prefab for the chain-battle round effect, created by SetRoundStart from the second round on.
    /// </summary>
    public GameObject m_event_battle_anim_prefab;

    /// <summary>
    /// Live instance of the chain-battle effect. SetRoundStartEnd only hides it rather than
    /// destroying it.
    /// </summary>
    public GameObject m_event_battle_anim_obj;

    /// <summary>
    /// Parent for the chain-battle round effect, so that effect sits under this anchor instead of
    /// the UI root.
    /// </summary>
    public GameObject m_anc_bottom;

    /// <summary>
    /// 確認ダイアログ
    /// </summary>
    public DialogBase currentOpenDialog;

	/// <summary>
	/// True when the continue dialog was reached from the give-up dialog. Declining continue then
	/// reopens give-up, and an unpaid continue reopens the continue dialog.
	/// </summary>
	private bool m_giveup_continue = false;
    /// <summary>
    /// Set when the give-up dialog opens and cleared only when the player chooses to quit. Choosing
    /// to continue leaves it set. Init resets it.
    /// </summary>
    public bool m_is_giveup_open = false;

    /// <summary>
    /// コンポーネント
    /// </summary>
    BtlUIComponent[] components;

    /// <summary>
    /// Single Instance  
    /// </summary>  
    public static BtlUI Instance
    {
        get
        {
            // Null before any instance wakes and again after the registered instance is destroyed.
            return s_instance;
        }
    }

    /// <summary>
    /// 読み込み (非標準 MonoBehaviour メソッド)
    /// </summary>
    void Awake()
    {
        // The first instance wins. A duplicate destroys only its BtlUI component, not its game
        // object.
        if (s_instance == null)
        {
            s_instance = this;
        }
        else
        {
            Destroy(this);
        }

        // Also runs for a duplicate, because Destroy is deferred and does not end Awake.
        shipSelector.gameObject.SetActive(true);
    }

    /// <summary>
    /// GetComponentsInChildren with true includes inactive parts, so parts hidden at start still
    /// receive Init and Exec. The achievement label is filled here, before Init runs.
    /// </summary>
    void Start()
    {
        // 各種の更新処理
        components = GetComponentsInChildren<BtlUIComponent>(true);

        SetAchiveText();

        // Paired with the Pop in OnDestroy, so the object stays registered exactly as long as it
        // exists.
        StaticManager.Push(gameObject);
    }

    void OnDestroy()
    {
        StaticManager.Pop(gameObject);
        // 読み込み側の参照を無しにする
        if (s_instance == this)
        {
            // Only the registered instance clears the singleton, so destroying a duplicate leaves
            // it intact.
            s_instance = null;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        //キャノンレンジの読み込み

        cannonTargetMng.Load();

        //各パーツの初期化
        foreach (BtlUIComponent component in components)
        {
            // Runs after the cannon targets have loaded. It throws if Start has not yet filled the
            // components array.
            component.Init();
        }

        //マルチ系でのUI制御
        SetButton();

		// Campaign text is skipped entirely for PvP and GA battles; see SetCampaign.
		SetCampaign();

        //PvP中などに限り表示する。
        if (!BtlMain.GetBtlMain().IsPvPBattle() && !BtlMain.GetBtlMain().IsGABattle())
        {
            // The war medal root is kept visible only for PvP and GA battles.
            m_warMedalRoot.SetActive(false);
        }

        if (!BtlMain.GetBtlMain().IsGvGChainBattle())
        {
            m_gvgIconRoot.SetActive(false); 
        }

        //ラウンド開始 /////////////////////////
        SetRoundStart();//スタート時
        
        // The null check lets battles without start data skip the replay marker instead of
        // throwing.
        if (GameWork.s_btl_start_data != null && GameWork.s_btl_start_data.replay)
        {
        	m_replay_obj.SetActive(true);
        }

        // チュートリアル中は終了ボタンも非活性フラグ
        if (!TutorialManager.IsIntroDone)
        {
            // Until the intro is done, the end button stays disabled, and OnQuitClicked returns at
            // once while it is disabled.
            m_end_btn.isEnabled = false;
        }

        // 消費アイテムの個別表示は非表示に変更
        m_resource_amount[0].gameObject.SetActive(false);

		m_giveup_continue = false;
        m_is_giveup_open = false;

		// The inspector array is replaced with the UIShipLife parts found under this object.
		// Without the includeInactive flag, only active ones are collected.
		m_ship_life = GetComponentsInChildren<UIShipLife>();
    }

    /// <summary>
    /// 実行
    /// </summary>
    public void Exec()
    {
        //各パーツの実行
        foreach (BtlUIComponent component in components)
        {
            // Each part is executed in the order GetComponentsInChildren returned it in Start.
            component.Exec();
        }
    }

    /// <summary>
    /// 艦船オブジェクト破壊時のメソッド
    /// </summary>
    /// <param name="obj">破壊オブジェクト</param>
    public void OnShipObjBroken(ShipObject obj)
    {
        // The recover_data enum, cast to int, is the table key. The lookup runs before the switch,
        // so it happens even for cases that never read it.
        RecoverData data = DataTableManager.GetData<RecoverData>((int)obj.m_cl_ship_obj_data.recover_data);

        switch (obj.m_cl_ship_obj_data.recover_data)
        {
            case RECOVER_DATA.AMMO_RECOVER:

                int bullet;
                //計算結果は整数で来るので、
                //強制的に整数にしていい
                bullet = (int)data.val;

                // The bullets are credited at the broken ship's position, which is passed on to
                // the ship command UI.
                shipCommand.AddBullet(bullet, obj.GetPosition());
                break;

            case RECOVER_DATA.GVG_TREASURE_RECOVER:

                // A treasure pickup only updates the GvG treasure icon; the table data is not
                // used.
                gvgTreasureIcon.AddTreasure();
                break;

            default:
                //今のところ、リカバリーデータは弾以外追加しないのですが、
                //必要になったらここに追加してください。
                break;
        }
    }

    /// <summary>
    /// スキル準備が完了した時
    /// </summary>
	/// <param name="ship_idx">操作する船番号</param>
	/// <param name="team_idx">チーム番号</param>
    public void OnSkillReady( int ship_idx, int team_idx )
    {
        // -1 means there is no ship to enable, so the skill button is left untouched.
        if (ship_idx != -1)
        {
            shipSelector.SetSkillButton(ship_idx, team_idx, true);
        }
    }

    /// <summary>
    /// Decides whether opening the battle menu pauses the battle. GA and guild chain battles return
    /// false, so OnQuitClicked opens the menu without calling SetStop.
    /// </summary>
    public bool IsBattleMenuStop()
    {
        if( BtlMain.GetBtlMain().IsGABattle()) {
            return false;
        }

        // ギルドマッチの場合、限定フロー中は一時停止メニューは開けない
        if ( BtlMain.GetBtlMain().IsGuildChainBattle()) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 戻るボタンが押された時
    /// </summary>
    /// <param name="go"></param>
    public void OnQuitClicked(GameObject go)
    {
        if (!m_end_btn.isEnabled) return;

        if (IsIngameTutorial()) return;

		// Modes are compared by their enum order. The menu opens up to and including the mode
		// right after RESULT. Retry is offered from RESULT onward; for example, a mode before
		// RESULT pauses (when allowed) and opens the menu with retry disabled.
		if( (int)BtlMain.GetBtlMain().m_mode <= (int)BATTLE_MODE.RESULT + 1 ) {
	        if (IsBattleMenuStop())
	        {
	            BtlMain.GetBtlMain().SetStop();
	        }

        	bool isEnableMissionRetry = ( (int)BtlMain.GetBtlMain().m_mode >= (int)BATTLE_MODE.RESULT );

            battle_menu = UIBattleMenu.CreateAndOpen( isEnableMissionRetry );
		}
    }

    /// <summary>
    /// Androidの戻るボタンで呼ばれる
    /// </summary>
    private void SendMessageBack()
    {
        // This uses the broader IsTutorial flag, so the back key does nothing during any tutorial,
        // including the intro.
        if(TutorialManager.IsTutorial)
        {
            return;
        }

        // 限定マップの場合、限定フロー中は一時停止メニューは開けない
        if (BtlMain.GetBtlMain().IsGABattle()) {
            return;
        }

        // バトルUIに反応させているものがあるので
        // このフラグで判定
        if( (int)BtlMain.GetBtlMain().m_mode <= (int)BATTLE_MODE.RESULT ) {
            // The condition here is stricter than in OnQuitClicked (mode up to RESULT only). The
            // null argument is fine because OnQuitClicked never reads it.
            OnQuitClicked(null);
        }
    }

    /// <summary>
    /// ダイヤログを閉じる
    /// </summary>
    public void CloseDlialog()
    {
        // Only asks the dialog to close; currentOpenDialog itself is not reset here.
        if (currentOpenDialog != null)
        {
            currentOpenDialog.Close();
        }
    }

    /// <summary>
    /// Msg_tween用関数
    /// </summary>
    /// <param name="go">Msg_tweenを持っているオブジェクト</param>
    public static void PlayMsgTween(GameObject go)
    {
        // Only tweens on go itself are collected, not those on its children.
        UITweener[] tweenArray;
        tweenArray = go.GetComponents<UITweener>();
        foreach (UITweener tween in tweenArray)
        {
            // Resetting first makes each call replay the tween from its start.
            tween.ResetToBeginning();
            tween.PlayForward();
            void deactive()
            {
                go.SetActive(false);
            }
            // Every tween registers the same callback, so go is deactivated as soon as any one of
            // its tweens finishes.
            tween.SetOnFinished(deactive);
        }
    }

	/// <summary>
	/// 子要素のTweenを全て再生する
	/// </summary>
	public static void PlayTween( GameObject go )
	{
		UITweener[] tweenArray;
		// This includes tweens on go and on its active children. Nothing is reset, so each tween
		// plays forward from its current state.
		tweenArray = go.GetComponentsInChildren<UITweener>();
		foreach( UITweener tween in tweenArray )
		{
			tween.PlayForward();
		}
	}

    public static void FadeOut()
    {
        // Looks up the battle UI root by name and does nothing if no such object exists.
        GameObject battle = UIManager.GetUIObject("BattleUIRoot");

        if (battle != null)
        {
            UIComponentFader fader = battle.GetComponent<UIComponentFader>();
            if (fader == null)
            {
                // The fader is added on first use, so later calls reuse the same component.
                fader = battle.AddComponent<UIComponentFader>();
            }
            fader.StartFade(UIComponentFader.DIRECTION.OUT);
        }
    }

    /// <summary>
    /// 次の敵本ボタンを押した時
    /// </summary>
    /// <param name="go"></param>
    public void OnSelectButtonClicked(GameObject go)
    {
        // Ignored while any dialog is tracked in currentOpenDialog.
        if (currentOpenDialog == null)
        {
            SeManager.PlaySelect();
            OpenNextEnemyDialog();
        }
    }

    /// <summary>
    /// 行動開始ボタンを押した時
    /// </summary>
    /// <param name="go"></param>
    public void OnStartButtonClicked(GameObject go)
    {
        // The touch operator is switched to battle start before the PvP info is hidden and the
        // round label is shown.
        if (currentOpenDialog == null)
        {
            //タッチオペレータの初期化
            touchOperator.SetBattleStart();
            SetActive_PvPPointInfo( false );
            SetBattleStart();
        }
    }

    /// <summary>
    /// オートボタンを押した時
    /// </summary>
    /// <param name="go"></param>
    public void OnAutoButtonClicked(GameObject go)
    {
        // Ignored during the in-game tutorial and in GA battles, where auto is fixed on by
        // SetButtonAuto.
        if (IsIngameTutorial()) return;

        // 限定マップの場合、設定変更不可
        if (BtlMain.GetBtlMain().IsGABattle()) {
            return;
        }

        if (currentOpenDialog == null)
        {
            // Toggles between OFF and ON. The label, the checkmark and BtlMain's mode are changed
            // together.
            if (BtlMain.GetBtlMain().m_auto_mode == AUTO_MODE.OFF)
            {
                m_auto_checkmark.SetActive(true);
                m_auto_label.text = Localization.Get("BTL_AUTO_ON");
                BtlMain.GetBtlMain().m_auto_mode = AUTO_MODE.ON;
            }
            else if (BtlMain.GetBtlMain().m_auto_mode == AUTO_MODE.ON)
            {
                m_auto_checkmark.SetActive(false);
                m_auto_label.text = Localization.Get("BTL_AUTO_OFF");
                BtlMain.GetBtlMain().m_auto_mode = AUTO_MODE.OFF;
            }
            // Whatever the resulting mode is, player 0 receives it as a bool.
            bool auto_mode = BtlMain.GetBtlMain().m_auto_mode == AUTO_MODE.ON ? true : false;
            BtlMain.GetBtlMain().GetBtlPlayer(0).SetAutoMode(auto_mode);
        }
    }

    /// <summary>
    /// スピードボタンを押した時
    /// </summary>
    /// <param name="go"></param>
    public void OnSpeedButtonClicked(GameObject go)
    {
        if (IsIngameTutorial()) return;

        if (currentOpenDialog == null)
        {
            // Cycles ONE → TWO → THREE → ONE and sets the time speed to 1, 2 or 3 to match. The
            // checkmark stays visible in every state.
            if (BtlMain.GetBtlMain().m_speed_mode == SPEED_MODE.ONE)
            {
                m_speed_checkmark.SetActive(true);
                m_speed_label.text = Localization.Get("BTL_SPEED_TWO");
                BtlMain.GetBtlMain().m_speed_mode = SPEED_MODE.TWO;
                BtlFunc.SetTimeSpeed(2);
            }
            else if (BtlMain.GetBtlMain().m_speed_mode == SPEED_MODE.TWO)
            {
                m_speed_checkmark.SetActive(true);
                m_speed_label.text = Localization.Get("BTL_SPEED_THREE");
                BtlMain.GetBtlMain().m_speed_mode = SPEED_MODE.THREE;
                BtlFunc.SetTimeSpeed(3);
            }
            else if (BtlMain.GetBtlMain().m_speed_mode == SPEED_MODE.THREE)
            {
                m_speed_checkmark.SetActive(true);
                m_speed_label.text = Localization.Get("BTL_SPEED_ONE");
                BtlMain.GetBtlMain().m_speed_mode = SPEED_MODE.ONE;
                BtlFunc.SetTimeSpeed(1);
            }
        }
    }

    /// <summary>
    /// チュートリアルボタンの設定
    /// </summary>
    public void SetIntroBtlButton()
    {
        // The assignment below replaces any handler already on the start listener, so in this mode
        // the button only triggers AllAttack.
        m_start_btn_label.text = Localization.Get("BTL_BTN_ALL_ATTACK");

        m_start_btn.onClick = (GameObject obj) =>
        {
            if (IsIngameTutorial()) return;
            AllAttack(); 
        };

        m_start_btn.gameObject.SetActive(true);
        m_select_btn.gameObject.SetActive(false);
        // The button stays disabled until SetWaitBtlButton runs.
        m_start_button.isEnabled = false;

        // Invoke looks the method up by its name string, so renaming SetWaitBtlButton would
        // silently stop the button from re-enabling.
        Invoke("SetWaitBtlButton", GetBtlStartWaitTime());
    }

    /// <summary>
    /// ボタン押下可能になるまでの待ち時間取得
    /// </summary>
    /// <returns>待ち時間</returns>
    private float GetBtlStartWaitTime()
    {
        // Zero frames for ordinary battles, so the button becomes usable on the next Invoke.
        // Monster battles wait 60 frames, which ChangeFrame2Sec converts to seconds using
        // EXCEL_FRAME_RATE.
        int time = 0;

        if (BtlMain.GetBtlMain().IsMonsterBattle())
        {
            // モンスター出現アニメの時間
            time = 60;
        }

        return BtlFunc.ChangeFrame2Sec(time, BtlDef.EXCEL_FRAME_RATE);
    }

    /// <summary>
    /// チュートリアルチェインボタンの設定
    /// </summary>
    public void SetIntroBtlButtonChain()
    {
        AllAttack();
    }

    /// <summary>
    /// Called by name through Invoke from SetIntroBtlButton.
    /// </summary>
    public void SetWaitBtlButton()
    {   
        m_start_button.isEnabled = true;
    }

    /// <summary>
    /// 一斉攻撃
    /// </summary>
    public void AllAttack()
    {
        touchOperator.SetAllAttack();
    }

    /// <summary>
    /// ボタンの設定
    /// </summary>
    void SetButton()
    {
        // Each branch decides which of start and next-enemy is shown and whether the PvP point
        // info is visible. The branches are checked in order, so the first matching battle kind
        // wins.
        if (BtlMain.GetBtlMain().IsPvPBattle() || BtlMain.GetBtlMain().IsGABattle())
        {
            // パーティクリアできるならば、行動開始ボタンを表示する。
            // 自分の艦船で行動開始できないならば、敵にパスする
            m_start_btn.gameObject.SetActive(true);
            // Uses += here, so a handler already on the listener stays; the other branches replace
            // it with =.
            m_start_btn.onClick += OnStartButtonClicked;

            // In a revenge battle the next-enemy button is never shown.
            bool is_revenge = BtlMain.GetBtlMain().IsRevengeBattle();
            
            if( ! is_revenge )
            {
                m_select_btn.gameObject.SetActive(true);
                string label_text = Localization.Get("BTL_BTN_PVP_NEXT");
                m_select_label.text = label_text;
                m_select_btn.onClick = OnSelectButtonClicked;   // 次の敵本ボタンのメソッド登録
            }
            
            if( BtlMain.GetBtlMain().IsGABattle() || BtlMain.GetBtlMain().IsPvPBattle())
            {
                // 最初のラウンドだけ「次の敵へ」と「行動開始」を出す
                bool is_first_round = ( GameWork.s_btl_start_data != null && GameWork.s_btl_start_data.round == 0 && ! GameWork.s_btl_start_data.replay );
                // Both buttons appear only in round 0 of a battle that is not a replay. For
                // example, round 1, or round 0 of a replay, hides both.
                m_select_btn.gameObject.SetActive( is_first_round && ! is_revenge );
                m_start_btn.gameObject.SetActive( is_first_round );
            }

            SetActive_PvPPointInfo( true );
        }
        else if (BtlMain.GetBtlMain().IsGvGChainBattle())
        {
            // チェインイベントのボスバトルは『行動開始』も『次の敵』も無し
            if(GameWork.s_btl_start_data.gvg_boss_flag == 1)
            {
                // GvG boss battles show neither button. Non-boss GvG behaves like a normal battle
                // in round 0 and shows nothing after it.
                m_start_btn.gameObject.SetActive(false);
                m_select_btn.gameObject.SetActive(false);
                SetActive_PvPPointInfo( false );
            }
            else
            {
                if( GameWork.s_btl_start_data.round > 0 )
                {
                    m_start_btn.gameObject.SetActive( false );
                    m_select_btn.gameObject.SetActive( false );
                    SetActive_PvPPointInfo( false );
                }
                else
                {
                    // GvG用初期WAVE（ボスでは無い１Ｆ目のWAVEは通常バトル同様の挙動とする）
                    m_start_btn.gameObject.SetActive(true);
                    m_select_btn.gameObject.SetActive(false);
                    m_start_btn.onClick = OnStartButtonClicked;
                    
                    SetActive_PvPPointInfo(false);    
                }
            }
            
            // The GvG icon root is shown for every GvG chain battle, and the treasure display
            // starts from SetList(0, 0).
            m_gvgIconRoot.SetActive(true);
            gvgTreasureIcon.SetList(0, 0);
        }
        else if (BtlMain.GetBtlMain().IsChainBattle() && GameWork.s_btl_start_data.round > 0 )
        {
            // チェインバトルの2F目以降は、『行動開始』も『次の敵』もナシ
            m_start_btn.gameObject.SetActive(false);
            // GvG chain battles are taken by the branch above, so this branch covers the other
            // chain battles from their second round on.
            m_select_btn.gameObject.SetActive(false);
            SetActive_PvPPointInfo( false );
        }
        else if (GameWork.s_map_start_data.m_is_quest_raid)
        {
            // レイドクエストの場合も、『次の敵』『行動開始』もナシ
            m_start_btn.gameObject.SetActive(false);
            // Raid quests show neither button and also hide the achievement label.
            m_select_btn.gameObject.SetActive(false);
            SetActive_PvPPointInfo( false );
            m_achive_label.gameObject.SetActive( false );   // 万が一の為・・
        }
        else
        {
            //パーティクリアしている時もしていない時も使うので、
            //ここは行動開始ボタンを表示し続ける。
            m_start_btn.gameObject.SetActive(true);
            m_select_btn.gameObject.SetActive(false);
            m_start_btn.onClick = OnStartButtonClicked;
            SetActive_PvPPointInfo( false );
        }

        // These controls are wired the same way for every battle kind. The auto and speed buttons
        // receive their handlers through UIEventListener.Get.
        m_battle_end_btn.gameObject.SetActive(true);
        m_battle_end_btn.onClick = OnQuitClicked;

        m_skill_play_button.gameObject.SetActive(false);
        m_skill_play_button.onClick = OnClickSkillPlayButton;
        UIEventListener.Get(m_auto_button.gameObject).onClick = OnAutoButtonClicked;
        UIEventListener.Get(m_speed_button.gameObject).onClick = OnSpeedButtonClicked;

        // The round label stays hidden until SetBattleStart fills it in.
        m_round_label.gameObject.SetActive(false);

        // Auto and speed are configured last, because they also write BtlMain's modes and the time
        // speed.
        SetButtonAuto();
        SetButtonSpeed();
    }

    /// <summary>
    /// オートボタンの設定
    /// </summary>
    void SetButtonAuto()
    {
        // GA battles hide the auto button and force auto ON for both BtlMain and player 0.
        if (BtlMain.GetBtlMain().IsGABattle())
        {
            //限定マップの自腹艦は自動固定。
            m_auto_button.gameObject.SetActive(false);
            m_auto_label.gameObject.SetActive(false);
            m_auto_checkmark.SetActive(false);
            m_auto_label.text = Localization.Get("BTL_AUTO_ON");
            BtlMain.GetBtlMain().m_auto_mode = AUTO_MODE.ON;
            BtlMain.GetBtlMain().GetBtlPlayer(0).SetAutoMode( true );
        }
        else if (BtlMain.GetBtlMain().IsPvPBattle())
        {
            // 艦隊演習では自動は使わないので、非表示にする。
            bool is_enable_auto = ! ( GameWork.s_btl_start_data != null && GameWork.s_btl_start_data.replay );
            // In PvP the auto button is shown unless the battle is a replay, but auto is always
            // forced OFF.
            m_auto_button.gameObject.SetActive( is_enable_auto );
            m_auto_label.gameObject.SetActive( is_enable_auto );
            m_auto_checkmark.SetActive( false );
            m_auto_label.text = Localization.Get("BTL_AUTO_OFF");
            BtlMain.GetBtlMain().m_auto_mode = AUTO_MODE.OFF;
            BtlMain.GetBtlMain().GetBtlPlayer(0).SetAutoMode( false );
        }
        else
        {
            //3倍枠が開放されていなかったら、自動使用できない
            bool isOk = IsQuest3baiOK();

            // When IsQuest3baiOK fails, the button is hidden and BtlMain's auto mode is left as it
            // was.
            m_auto_button.gameObject.SetActive(isOk);
            m_auto_label.gameObject.SetActive(isOk);

            if ( isOk )
            {
                //前回の状態を復元
                BtlMain.GetBtlMain().m_auto_mode = (AUTO_MODE)PlayerPrefs.GetInt("btl_skill_auto", (int)AUTO_MODE.OFF);

                // Any stored value other than ON is treated as OFF and written back as OFF.
                if (BtlMain.GetBtlMain().m_auto_mode == AUTO_MODE.ON)
                {
                    m_auto_checkmark.SetActive(true);
                    m_auto_label.text = Localization.Get("BTL_AUTO_ON");
                    BtlMain.GetBtlMain().m_auto_mode = AUTO_MODE.ON;
                    BtlMain.GetBtlMain().GetBtlPlayer( 0 ).SetAutoMode( true );
                }
                else
                {
                    m_auto_checkmark.SetActive(false);
                    m_auto_label.text = Localization.Get("BTL_AUTO_OFF");
                    BtlMain.GetBtlMain().m_auto_mode = AUTO_MODE.OFF;
                    BtlMain.GetBtlMain().GetBtlPlayer( 0 ).SetAutoMode( false );
                }
            }
        }
    }

    /// <summary>
    /// スピードボタンの設定
    /// </summary>
    void SetButtonSpeed()
    {
        if (BtlMain.GetBtlMain().IsGABattle())
        {
            //限定マップの自腹艦は２倍速固定。
            m_speed_button.gameObject.SetActive(true);
            m_speed_label.gameObject.SetActive(true);
            m_speed_checkmark.SetActive(true);

            // The GA speed comes from define data. 0 or 1 gives one, 2 gives two and 3 gives
            // three; any other value leaves the mode and time speed unchanged.
            int dat = (int)BaseDataManager.GetDefineData(DefineDataType.GA_PLAY_SPEED);
            //データ無い時は１倍速
            if (dat == 1 || dat == 0)
            {
                m_speed_label.text = Localization.Get("BTL_SPEED_ONE");
                BtlMain.GetBtlMain().m_speed_mode = SPEED_MODE.ONE;
                BtlFunc.SetTimeSpeed(1);
            }
            else if (dat == 2)
            {
                m_speed_label.text = Localization.Get("BTL_SPEED_TWO");
                BtlMain.GetBtlMain().m_speed_mode = SPEED_MODE.TWO;
                BtlFunc.SetTimeSpeed(2);
            }
            else if (dat == 3)
            {
                m_speed_label.text = Localization.Get("BTL_SPEED_THREE");
                BtlMain.GetBtlMain().m_speed_mode = SPEED_MODE.THREE;
                BtlFunc.SetTimeSpeed(3);
            }
        }
        else if (BtlMain.GetBtlMain().IsPvPBattle())
        {
            // PvPバトルの場合は固定なので表示しない。
            m_speed_button.gameObject.SetActive( false );
            m_speed_label.gameObject.SetActive( false );
            m_speed_checkmark.gameObject.SetActive( false );
            // In PvP the speed controls are hidden and only the label text is reset; the time
            // speed is not changed here.
            m_speed_label.text = Localization.Get( "BTL_SPEED_ONE" );
        }
        else
        {
            bool isEnableSpeed = true;

            m_speed_button.gameObject.SetActive( isEnableSpeed );
            m_speed_label.gameObject.SetActive( isEnableSpeed );
            m_speed_checkmark.gameObject.SetActive( isEnableSpeed );

            if( isEnableSpeed )
            {
                //前回の状態を復元
                BtlMain.GetBtlMain().m_speed_mode = (SPEED_MODE)PlayerPrefs.GetInt( "btl_speed" );

                if( BtlMain.GetBtlMain().m_speed_mode == SPEED_MODE.ONE )
                {
                    m_speed_label.text = Localization.Get("BTL_SPEED_ONE");
                    BtlFunc.SetTimeSpeed(1);
                }
                else if( BtlMain.GetBtlMain().m_speed_mode == SPEED_MODE.TWO )
                {
                    m_speed_label.text = Localization.Get("BTL_SPEED_TWO");
                    BtlFunc.SetTimeSpeed(2);
                }
                else if( BtlMain.GetBtlMain().m_speed_mode == SPEED_MODE.THREE )
                {
                    m_speed_label.text = Localization.Get("BTL_SPEED_THREE");
                    BtlFunc.SetTimeSpeed(3);
                }
            }
        }
    }

    /// <summary>
    /// 3倍機能が使えるかどうかを返す
    /// </summary>
    /// <returns></returns>
    public bool IsQuest3baiOK()
    {
        // Always false for PvP and GA battles. Otherwise both the last user quest and the last
        // base quest must exist.
        if( BtlMain.GetBtlMain().IsPvPBattle() )
        {
            return false;
        }

        // 能動艦の場合は自動機能も速度調整も封印
        if(BtlMain.GetBtlMain().IsGABattle() )
        {
            //限定マップの場合はオート設定する。
            return false;
        }

        SvQuestAllData q = QuestUtil.GetLastUserQuest();
        SvQuestData b = QuestUtil.GetLastBaseQuest();

        if (q != null && b != null)
        {
            // 星３以上のクリアで実績を満たしていれば　or　平時実績で3倍速が選択されていたら
            if (q.best_point >= 1 || b.spd_up == 1)
            {
                // Either condition is enough. For example, best_point 0 with spd_up 1 returns
                // true, while a missing quest returns false.
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 実績ラベルを最終クエストの物にする。
    /// 敵本中でも、プレイヤーのカーソル次第では不適切なので
    /// 攻略開始時点の最終クエストにしてある。
    /// </summary>
    public void SetAchiveText()
    {
        // The last base quest's achievement text takes priority. Only when there is none do the
        // GvG boss or default texts apply.
        SvQuestData lastBase = QuestUtil.GetLastBaseQuest();

        if (lastBase != null )
        {
            m_achive_label.text = DataTableManager.GetText( lastBase.achive_condition );
        }
        else if (BtlMain.GetBtlMain().IsGvGChainBattle())
        {
            // This branch reads the start data without a null check, so it relies on GvG chain
            // battles always having it.
            if (GameWork.s_btl_start_data.gvg_boss_flag == 1)
            {
                m_achive_label.text = Localization.Get("BTL_GVG_ACHIVE");
            }
            else
            {
                m_achive_label.text = Localization.Get("BTL_PVP_ACHIVE");
            }
        }
        else
        {
            m_achive_label.text = Localization.Get("BTL_PVP_ACHIVE");
        }

        bool is_active = true;
        
        // Replays hide the label whichever text was chosen.
        if( GameWork.s_btl_start_data != null && GameWork.s_btl_start_data.replay )
        {
            is_active = false;
        }

        m_achive_label.gameObject.SetActive( is_active );
    }

    public void SetBtlEndButtonState( bool flag )
    {
        // Ignored during any tutorial, which keeps the end button state that Init set.
        if (TutorialManager.IsTutorial) return;

        m_end_btn.isEnabled = flag;
    }

    /// <summary>
    /// Enabling restores the on color, but the checkmark returns only if auto is not OFF. Disabling
    /// dims the label and hides the checkmark.
    /// </summary>
    public void SetAutoButtonState( bool flag )
    {
        m_auto_button.isEnabled = flag;

        if( flag )
        {
            m_auto_label.color = m_auto_on_color;

            if( BtlMain.GetBtlMain().m_auto_mode != AUTO_MODE.OFF )
            {
                m_auto_checkmark.SetActive( true );
            }
        }
        else
        {
            m_auto_label.color = m_auto_off_color;
            m_auto_checkmark.SetActive( false );
        }
    }

    /// <summary>
    /// Uses the same on and off colors as the auto button. When enabled, the checkmark is always
    /// shown, whatever the speed mode.
    /// </summary>
    public void SetSpeedButtonState( bool flag )
    {
        m_speed_button.isEnabled = flag;

        if( flag )
        {
            m_speed_label.color = m_auto_on_color;
            m_speed_checkmark.SetActive( true );
        }
        else
        {
            m_speed_label.color = m_auto_off_color;
            m_speed_checkmark.SetActive( false );
        }
    }

    public void OnClickSkillPlayButton( GameObject go )
    {
        // botton_info_disable を表示しているオブジェクトをタップした扱いにする。
        SkillManager skill_manager = BtlMain.GetBtlMain().m_skill_manager;

        // Does nothing when the skill manager has no stopped hero to tap.
        if( skill_manager.m_stop_skill_hero == null )
        {
            return;
        }

        bool is_skill_button = true;
        // The stopped hero is passed to the touch operator as a skill-button tap.
        touchOperator.TapChara( skill_manager.m_stop_skill_hero, is_skill_button );
    }

    public void ReleaseTapEvent()
    {
        touchOperator.ReleaseTapEvent();
    }

    /// <summary>
    /// 戦力値・順位表示などの表示・非表示の変更
    /// </summary>
    /// <param name="is_active"></param>
    public void SetActive_PvPPointInfo( bool is_active )
    {
        // The one flag is applied to the rank info, the decoration info and every fighting power
        // entry.
        m_rank_info.SetActive( is_active );
        m_deco_info.SetActive( is_active );

        foreach( UIFightingPower power_info in m_fighting_power )
        {
            power_info.SetActive( is_active );
        }
    }

    /// <summary>
    /// やっぱやめた
    /// </summary>
	public void OpenGiveUpDialog()
    {
        // Does nothing when GameParam reports that no continue is allowed.
        if (!GameParam.IsContinueOK()) return; //挑戦回数オーバーだったら
        if (currentOpenDialog == null)
        {
            System.Action<WindowResponse.Reply> yesno_callback = (WindowResponse.Reply rep) =>
            {
                if (rep == WindowResponse.Reply.Accept) // やめる
                {
                    // Only battles still at or before RESULT are switched to RESULT, with the
                    // give-up flag set first.
                    if( (int)BtlMain.GetBtlMain().m_mode <= (int)BATTLE_MODE.RESULT ) {
                        BtlMain.GetBtlMain().m_game_param.m_is_give_up_end = true;
                        BtlMain.GetBtlMain().ChangeMode(BATTLE_MODE.RESULT);
                    }
                    m_is_giveup_open = false;
                }
                else if (rep == WindowResponse.Reply.Deny) // 続ける
                {
                    // Passing true marks this continue as coming from give-up, so declining it
                    // reopens this dialog.
                    OpenContinueDialog(true);
                }
                // Runs after every reply, including the continue dialog opened just above, which
                // is not tracked in currentOpenDialog.
                currentOpenDialog = null;
            };

            currentOpenDialog = DialogMessage.Open(DIALOG_KIND.BATTLE_GIVE_UP_CONTINUE, null, yesno_callback) as DialogBase;
            // Cancel and the back key are both disabled, so the player must choose one of the two
            // buttons.
            currentOpenDialog.m_noYes.m_enable_cancel = false;
            currentOpenDialog.m_window.BackKeyLock = true;

            string context = string.Empty;
            // The text differs when the battle ended by time-up.
            if (BtlMain.GetBtlMain().m_game_param.m_is_timeup_end)
            {
                context = Localization.Get("DIALOG_CONTEXT_GIVE_UP_BATTLE_TIMEUP");
            }
            else
            {
                context = Localization.Get("DIALOG_CONTEXT_GIVE_UP_BATTLE");
            }
            
            currentOpenDialog.SetTexts(DialogBase.Type.NoYes,
                            context,
                            Localization.Get("DIALOG_TITLE_QUIT_BATTLE"),
                            Localization.Get("DIALOG_BUTTON_GIVE_UP"),
                            Localization.Get("BTL_BTN_CONTINUE"), NGUIText.Alignment.Left);
            m_is_giveup_open = true;
        }
    }

    /// <summary>
    /// 挑戦ダイヤ
    /// </summary>
	public void OpenContinueDialog( bool giveup_continue )
    {
        // Accepting spends the continue cost. CallbackContinue receives whether the cost was paid,
        // and CallbackNotifyBattleRecovery receives the server response.
        System.Action<WindowResponse.Reply> yesno_callback = (WindowResponse.Reply rep) =>
        {
            if (rep == WindowResponse.Reply.Accept) // 挑戦YES
            {
                // CPを消費して挑戦
				ResourceConsumeManager.Consume( ConsumeType.CP, GetContinueCP(), CallbackContinue, true, RequestNotifyBattleRecovery(), CallbackNotifyBattleRecovery );
            }
            else if( m_giveup_continue )
            {
                // やめる　画面だったのでやめるダイヤを出す
                OpenGiveUpDialog();
            }
        };

        // This dialog is not stored in currentOpenDialog, so handlers that check that field still
        // act while it is open.
        DialogBase d = DialogMessage.Open(DIALOG_KIND.BATTLE_CONTINUE, null, yesno_callback) as DialogBase;

        string context = GetContinueText();
        string yes_text = GetContinueYesText();
        d.SetTexts(DialogBase.Type.Confirm,
            context, 
            Localization.Get("BTL_BTN_CONTINUE"),
            yes_text, 
            string.Empty, NGUIText.Alignment.Left);

		// Assigned after the dialog opens; the callback reads the field only when a reply arrives.
		m_giveup_continue = giveup_continue;
    }

    /// <summary>
    ///　挑戦　YESボタン
    /// </summary>
    private string GetContinueYesText()
    {
        int cp = GetContinueCP();
        // For example, a cost of 50 gives the gem icon tag followed by 50.
        string s = "<icon=font_gem_icon_24>" + cp.ToString();
        return s;
    }

    /// <summary>
    /// 挑戦　中央テキスト
    /// </summary>
    private string GetContinueText()
    {
        int cp = UserDataManager.Cp.cp_total;
        string s = Localization.Get("DIALOG_CONTEXT_CONTINUE");
        // The {0} placeholder is replaced with the player's current total, shown with the gem
        // icon.
        s = s.Replace("{0}", "<icon=font_gem_icon_24>" + cp.ToString());
        return s;
    }
    
    private int GetContinueCP()
    {
        //人間側のクエストが欲しいけど、敵動かすばっかりにNPCの中身違う事があるので
        //確実な人間側の情報を使用
        SvQuestData data = QuestUtil.GetLastBaseQuest();
        // The cost is read from the last base quest, so this requires GetLastBaseQuest to return a
        // quest.
        return data.req_cp_continue;
    }

    /// <summary>
    /// 挑戦キャンセルでやっぱやめるを表示
    /// </summary>
    /// <param name="used"></param>
    private void CallbackContinue( bool used )
    {
        // When the cost was not spent and the flow came from give-up, the continue dialog is shown
        // again. Otherwise nothing happens.
        if( !used && m_giveup_continue )
        {
            OpenContinueDialog( m_giveup_continue );
        }
    }

	/// <summary>
	/// 戦闘終了リクエスト
	/// </summary>
    private ServerWebRequestFunctions RequestNotifyBattleRecovery()
    {
		// Carries the current quest battle id taken from the map start data.
		return GameNotifyBattleRecoveryRequest.Create( GameWork.s_map_start_data.m_quest_battle_id, 1 );
    }

	/// <summary>
	/// 戦闘終了レスポンス
	/// </summary>
	private void CallbackNotifyBattleRecovery( bool success, ServerWebResponse response )
	{
		// On success with the expected response type, the continue data and count are stored
		// before the scene changes. The analytics event is logged on any success, with the cost
		// read again from the base quest.
		if(success)
		{
			GameNotifyBattleRecoveryResponse recoveryResponse = response as GameNotifyBattleRecoveryResponse;
			if( recoveryResponse != null )
			{
				GameParam.SetContinueData();
				GameWork.s_btl_start_data.continue_count = recoveryResponse.continue_num;
                SceneManager.ChangeScene("continue", SceneManager.Type.Object);
			}

            //Adjust挑戦時イベントログ。
            GoAnalytics.TrackEvent("Revive_and_continue_the_battle", new object[ ]{ new Dictionary<string, object>{{ "category", "Gem_Spend" }, { "value", this.GetContinueCP() }} });
        }
    }

    /// <summary>
    /// 艦出現キャンペーン中かどうかの判定
    /// </summary>
    void SetCampaign()
    {
        // Skipped for PvP and GA battles, which leaves the campaign object as it was set in the
        // inspector.
        if( BtlMain.GetBtlMain().IsPvPBattle() )
        {
            return;
        }

        if (BtlMain.GetBtlMain().IsGABattle())
        {
            return;
        }

        SvCampaignData data;

        // The campaign's param1 replaces {0} in its text; for example, a param1 of 5 puts 5 in
        // that spot.
        if (CampaignUtil.IsBattleCampaign(out data, CampaignTypeDef.QUEST_SP_SHIP_APPEAR_RATE))
        {
            m_campaign_ship_obj.SetActive( true );
            string s = data.text;
            int param = data.param1;
            s = s.Replace( "{0}", param.ToString() );
            m_campaign_ship_label.text = s;
        }
    }

    /// <summary>
    /// 次の敵に行くときのコストを出す
    /// </summary>
    private int GetNextEnemyCost()
    {
        return GameWork.s_btl_start_data.next_ready_cost;
    }

    /// <summary>
    /// 次の敵に行くときのリソース
    /// </summary>
    /// <returns></returns>
    private ConsumeType GetNextEnemyResource()
    {
        // GA battles pay in Food; every other battle pays in Gold.
        if (BtlMain.GetBtlMain().IsGABattle())
        {
            return ConsumeType.Food;
        }

        return ConsumeType.Gold;
    }

    /// <summary>
    /// 次の敵本へ行くためのダイヤログ
    /// </summary>
    private void OpenNextEnemyDialog()
    {
        if (currentOpenDialog == null)
        {
            System.Action<WindowResponse.Reply> onCloseWindow = (WindowResponse.Reply rep) =>
            {
                if (rep == WindowResponse.Reply.Accept)
                {
                    ConsumeType type = GetNextEnemyResource();

                    // Which request is sent depends on the map start data's GA flag, while the
                    // resource type comes from BtlMain's IsGABattle.
                    if (GameWork.s_map_start_data.m_is_ga_battle)
                    {
                        ResourceConsumeManager.Consume(type, GetNextEnemyCost(),
                            CallbackNextEnemy, true, RequestReadyGABattle(), BtlStart.CallbackReadyGrandAreanaBattleRTS);
                    }
                    else
                    {
                        ResourceConsumeManager.Consume(type, GetNextEnemyCost(),
                            CallbackNextEnemy, true, RequestReadyPvPBattle(), BtlStart.CallbackReadyPvPBattleRTS);
                    }
                }
                else
                {
                    //キャンセル閉じのときは、タイマー戻しておく
                    BtlMain.GetBtlMain().m_game_param.m_wait_timer_stop = false;
                }
            };

            currentOpenDialog = DialogMessage.Open(DIALOG_KIND.BATTLE_NEXT_ENEMY, null, onCloseWindow) as DialogBase;

            string context = GetNextEnemyText();
            string yes_text = GetNextEnemyYesText();

            currentOpenDialog.SetTexts(DialogBase.Type.Confirm,
                context,
                Localization.Get("DIALOG_NEXT_ENEMY"),
                yes_text,
                string.Empty,
                NGUIText.Alignment.Left);

            // Pauses the wait timer while the dialog is open. This runs after the dialog has been
            // created.
            BtlMain.GetBtlMain().m_game_param.m_wait_timer_stop = true;
        }
    }

    /// <summary>
    /// PvP準備のリクエスト作成
    /// </summary>
    /// <returns></returns>
    ServerWebRequestFunctions RequestReadyPvPBattle()
    {
        // 準備用通信では、日付とカウント数で比較を行う
        // 2014/02/17 艦隊演習が２回行われる不具合(123243)に対して、準備用通信に対してカウントを持たせた引数でリクエストを行うように変更
        BtlStart.m_pvp_ready_count++;

        // The shared counter is incremented before the request is built, so each ready request
        // carries a new count.
        return GameReadyPvPBattleRequest.Create( 0L, BtlStart.m_pvp_ready_count );
    }

    /// <summary>
    /// GA準備のリクエスト作成
    /// </summary>
    /// <returns></returns>
    ServerWebRequestFunctions RequestReadyGABattle()
    {
        // RequestReadyPvPBattleとコードが同じなのは
        // ここのWAVE更新カウントが日付とカウントで比較を行うため
        BtlStart.m_pvp_ready_count++;

        // Uses the same counter as the PvP request, so the two kinds of request never repeat each
        // other's counts.
        return GameReadyGABattleRequest.Create(0L, BtlStart.m_pvp_ready_count);
    }

    /// <summary>
    /// 次の敵へのリクエストから帰ってきたとき
    /// </summary>
    /// <param name="used"></param>
    private void CallbackNextEnemy( bool used )
    {
        // Once the cost is paid, the end, select and start buttons are disabled before BtlMain
        // moves to the next enemy.
        if (used)
        {
            m_end_btn.isEnabled = false;
            m_select_button.isEnabled = false;
            m_start_button.isEnabled = false;
            BtlMain.GetBtlMain().NextEnemy();
        }

        // The timer resumes whether or not the cost was spent.
        BtlMain.GetBtlMain().m_game_param.m_wait_timer_stop = false;   //戦場に戻ってきたら、タイマー戻しておく
    }

    /// <summary>
    /// 次の敵に行くときの説明文
    /// </summary>
    /// <returns></returns>
    private string GetNextEnemyText()
    {
        // GA battles show the player's food; the others show gold.
        if (BtlMain.GetBtlMain().IsGABattle())
        {
            return GetNextEnemyTextFood();
        }

        return GetNextEnemyTextGold();
    }

    /// <summary>
    /// 次の敵に行くときの説明文（GOLD）
    /// </summary>
    /// <returns></returns>
    private string GetNextEnemyTextGold()
    {
        string context = Localization.Get("DIALOG_CONTEXT_NEXT_ENEMY");
        int gold = UserDataManager.Param.gold;
        // The player's current gold, with its icon, replaces {0}.
        context = context.Replace("{0}", "<icon=font_gold_icon_24>" + gold.ToString());
        return context;
    }

    /// <summary>
    /// 次の敵に行くときの説明文（FOOD）
    /// </summary>
    /// <returns></returns>
    private string GetNextEnemyTextFood()
    {
        string context = Localization.Get("DIALOG_CONTEXT_NEXT_ENEMY");
        int food = UserDataManager.Param.food;
        // The player's current food, with its icon, replaces {0}.
        context = context.Replace("{0}", "<icon=font_food_icon_24>" + food.ToString());
        return context;
    }

    /// <summary>
    /// 次の敵にいける時のボタン文字列
    /// </summary>
    /// <returns></returns>
    private string GetNextEnemyYesText()
    {
        if (BtlMain.GetBtlMain().IsGABattle())
        {
            return GetNextEnemyYesTextFood();
        }

        return GetNextEnemyYesTextGold();
    }

    /// <summary>
    /// 次の敵にいける時のボタン文字列（GOLD）
    /// </summary>
    /// <returns></returns>
    private string GetNextEnemyYesTextGold()
    {
        // The button shows the next-enemy cost from the start data, with the gold icon.
        int cp = GetNextEnemyCost();
        string s = "<icon=font_gold_icon_24>" + cp.ToString();
        return s;
    }

    /// <summary>
    /// 次の敵にいける時のボタン文字列（FOOD）
    /// </summary>
    /// <returns></returns>
    private string GetNextEnemyYesTextFood()
    {
        int cp = GetNextEnemyCost();
        // The same cost as the gold variant, shown with the food icon.
        string s = "<icon=font_food_icon_24>" + cp.ToString();
        return s;
    }

    /// <summary>
    /// やっぱ止めたプレハブをインスタンス化して表示させる。
    /// </summary>
    public void SetGiveupEnemy()
    {
        // Parented to this object with a reset local transform, so the effect appears at the UI
        // root's origin.
        GameObject blink = SceneManager.Instantiate( m_enemy_giveup_prefab ) as GameObject;
        blink.transform.parent = transform;
        blink.transform.localPosition = Vector3.zero;
        blink.transform.localRotation = Quaternion.identity;
        blink.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 勝利したときの演出
    /// </summary>
    public void SetWinComplete()
    {
        // Placed in the same way as the give-up effect, at the UI root's origin.
        GameObject easing = SceneManager.Instantiate( m_win_complete_prefab ) as GameObject;
        easing.transform.parent = transform;
        easing.transform.localPosition = Vector3.zero;
        easing.transform.localRotation = Quaternion.identity;
        easing.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// チュートリアル中かどうか
    /// </summary>
    private bool IsIngameTutorial()
    {
        // True only once the intro is done and a tutorial is active, so the intro phase itself is
        // not counted.
        return TutorialManager.IsIntroDone && TutorialManager.IsTutorial;
    }

    /// <summary>
    /// ラウンド開始情報の表示
    /// </summary>
    void SetRoundStart()
    {
        // GA battles get the arena round effect. Chain battles get their own effect only from the
        // second round on.
        if(BtlMain.GetBtlMain().IsGABattle() )
        {
            // ラウンド開始演出のオブジェクトをインスタンス化して名前を　GvG　に置き換える。
            m_round_start_obj = SceneManager.Instantiate(m_round_start_prefab) as GameObject;
            m_round_start_obj.transform.parent = transform;
            m_round_start_obj.transform.localPosition = Vector3.zero;
            m_round_start_obj.transform.localRotation = Quaternion.identity;
            m_round_start_obj.transform.localScale = Vector3.one;

            // このオブジェクトの行動開始ボタンである演出を再生する。
            m_round_start_obj.GetComponent<Animation>().Play( "ArenaRoundStart" );

            //ラウンド開始演出オブジェクトにラウンド数を表示させる。
            UIRoundStart ra = m_round_start_obj.GetComponent<UIRoundStart>();
            // Receives the zero-based round from the start data.
            ra.SetRoundGA( BtlMain.GetBtlMain().m_start_data.round );
        }
        else if (BtlMain.GetBtlMain().IsChainBattle())
        {
            //二回目以降のラウンド
            if (GameWork.s_btl_start_data.round > 0)
            {
                //チェインイベント専用の演出オブジェクト作って、そこにラウンド数あたえる
                m_event_battle_anim_obj = SceneManager.Instantiate(m_event_battle_anim_prefab) as GameObject;

                //座標を維持するために保持しておく
                Vector3 pos = m_event_battle_anim_obj.transform.localPosition;

                // Reparenting through transform.parent keeps the world position, so the local
                // position recorded from the prefab is restored afterwards.
                m_event_battle_anim_obj.transform.parent = m_anc_bottom.transform;
                m_event_battle_anim_obj.transform.localPosition = pos;
                m_event_battle_anim_obj.transform.localRotation = Quaternion.identity;
                m_event_battle_anim_obj.transform.localScale = Vector3.one;
                m_event_battle_anim_obj.GetComponent<Animation>().Play( "EventBattle" );
                
                UIRoundStart ra = m_event_battle_anim_obj.GetComponent<UIRoundStart>();
                // Receives the zero-based round from the start data.
                ra.SetRoundChain( BtlMain.GetBtlMain().m_start_data.round );
            }
        }
    }

    /// <summary>
    /// ラウンド情報の非表示
    /// </summary>
    void SetRoundStartEnd()
    {
        // Plays the end animation, which per the comment above is set up to remove the arena
        // effect.
        if( m_round_start_obj != null )
        {
            // ラウンド開始演出のオブジェクトに行動開始された時のアニメを再生させて、削除するように設定する。
            m_round_start_obj.GetComponent<Animation>().Play("ArenaRoundStartEnd");
        }

        if(m_event_battle_anim_obj != null)
        {
            // The chain effect is only hidden, not destroyed.
            m_event_battle_anim_obj.SetActive(false);
        }
    }

    /// <summary>
    /// 行動開始時にラウンドを実行する
    /// </summary>
    public void SetBattleStart()
    {
        // Only GA and chain battles show a round label. Other battles leave it hidden as SetButton
        // left it.
        if (BtlMain.GetBtlMain().IsGABattle())
        {
            // ラウンドラベル登録
            int round = BtlMain.GetBtlMain().m_start_data.round + 1;    // 1Ｆ目 0から始まるので＋１(1-base)
            string context = Localization.Get("BTL_LBL_ROUND_GA");
            context = context.Replace("{0}", round.ToString());
            m_round_label.text = context;
            m_round_label.gameObject.SetActive(true);

            SetRoundStartEnd();
        }
        else if (BtlMain.GetBtlMain().IsChainBattle())
        {
            if (BtlMain.GetBtlMain().IsGvGChainBattle())
            {
                // ラウンドラベル登録
                int cur = BtlMain.GetBtlMain().m_start_data.round + 1;
                int end = BtlMain.GetBtlMain().m_start_data.chain_round_end;
                // For example, round 2 of 5 shows cur 3 and end 5. This branch uses string.Format;
                // the branch below replaces {0} and {1} by hand.
                string context = string.Format(Localization.Get("BTL_LBL_ROUND_CH"), cur, end);
                m_round_label.text = context;
                m_round_label.gameObject.SetActive(true);

                SetRoundStartEnd();
            }
            else
            {
                // ラウンドラベル登録
                int cur = BtlMain.GetBtlMain().m_start_data.round + 1;
                int end = BtlMain.GetBtlMain().m_start_data.chain_round_end;
                string context = Localization.Get("BTL_LBL_ROUND_CH");
                context = context.Replace("{0}", cur.ToString());
                context = context.Replace("{1}", end.ToString());
                m_round_label.text = context;
                m_round_label.gameObject.SetActive(true);

                SetRoundStartEnd();
            }
        }
    }

    public void OnClickBattleEndButton( GameObject go )
    {
        // Delegates to UIBattleMenu's shared end-of-battle handling.
        UIBattleMenu.OnClickBattleEndButtonCore();
    }

    /// <summary>
    /// 戦闘レムニスカート演出中の表示調整
    /// </summary>
    public void SetBattleDramaButton(bool flag)
    {
        // Hides or shows the start button, the achievement label and the end button together.
        m_start_button.gameObject.SetActive(flag);
        m_achive_label.gameObject.SetActive(flag);
        m_end_btn.gameObject.SetActive(flag);

        if (flag)
        {
            // Showing again reruns the auto and speed setup, which reapplies the battle-kind rules
            // and restores saved modes from PlayerPrefs.
            SetButtonAuto();
            SetButtonSpeed();
        }
        else
        {
            m_speed_button.gameObject.SetActive(flag);
            m_auto_button.gameObject.SetActive(flag);
        }

        // The tap-enemy message follows the same flag.
        touchOperator.msgTapEnemyShip.gameObject.SetActive(flag);
    }
}
