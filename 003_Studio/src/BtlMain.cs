/*
 * Runs the battle scene as a per-frame state machine: Update and LateUpdate dispatch on m_mode to
 * Exec_ and LateExec_ handlers, and ChangeMode stores the new mode and runs its Init_ handler
 * once. A battle passes through table and asset-bundle loading, the LoadCoroutine that builds the
 * ocean, players and managers, and Init. It then enters an intro or wait mode chosen by battle
 * kind, then BATTLE, PRODUCT (end of battle), optional drama or Grand Arena round result, RESULT,
 * FRIEND_REQUEST and NEXT_SCENE. While playing, ExecPlay steps every subsystem each frame, gated
 * by m_stop_mode, and moves to PRODUCT once m_game_param reports the end. The static s_battle_main
 * gives other code this instance through GetBtlMain, and GameWork.s_btl_start_data and
 * s_map_start_data carry battle kind, round counters and replay data across the scene reloads used
 * for chain and Grand Arena rounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * @brief バトルのメイン
 */
public class BtlMain : SceneObject
{
	// バトルデータのテーブル
	public BtlPlayer[] m_player;
	public FlyManager m_fly_manager;
	public BtlEffectManager m_effect_manager;
	public BtlTblLoad m_tbl_loader;
	public BtlCamera m_btl_camera;
	public UIWidget m_widget;
	public GameObject m_btl_world;
	public BtlSpriteManager m_sprite_manager;
	public PathFindManager m_path_find_manager;
	public ReplayController m_replay_controller;
	public BtlDebugDraw m_debug_draw;
	public SkillManager m_skill_manager;
	public AnimationTimeScale m_ui_anim_time_scale;
	public AnimationTimeScale m_anim_time_scale;
	public ParticleSystemTimeScale m_ps_time_scale;
	/// <summary>
	/// Change only through ChangeMode so the matching Init_ handler runs; Start is the one place
	/// that assigns it directly.
	/// </summary>
	public BATTLE_MODE m_mode;
	public BtlStartData m_start_data;
	public GameParam m_game_param;
	public float m_cannon_reload_sec = 10.0f;
	public float m_enemy_speed = 0.0f;
	public Vector3 m_initial_pos_offset = Vector3.zero;
	public float m_cannon_damage_rate;
	/// <summary>
	/// ExecPlay compares only against STOP, so STOP_SKILL_MOTION still lets the simulation run
	/// while NO_STOP and STOP_SKILL_MOTION differ only for code that reads this field.
	/// </summary>
	public STOP_MODE m_stop_mode;
	public bool m_is_battle_started;
	public AUTO_MODE m_auto_mode;
	public SPEED_MODE m_speed_mode;
	public bool m_is_fort_battle;
	public bool m_stop_mode_skill_motion;
	public Ocean m_ocean = null;

	const float RESULT_UI_WAIT_TIME = 2.0f;		// リザルト前の待ち時間
	const float RESULT_SHIP_SINK_TIME = 0.5f;		// 木箱が沈む演出の時間

	static BtlMain s_battle_main = null;

	/// <summary>
	/// Set true only as the last step of LoadCoroutine; Exec_LOAD polls it to leave the LOAD mode.
	/// </summary>
	bool m_load_completed = false;
	/// <summary>
	/// Remaining slow-motion time, set by SetSlow as time multiplied by rate and counted down in
	/// ExecSlow; zero or less means no slow-motion is pending.
	/// </summary>
	float m_slow_timer = 0f;
	/// <summary>
	/// Frame countdown for a pending stop: -1 means none, SetStop sets 1, and ExecStop applies the
	/// stop on its next call, when the count reaches zero.
	/// </summary>
	public int m_stop_wait_frame = -1;
	/// <summary>
	/// Frame countdown for a pending resume, mirroring m_stop_wait_frame and consumed by
	/// ExecResetStop.
	/// </summary>
	public int m_reset_stop_wait_frame = -1;
	public ReplayCommand m_command_rand_seed;
	public ReplayCommand m_command_battle_start;
	public ReplayCommand m_command_battle_end;
	/// <summary>
	/// Set by the CalcProductWait coroutine; ExecProduct does not route to the next mode until it
	/// is true.
	/// </summary>
	public bool m_result_wait_end = false;
	public UIResult m_ui_result;
	UIResultFriend m_ui_result_friend;
	UIResultGrandArenaRound m_ui_result_grand_arena;
	/// <summary>
	/// True when the enemy-selection wait ran out and the battle was started automatically;
	/// SaveReplayWork then stores -1 instead of the recorded start frame.
	/// </summary>
	bool m_pvp_ga_auto_start = false;
	/// <summary>
	/// Created only when Ship.USE_RIGIDBODY is false, and every Exec call on it is guarded by the
	/// same condition.
	/// </summary>
	ShipPhisicSimulator m_ship_phisic_simulator;

	// ロード中か(読込が完了した時はtrue)
	public bool IsLoadComplete
	{
		get
		{
			return m_load_completed;
		}
	}

	// 初期化完了か
	public bool IsInitComplete
	{
		// Set true inside Init after players, sprites and UI are initialised, before the random
		// seed and passive skills are applied.
		get;
		private set;
	}

	private void Awake()
	{
		// The battle UI root is created inside the "battle" group so that OnDestroy can remove it
		// again with ClearGroup("battle").
		UIManager.BeginGroup("battle");
		UIManager.Create("Assets/Resources/Prefabs/Interfaces/BattleUIRoot.prefab", PANEL_TYPE.UI_MAIN);
		UIManager.EndGroup();

		// Resets speed settings left by an earlier battle, such as a chain round ended in fast
		// mode, before anything runs.
		BtlFunc.SetTimeSpeed(1);
		BtlFunc.SetGameSpeedRate(1.0f);
		SetBtlFrameRate();
	}

	void SendCompleteFadein() {
		TutorialManager.RequestIngameTutorial_RTS();
	}

	/*
	 * 終了処理
	 */
	void OnDestroy()
	{
		// Restores global time and frame settings so the next scene runs at normal speed. Asset
		// bundles are then unloaded using the same list built from m_start_data as when loading,
		// so the start data must still describe the same ships and heroes.
		Time.timeScale = 1.0f;
		ResetBtlFrameRate();
		UIManager.ClearGroup("battle");
		m_effect_manager.Release();
		LoadAndUnloadBtlAssetBundle(false);
	}

	// ロード中の場合はfalseを返す
	public override bool IsSceneLoadCompleted()
	{
		return IsLoadComplete;
	}

	void SetBtlFrameRate()
	{
		// With captureFramerate set, Unity advances game time by a fixed 1/FRAME_RATE each frame
		// regardless of real time, which keeps frame-based counters such as the stop countdowns
		// and replay frames in step with game time.
		Application.targetFrameRate = BtlDef.FRAME_RATE;
		Time.captureFramerate = BtlDef.FRAME_RATE;
	}

	void ResetBtlFrameRate()
	{
		// Setting captureFramerate back to 0 returns Time.deltaTime to real elapsed time.
		Application.targetFrameRate = 60;
		Time.captureFramerate = 0;
	}

	/*
	 * 初期化
	 */
	void Start()
	{
		// Publishes this instance for the static GetBtlMain before any other initialisation, since
		// later steps and other objects look the battle up through it.
		s_battle_main = this;
		m_game_param = new GameParam();
		m_command_rand_seed = new ReplayCommand();
		m_command_battle_start = new ReplayCommand();
		m_command_battle_end = new ReplayCommand();
		m_mode = BATTLE_MODE.NONE;
		m_load_completed = false;
		IsInitComplete = false;
		m_slow_timer = 0.0f;
		m_stop_mode = STOP_MODE.NO_STOP;
		m_stop_mode_skill_motion = false;
		m_is_battle_started = false;
		m_result_wait_end = false;
		m_auto_mode = AUTO_MODE.OFF;
		m_speed_mode = SPEED_MODE.ONE;
		m_stop_wait_frame = -1;
		m_reset_stop_wait_frame = -1;
		m_pvp_ga_auto_start = false;

		// The component added here is filled with the ships' Animation components by
		// RegistBattleAnimation during Init.
		m_anim_time_scale = gameObject.AddComponent<AnimationTimeScale>();

		BtlFunc.Init();

		// バトル開始パラメータの確認
		if ( GameWork.s_btl_start_data != null )
		{
			m_start_data = GameWork.s_btl_start_data;
		}
		else if ( Title.s_btl_start_data != null )
		{
			m_start_data = Title.s_btl_start_data;
		}
		else if ( EditMain.s_btl_start_data != null )
		{
			m_start_data = EditMain.s_btl_start_data;
		}

		// Player 0 is always the attacking hero side and player 1 the defending side, whatever the
		// start data said.
		m_start_data.player_data[0].hero_ad_type	= AD_TYPE.ATTACK;
		m_start_data.player_data[1].hero_ad_type	= AD_TYPE.DEFENSE;
		// Ship attack role follows is_player_atk: with it false, player 0 gets ship_atk false and
		// player 1 gets true.
		m_start_data.player_data[0].ship_atk		= ((m_start_data.is_player_atk) ? true : false);
		m_start_data.player_data[1].ship_atk		= ((m_start_data.is_player_atk) ? false : true);

		BgmManager.StartBGM( m_start_data.bgm_name );
	}

	/*
	 * バトルメインの取得
	 */
	public static BtlMain GetBtlMain()
	{
		return s_battle_main;
	}

	/*
	 * 更新
	 */
	public void Update()
	{
		switch( m_mode )
		{
			case BATTLE_MODE.NONE:					Exec_NONE();					break;
			case BATTLE_MODE.LOAD_TBL:				Exec_LOAD_TBL();				break;
			case BATTLE_MODE.LOAD_ASSET_BUNDLE:		Exec_LOAD_ASSET_BUNDLE();		break;
			case BATTLE_MODE.LOAD:					Exec_LOAD();					break;
			case BATTLE_MODE.INIT:					Exec_INIT();					break;
			case BATTLE_MODE.PVP_GA_SELECT_ENEMY:	Exec_PVP_GA_SELECT_ENEMY();		break;
			case BATTLE_MODE.PVP_GA_BATTLE_WAIT:	Exec_PVP_GA_BATTLE_WAIT();		break;
			case BATTLE_MODE.QUEST_BATTLE_INTRO:	Exec_QUEST_BATTLE_INTRO();		break;
			case BATTLE_MODE.QUEST_BATTLE_WAIT:		Exec_QUEST_BATLE_WAIT();		break;
			case BATTLE_MODE.CHAIN_BATTLE_WAIT:		Exec_CHAIN_BATTLE_WAIT();		break;
			case BATTLE_MODE.GVG_BATTLE_INTRO:		Exec_GVG_BATTLE_INTRO();		break;
			case BATTLE_MODE.BATTLE:				Exec_BATTLE();					break;
			case BATTLE_MODE.PRODUCT:				Exec_PRODUCT();					break;
			case BATTLE_MODE.PRODUCT_DRAMA:			Exec_PRODUCT_DRAMA();			break;
			case BATTLE_MODE.GA_ROUND_RESULT:		Exec_GA_ROUND_RESULT();			break;
			case BATTLE_MODE.RESULT:				Exec_RESULT();					break;
			case BATTLE_MODE.FRIEND_REQUEST:		Exec_FRIEND_REQUEST();			break;
			case BATTLE_MODE.NEXT_SCENE:			Exec_NEXT_SCENE();				break;
			case BATTLE_MODE.NEXT_ROUND_LOOP:		Exec_NEXT_ROUND_LOOP();			break;
		}
	}

	/*
	 * 更新
	 */
	public void LateUpdate()
	{
		// Only these three modes have a late pass; in all other modes LateExecPlay does not run.
		switch( m_mode )
		{
			case BATTLE_MODE.PVP_GA_SELECT_ENEMY:	LateExec_PVP_GA_SELECT_ENEMY();		break;
			case BATTLE_MODE.PVP_GA_BATTLE_WAIT:	LateExec_PVP_GA_BATTLE_WAIT();		break;
			case BATTLE_MODE.BATTLE:				LateExec_BATTLE();					break;
		}
	}

	/*
	 * モード変更
	 */
	public void ChangeMode( BATTLE_MODE next_mode )
	{
		// m_mode is stored before the Init_ handler runs, so an Init_ that itself calls
		// ChangeMode, as the quest-raid path and the PvP shortcut in InitResult do, leaves that
		// inner mode in effect. NEXT_ROUND_LOOP has no case here, so entering it only sets m_mode.
		m_mode = next_mode;
		switch( m_mode )
		{
			case BATTLE_MODE.NONE:					Init_NONE();					break;
			case BATTLE_MODE.LOAD_TBL:				Init_LOAD_TBL();				break;
			case BATTLE_MODE.LOAD_ASSET_BUNDLE:		Init_LOAD_ASSET_BUNDLE();		break;
			case BATTLE_MODE.LOAD:					Init_LOAD();					break;
			case BATTLE_MODE.INIT:					Init_INIT();					break;
			case BATTLE_MODE.PVP_GA_SELECT_ENEMY:	Init_PVP_GA_SELECT_ENEMY();		break;
			case BATTLE_MODE.PVP_GA_BATTLE_WAIT:	Init_PVP_GA_BATTLE_WAIT();		break;
			case BATTLE_MODE.QUEST_BATTLE_INTRO:	Init_QUEST_INTRO();				break;
			case BATTLE_MODE.QUEST_BATTLE_WAIT:		Init_QUEST_BATTLE_WAIT();		break;
			case BATTLE_MODE.CHAIN_BATTLE_WAIT:		Init_CHAIN_BATTLE_WAIT();		break;
			case BATTLE_MODE.GVG_BATTLE_INTRO:		Init_GVG_BATTLE_INTRO();		break;
			case BATTLE_MODE.BATTLE:				Init_BATTLE();					break;
			case BATTLE_MODE.PRODUCT:				Init_PRODUCT();					break;
			case BATTLE_MODE.PRODUCT_DRAMA:			Init_PRODUCT_DRAMA();			break;
			case BATTLE_MODE.GA_ROUND_RESULT:		Init_GA_ROUND_RESULT();			break;
			case BATTLE_MODE.RESULT:				Init_RESULT();					break;
			case BATTLE_MODE.FRIEND_REQUEST:		Init_FRIEND_REQUEST();			break;
			case BATTLE_MODE.NEXT_SCENE:			Init_NEXT_SCENE();				break;
		}
	}

	/*
	 * 初期化
	 */
	void Init_NONE()
	{
	}

	void Exec_NONE()
	{
		// Start assigns NONE directly, so Init_NONE never runs and the first Update moves straight
		// on to table loading.
		ChangeMode( BATTLE_MODE.LOAD_TBL );
	}

	void Init_LOAD_TBL()
	{
	}

	void Exec_LOAD_TBL()
	{
		// Polled each frame until the table loader singleton reports it has finished.
		m_tbl_loader = BtlTblLoad.Instance;
		if ( m_tbl_loader.IsLoading ) return;

		ChangeMode( BATTLE_MODE.LOAD_ASSET_BUNDLE );
	}

	void Init_LOAD_ASSET_BUNDLE()
	{
		// Queues every ship and hero bundle for both players; Exec_LOAD_ASSET_BUNDLE then waits on
		// AssetBundleManager.IsDone.
		LoadAndUnloadBtlAssetBundle( true );
	}

	void Exec_LOAD_ASSET_BUNDLE()
	{
		if ( !AssetBundleManager.IsDone ) return;

		ChangeMode( BATTLE_MODE.LOAD );
	}

	void Init_LOAD()
	{
		StartCoroutine( LoadCoroutine() );
	}

	void Exec_LOAD()
	{
		if ( !m_load_completed ) return;

		ChangeMode( BATTLE_MODE.INIT );
	}

	void Init_INIT()
	{
		// Init needs the players and managers built by LoadCoroutine, and the camera setup after
		// it relies on values Init sets, such as m_is_fort_battle.
		Init();

		m_btl_camera.SetInitCamera();

		m_game_param.SetConditionMark();
	}

	void Exec_INIT()
	{
		// Chooses the first playing mode. PvP and Grand Arena go to enemy selection. A chain or
		// GvG chain round later than start_round skips the intro and goes to CHAIN_BATTLE_WAIT
		// with the pre-battle wait timer already running, for example round 2 with start_round 0.
		// The first GvG chain round plays the GvG intro, and everything else the quest intro.
		BATTLE_MODE mode = BATTLE_MODE.QUEST_BATTLE_INTRO;
		if ( IsPvPBattle() || IsGABattle() )
		{
			mode = BATTLE_MODE.PVP_GA_SELECT_ENEMY;
		}
		else if ( IsChainBattle() && GameWork.s_btl_start_data.round > GameWork.s_btl_start_data.start_round )
		{
			m_game_param.m_is_wait_timer_start = false;
			m_game_param.m_is_battle_wait_timer_start = true;
			m_is_battle_started = true;
			mode = BATTLE_MODE.CHAIN_BATTLE_WAIT;
		}
		else if ( IsGvGChainBattle() )
		{
			if ( GameWork.s_btl_start_data.round > GameWork.s_btl_start_data.start_round )
			{
				m_game_param.m_is_wait_timer_start = false;
				m_game_param.m_is_battle_wait_timer_start = true;
				m_is_battle_started = true;
				mode = BATTLE_MODE.CHAIN_BATTLE_WAIT;
			}
			else
			{
				mode = BATTLE_MODE.GVG_BATTLE_INTRO;
			}
		}
		else
		{
			mode = BATTLE_MODE.QUEST_BATTLE_INTRO;
		}

		ChangeMode( mode );
	}

	/*
	 * PVP or GAの敵選択処理
	 */
	void Init_PVP_GA_SELECT_ENEMY()
	{
	}
	void Exec_PVP_GA_SELECT_ENEMY()
	{
		// Once the selection wait timer ends, the start button is pressed automatically;
		// PushBattleStartButton changes the mode away from this state, so this block runs once.
		ExecPlay();
		if ( m_game_param.m_is_wait_end )
		{
			m_pvp_ga_auto_start = true;
			PushBattleStartButton();
			BtlUI.Instance.CloseDlialog();
			UIManager.ForceUnlockTouch();
		}
	}
	void LateExec_PVP_GA_SELECT_ENEMY()
	{
		LateExecPlay();
	}

	/*
	 * PVPの対戦開始状態
	 */
	void Init_PVP_GA_BATTLE_WAIT()
	{
	}
	void Exec_PVP_GA_BATTLE_WAIT()
	{
		// The switch to BATTLE happens in the _BattleStartForPvP coroutine started by
		// PushBattleStartButton, not here.
		ExecPlay();
	}
	void LateExec_PVP_GA_BATTLE_WAIT()
	{
		LateExecPlay();
	}

	void Init_QUEST_INTRO()
	{
		// Raid quests skip the intro and battle completely: the flag is cleared so it applies to
		// one battle only, and the mode jumps straight to PRODUCT.
		if( GameWork.s_map_start_data.m_is_quest_raid )
		{
			GameWork.s_map_start_data.m_is_quest_raid = false; // 一時的なものなので、最下層に入ったら、状態リセットしておく
			m_is_battle_started = true;
			m_game_param.QuestRaid();
			ChangeMode( BATTLE_MODE.PRODUCT );
			return;
		}

		BtlUI.Instance.SetIntroBtlButton();
		BtlUI.Instance.timeKeeper.SetBattleMode();
		m_game_param.m_is_wait_timer_start		= false;
		m_game_param.m_is_battle_wait_timer_start = false;
		m_is_battle_started = true;

		// May load a start drama and disable the drama button until that drama has finished.
		SetStartDrama();
	}

	void Exec_QUEST_BATTLE_INTRO()
	{
		// Waits until no player is playing an intro, then ends every intro and moves on; on the
		// frame the intros finish, ExecPlay is not run.
		bool is_intro_end = true;
		for ( int pidx = 0; pidx < BtlDef.PLAYER_MAX; pidx++ )
		{
			if ( m_player[pidx].IsPlayingIntro() )
			{
				is_intro_end = false;
				break;
			}
		}
		if ( is_intro_end )
		{
			for ( int pidx = 0; pidx < BtlDef.PLAYER_MAX; pidx++ )
			{
				m_player[pidx].EndIntro();
			}

			ChangeMode( BATTLE_MODE.QUEST_BATTLE_WAIT );
		}
		else
		{
			ExecPlay();
		}
	}

	/*
	 * 開始ボタンが出てくるまで
	 */
	void Init_QUEST_BATTLE_WAIT()
	{
		// Fort battles use a separate ready camera; IsFortBattle checks the enemy player's ships.
		BTL_CAMERA cam_type = (GetBtlMain().IsFortBattle()) ? BTL_CAMERA.BATTLE_READY_FORT : BTL_CAMERA.BATTLE_READY;
		m_btl_camera.SetCamera( cam_type );
	}
	void Exec_QUEST_BATLE_WAIT()
	{
		// When the pre-battle wait ends, BattleStart switches to BATTLE, but ExecPlay still runs
		// once more under this mode in the same frame.
		if ( m_game_param.m_is_battle_wait_end )
		{
			BattleStart();
		}
		ExecPlay();
	}
	void LateExec_QUEST_BATTLE_WAIT()
	{
		LateExecPlay();
	}

	/*
	 * チェインバトルの次ラウンドへの待ち時間
	 */
	void Init_CHAIN_BATTLE_WAIT()
	{
		BTL_CAMERA cam_type = (GetBtlMain().IsFortBattle()) ? BTL_CAMERA.BATTLE_READY_FORT : BTL_CAMERA.BATTLE_READY;
		m_btl_camera.SetCamera( cam_type );

		// Unlike the quest path, the timer is put in wait mode here because Exec_INIT already
		// started the pre-battle wait timer for later chain rounds.
		BtlUI.Instance.timeKeeper.SetBattleWaitMode();
	}
	void Exec_CHAIN_BATTLE_WAIT()
	{
		if ( m_game_param.m_is_battle_wait_end )
		{
			// Chain rounds set up the intro buttons at the moment the battle starts, since they
			// skipped the intro modes.
			BtlUI.Instance.SetIntroBtlButtonChain();
			BattleStart();
		}
		ExecPlay();
	}

	/*
	 * ギルドドンドンチェインの初戦
	 */
	void Init_GVG_BATTLE_INTRO()
	{
		// Same setup as the quest intro, but without the raid shortcut or a start drama; once the
		// intros end it shares the QUEST_BATTLE_WAIT mode.
		BtlUI.Instance.SetIntroBtlButton();
		BtlUI.Instance.timeKeeper.SetBattleMode();
		m_game_param.m_is_wait_timer_start		= false;
		m_game_param.m_is_battle_wait_timer_start = false;
		m_is_battle_started = true;
	}
	void Exec_GVG_BATTLE_INTRO()
	{
		bool is_intro_end = true;
		for ( int pidx = 0; pidx < BtlDef.PLAYER_MAX; pidx++ )
		{
			if ( m_player[pidx].IsPlayingIntro() )
			{
				is_intro_end = false;
				break;
			}
		}
		if ( is_intro_end )
		{
			for ( int pidx = 0; pidx < BtlDef.PLAYER_MAX; pidx++ )
			{
				m_player[pidx].EndIntro();
			}

			ChangeMode( BATTLE_MODE.QUEST_BATTLE_WAIT );
		}
		else
		{
			ExecPlay();
		}
	}

	/*
	 * バトル中の初期化
	 */
	void Init_BATTLE()
	{
		// Runs inside BattleStart's ChangeMode, so every player's BattleStart happens before
		// StartTimer and the per-player EndIntro and AllAttack calls.
		for ( int i = 0; i < BtlDef.PLAYER_MAX; i++ )
		{
			m_player[i].BattleStart();
		}
	}
	void Exec_BATTLE()
	{
		ExecPlay();
	}
	void LateExec_BATTLE()
	{
		LateExecPlay();
	}

	/*
	 * バトル終了開始
	 */
	void Init_PRODUCT()
	{
		InitProduct();
	}

	/*
	 * バトル終了
	 */
	void Exec_PRODUCT()
	{
		ExecProduct();
	}

	/*
	 * バトル終了演出ドラマ開始
	 */
	void Init_PRODUCT_DRAMA()
	{
		InitProductDrama();
	}

	/*
	 * バトル終了演出ドラマ
	 */
	void Exec_PRODUCT_DRAMA()
	{
		ExecProductDrama();
	}

	/*
	 * グランナーアリーナ１ラウンド終了開始
	 */
	void Init_GA_ROUND_RESULT()
	{
		InitGrandArenaRoundResult();
	}

	/*
	 * グランナーアリーナ１ラウンド終了
	 */
	void Exec_GA_ROUND_RESULT()
	{
		ExecGrandArenaRoundResult();
	}

	/*
	 * リザルト開始
	 */
	void Init_RESULT()
	{
		InitResult();
	}
	
	/*
	 * リザルト
	 */
	void Exec_RESULT()
	{
		ExecResult();
	}

	/*
	 * フレンド申請開始
	 */
	void Init_FRIEND_REQUEST()
	{
		InitFriendRequest();
	}

	/*
	 * フレンド申請
	 */
	void Exec_FRIEND_REQUEST()
	{
		ExecFriendRequest();
	}

	/*
	 * お店シーンへ
	 */
	void Init_NEXT_SCENE()
	{
		// During a tutorial nothing is requested here and Exec_NEXT_SCENE is empty, so the scene
		// stays in this mode until something else changes the scene.
		if ( TutorialManager.IsTutorial == true )
		{
			return;
		}

		if( IsQuestWin() )
		{
			//スキップ許可されている
			bool is_skip		= ( GameFunction.IsSkipDrama() && QuestUtil.GetLastUserQuest().is_cleared == 1 );
			SvQuestData quest	= QuestUtil.GetLastBaseQuest();
			string drama_name	= quest.end_drama_name;
			int hero_id			= 0;

			// For type 4 quests the hero used by the end drama is resolved: from the entering hero
			// when the quest awakens a hero, otherwise from the hero playing the awakening quest.
			// A fallback drama name is used when none is set.
			if( quest.type == 4 )
			{
				if( quest.awaken_hero_personal_id != 0 )
				{
					if ( GameWork.s_btl_result_data.result_data != null )
					{
						HeroAwakeningScene.s_target_hero_personal_id = GameWork.s_btl_result_data.result_data.awakening_personal_id;
					}
					
					if ( SingletonBase<DramaDataManager>.Instance.EnteringHero != null )
					{
						hero_id = SingletonBase<DramaDataManager>.Instance.EnteringHero.hero_id;
						SingletonBase<DramaDataManager>.Instance.SetReplaceChara( hero_id );
					}
				}
				else
				{
					HeroPersonalData personal_data	= BaseDataManager.GetHeroPersonalDataFromQuestID( quest.id );
					hero_id							= HeroUtil.GetUnderAwakeningQuestPlayingHeroId( personal_data.m_personal_data.id );
				}

				if( string.IsNullOrEmpty( drama_name ) )
				{
					//入力されていない場合はダミーセット
					drama_name = "CharaStory/dummy/awakening"; 
				}
			}

			// The name "NONE" is treated like an empty name: no drama, just a return to the
			// previous scene.
			if( !is_skip
			&&	drama_name != "NONE"
			&&	!string.IsNullOrEmpty( drama_name )
			){
				//終了ドラマ再生
				SingletonBase<DramaDataManager>.Instance.RequestChangeScene_Back( drama_name );
			}
			else
			{
				SceneManager.BackScene();
			}
		}
		else
		{
			SceneManager.BackScene();
		}
	}

	/*
	 * クエストビルデ遷移可能か
	 */
	bool IsQuestWin()
	{
		// Only non-PvP, non-Grand-Arena, non-GvG-chain battles whose map start data marks the
		// battle as cleared count as a quest win.
		if ( IsPvPBattle() || IsGABattle() || IsGvGChainBattle() )
		{
			return false;
		}

		if (!GameWork.s_map_start_data.m_is_battle_cleared)
			return false;

		return true;
	}

	/*
	 * 次のシーンへ
	 */
	void Exec_NEXT_SCENE()
	{
	}

	/*
	 *GAのラウンド開始
	 */
	void Exec_NEXT_ROUND_LOOP()
	{
		// Runs between rounds while the next battle scene is requested: cameras, players,
		// projectiles, effects, sprites and UI keep animating, but there is no collision, skill
		// update, game-parameter update or end check.
		m_btl_camera.Exec();
		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx ++ )
		{
			m_player[ pidx ].Exec();
		}
		m_fly_manager.Exec();
		m_effect_manager.Exec();
		m_sprite_manager.Exec();
		BtlUI.Instance.Exec();
	}

	/*
	 * 読込
	 */
	IEnumerator LoadCoroutine()
	{
		// The loading steps are spread over several frames by the yields below; Exec_LOAD polls
		// m_load_completed until the last step sets it.
		m_load_completed = false;

		//----------------------------------
		// 経路探索座標読込
		//----------------------------------
		m_path_find_manager.Load();

		//----------------------------------
		// etc
		//----------------------------------
		m_fly_manager.Load();
		m_effect_manager.Load();
		m_sprite_manager.Load();
		AttackRangePool.Load();
		SkillAttackRangePool.Load();

		//----------------------------------
		// 海
		//----------------------------------

		// デバッグ機能　海モデルの差し替え
		string ocean_mdl = m_start_data.bg_model;
		// A debug menu setting can replace the ocean model named in the start data.
		if ( DebugBtlMenu.UseDebugOceanMdl )
		{
			ocean_mdl = DebugBtlMenu.DebugOceanMdl;
		}
		m_ocean = BtlFunc.CreateOcean( ocean_mdl );

		yield return null;

		//----------------------------------
		// 船読み込み
		//----------------------------------
		m_player = new BtlPlayer[BtlDef.PLAYER_MAX];
		// All BtlPlayer objects are created before any of them loads, so a player's Load can
		// already find its opponent in m_player.
		for( int i = 0 ; i < BtlDef.PLAYER_MAX ; i ++ )
		{
			m_player[i] = new BtlPlayer( i );
		}

		// 船は非同期読み込み
		for( int i = 0 ; i < BtlDef.PLAYER_MAX ; i ++ )
		{
			m_player[i].Load( m_start_data.player_data[i] );
		}

		// ShipRigidbodyの物理シミュレーション
		if (!Ship.USE_RIGIDBODY)
		{
			// The simulator is given the ship arrays of players 0 and 1 directly, so it always
			// covers exactly the first two players.
			m_ship_phisic_simulator = new ShipPhisicSimulator();
			m_ship_phisic_simulator.Load( m_player[0].m_ship, m_player[1].m_ship );
		}

		yield return null;

		//-----------------------------------------------
		//同期で読み込み
		//-----------------------------------------------
		while( !m_effect_manager.m_load_end )
		{
			yield return null;
		}

		//------------------------
		//カメラ
		//------------------------
		m_btl_camera.Load();
		m_btl_camera.AddWidgets( m_widget );
		m_btl_camera.CalculateWidgets();

		//------------------------
		//スキル
		//------------------------
		m_skill_manager.Load();

		//------------------------
		//探索エージェントの生成
		//------------------------
		PathAgentPool.Load();

		//------------------------
		//リプレイ
		//------------------------
		m_replay_controller.Load();

		//------------------------
		//UIのアニメーションのタイムスケール制御
		//------------------------
		m_ui_anim_time_scale = SingletonBase<UIManager>.Instance.GetComponent<AnimationTimeScale>();

		//-----------------------
		//BtlObject検索リスト生成
		//-----------------------
		int total_btl_obj_count = 0;
		// The search list is sized for the total battle-object count of all players, for example
		// 12 + 9 gives 21.
		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx++ )
		{
			total_btl_obj_count += m_player[pidx].GetTotalBtlObjectCount();
		}

		BtlTargetSearch.CreateBtlObjectAllList( total_btl_obj_count );

		//replay
		CreateReplayWork();

		// Set last, so INIT only starts after every step above has run.
		m_load_completed = true;
	}

	/*
	 * 初期化
	 */
	void Init()
	{
		m_fly_manager.Init();
		m_effect_manager.Init();
		m_btl_camera.Init();
		m_game_param.Init();
		m_replay_controller.Init();

		m_command_rand_seed.Init();
		m_command_battle_start.Init();
		m_command_battle_end.Init();

		m_skill_manager.Init();

		// Cached here because the ocean and later camera choices depend on whether the enemy
		// fields a fort.
		m_is_fort_battle = IsFortBattle();
		m_ocean.Init( m_is_fort_battle );

		// Must run before SetRandSeed, which reads the replay mode and, when replaying, the seed
		// command this method registers.
		SetReplayMode();

		for( int i = 0 ; i < BtlDef.PLAYER_MAX ; i ++ )
		{
			m_player[i].Init();
		}

		m_sprite_manager.Init();
		BtlUI.Instance.Init();

		IsInitComplete = true;

		m_stop_wait_frame = -1;
		m_reset_stop_wait_frame = -1;

		// Seeds the battle random generator before passive skills and hero parameters are applied
		// below, so those steps draw from the seeded sequence.
		SetRandSeed();

		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx ++ )
		{
			m_player[pidx].SetPassiveSkill();
			m_player[pidx].SetHeroParam();
			m_player[pidx].ApplyPassiveEffect_HP();
			m_player[pidx].ApplyExpeditionData();
			m_player[pidx].SetMyShipDeadCondition();
		}

		// Game parameters are set from player 0's start data and the continue data, after the
		// per-player HP and passive effects above have been applied.
		m_game_param.Set( m_start_data.battle_id, m_start_data.time_limit, m_start_data.player_data[0], m_start_data.continue_data );

		//船のライフ表示修正
		for( int i = 0 ; i < BtlUI.Instance.m_ship_life.Length ; i ++ )
		{
			BtlUI.Instance.m_ship_life[i].SetHP();
		}

		RegistBattleAnimation();

		//ギルドバトル用
		if ( this.IsGvGChainBattle()) {
			// GvG treasure count: every object on player 1's ships with GVG_TREASURE_RECOVER data
			// counts toward the total, and those no longer alive count as opened. For example 5
			// treasures with 2 destroyed gives SetList(5, 2) and gvg_box_got = 2.
			int totalNumber=0;
			int openNumber=0;
			Ship[] shipArray = m_player[ 1 ].m_ship ;
			foreach( Ship s  in shipArray)
			{
				ShipObject[] shipObjArray=s.GetShipObject();
				foreach(ShipObject sObj in shipObjArray){
					if(sObj.m_cl_ship_obj_data.recover_data ==  RECOVER_DATA.GVG_TREASURE_RECOVER){
						totalNumber++;
						if(sObj.IsLive() == false){
							openNumber++;
						}
					}
				}
			}
			GameWork.s_btl_start_data.gvg_box_got = openNumber;
			BtlUI.Instance.gvgTreasureIcon.SetList(totalNumber,openNumber);			
		}
	}

	/// <summary>
	/// Re-initialises projectiles and effects and resets every player; nothing in this class calls
	/// it.
	/// </summary>
	void ResetData()
	{
		m_fly_manager.Init();
		m_effect_manager.Init();

		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx ++ )
		{
			m_player[pidx].Reset();
		}
	}

	void ExecPlay()
	{
		// AI and auto input run only while not fully stopped; STOP_SKILL_MOTION still allows them.
		if ( m_stop_mode != STOP_MODE.STOP )
		{
			for ( int i = 0; i < BtlDef.PLAYER_MAX; i++ )
			{
				m_player[i].ExecAuto();
			}
		}

		m_sprite_manager.Exec();
		BtlUI.Instance.Exec();
		BtlUI.Instance.touchOperator.ExecCreateCommand();
		BtlUI.Instance.touchOperator.ExecCommand();

		//ポーズ中も回る処理
		m_btl_camera.Exec();
		m_skill_manager.ExecCamera();
		m_ui_anim_time_scale.Exec();

		// Slow and stop countdowns are handled after touch commands, so a stop requested by a
		// command this frame is already applied before the simulation block below.
		ExecSlow();
		ExecStop();
		ExecResetStop();

		// Checked again after ExecStop and ExecResetStop, so a stop or resume taking effect this
		// frame already decides whether the simulation steps.
		if ( m_stop_mode != STOP_MODE.STOP )
		{
			m_skill_manager.Exec();

			if (!Ship.USE_RIGIDBODY)
			{
				m_ship_phisic_simulator.Exec();
			}

			for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx ++ )
			{
				m_player[ pidx ].Exec();
			}
			m_fly_manager.Exec();
			m_effect_manager.Exec();
			// Collision runs after all players, projectiles and effects have moved this frame.
			Collision();
			m_game_param.Exec();

			m_anim_time_scale.Exec();
		}

		// Every mode that calls ExecPlay, including the intro and wait modes, leaves for PRODUCT
		// as soon as the game parameters report the end.
		if ( m_game_param.m_is_end )
		{
			ChangeMode( BATTLE_MODE.PRODUCT );
		}
	}

	void LateExecPlay()
	{
		if ( m_stop_mode != STOP_MODE.STOP )
		{
			for ( int i = 0; i < BtlDef.PLAYER_MAX; i++ )
			{
				m_player[i].LateExec();
			}
		}

		m_sprite_manager.LateExec();
	}

	/*
	 * 戦闘終了の初期化
	 */
	void InitProduct()
	{
		// Normal speed is restored so end-of-battle effects and the wait coroutines run in real
		// time.
		BtlFunc.SetTimeSpeed( 1 );
		BtlFunc.SetGameSpeedRate( 1.0f );

		// オプションウィンドウ終了
		UIBattleMenu.CloseWindow();
		m_anim_time_scale.SetFlag( true );

		m_sprite_manager.HideSprite( new BTL_SPRITE[]
		{
			BTL_SPRITE.HP_BAR_ATTACK
		   ,BTL_SPRITE.HP_BAR_DEFENSE
		   ,BTL_SPRITE.HP_BAR_LEADER_ATTACK
		   ,BTL_SPRITE.HP_BAR_LEADER_DEFENSE
		});

		// Status-change effects are stopped only on soldiers of player-side indices.
		for ( int player_id = 0; player_id < BtlDef.PLAYER_MAX; player_id++ )
		{
			if ( BtlFunc.IsPlayer( player_id ) )
			{
				foreach ( CharaBase character in m_player[player_id].m_soldier )
				{
					character.StopStatusChangeEffect();
				}
			}
		}

		// Every AI is halted. is_clear can only be true for a player-side index that won, so enemy
		// soldiers always get SetGameClear(false).
		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx++ )
		{
			m_player[ pidx ].m_ai_stop = true;
			bool is_clear = false;
			if ( BtlFunc.IsPlayer( pidx ) )
			{
				is_clear = m_game_param.IsWin();
			}
			// A won chain round that is not the last goes to ChainEndCoroutine instead of the
			// clear pose. With chain_round_end 3 this applies to rounds 0 and 1; round 2 gets
			// SetGameClear.
			if ( pidx == 0 && IsChainBattle() && is_clear && GameWork.s_btl_start_data.round < GameWork.s_btl_start_data.chain_round_end - 1 )
			{
				StartCoroutine( ChainEndCoroutine() );
			}
			else
			{
				foreach ( CharaBase character in m_player[pidx].m_soldier )
				{
					character.SetGameClear( is_clear );
				}
			}
		}

		// A lost battle opens the give-up dialog after one second unless it is already open;
		// CalcProductWait then waits for it to close.
		if ( !BtlUI.Instance.m_is_giveup_open && !m_game_param.IsWin() )
		{
			StartCoroutine( OpenGiveUpDialogCoroutine() );
		}
		if ( m_game_param.IsWin() && !m_game_param.m_give_up_enemy )
		{
			BtlUI.Instance.SetWinComplete();
			SeManager.PlaySE("BTL_41");
		}

		// Runs in parallel with ExecProduct and eventually sets m_result_wait_end, which
		// ExecProduct waits for before routing.
		StartCoroutine( CalcProductWait() );
	}

	private IEnumerator OpenGiveUpDialogCoroutine()
	{
		yield return new WaitForSeconds( 1.0f );
		BtlUI.Instance.OpenGiveUpDialog();
	}

	/*
	 * 戦闘終了
	 */
	void ExecProduct()
	{
		// Keeps ships, soldiers, effects and UI animating during the end sequence, without
		// collision, game-parameter updates or stop handling.
		m_btl_camera.Exec();
		m_skill_manager.Exec();
		m_ui_anim_time_scale.Exec();

		if (!Ship.USE_RIGIDBODY)
		{
			BtlFunc.PROFILE_START("SHIP PHISIC", BtlFunc.PROFILE_LV_CATEGORY);
			m_ship_phisic_simulator.Exec();
			BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CATEGORY);
		}

		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx++ )
		{
			m_player[ pidx ].Exec();
		}
		m_fly_manager.Exec();
		m_effect_manager.Exec();
		m_sprite_manager.Exec();

		m_anim_time_scale.Exec();

		BtlUI.Instance.Exec();

		//debug
		if ( !GetBtlMain().m_is_battle_started && GameWork.s_btl_start_data.round == 0 )
		{
			ChangeMode( BATTLE_MODE.NEXT_SCENE );
			return;
		}
		if ( !m_result_wait_end )return;

		// Routing after the end wait: replays leave directly; chain battles go to the next round,
		// an end drama or the result; Grand Arena goes to its round result; other battles go to an
		// end drama or the result.
		if(GameWork.s_btl_start_data.replay){
			ChangeMode( BATTLE_MODE.NEXT_SCENE );
		} else if ( IsChainBattle() ) {
			if ( IsNextChainRound() ) {
				NextChainRound();
			} else if ( IsEndDramaPlay() ) {
				ChangeMode( BATTLE_MODE.PRODUCT_DRAMA );
			} else {
				ChangeMode( BATTLE_MODE.RESULT );
			}
		} else if (IsGABattle()){
			ChangeMode( BATTLE_MODE.GA_ROUND_RESULT );
		} else if ( IsEndDramaPlay() ) {
			ChangeMode( BATTLE_MODE.PRODUCT_DRAMA );
		} else {
			ChangeMode( BATTLE_MODE.RESULT );
		}
	}

	/*
	 * 戦闘終了演出ドラマの初期化
	 */
	void InitProductDrama()
	{
		SetEndDrama();
	}

	/*
	 * 戦闘終了演出ドラマ
	 */
	void ExecProductDrama()
	{
		// The result screen opens only after the drama manager reports that the end drama has
		// finished.
		if ( DramaDataManager.IsFinished ) {
			ChangeMode( BATTLE_MODE.RESULT );
		}
	}

	/// <summary>
	/// The waits add up to 2.5 s, the same as RESULT_UI_WAIT_TIME plus RESULT_SHIP_SINK_TIME in
	/// CalcProductWait when no give-up dialog is open.
	/// </summary>
	private IEnumerator ChainEndCoroutine()
	{
		yield return new WaitForSeconds( 1.0f );

		if ( !IsFortBattle() )
		{
			m_player[0].m_ship_manager.MoveToNextBattle();			
		}


		foreach ( CharaBase character in m_player[0].m_soldier )
		{
			character.SetGameClearChain();
		}

		// Any defending ship still alive is forced dead so the round ends with the defending side
		// cleared.
		BtlPlayer battle_player = GetBtlPlayerAD( AD_TYPE.DEFENSE );
		foreach ( Ship ship in battle_player.m_ship )
		{
			if ( ship.IsLive() )
			{
				ship.ForceDead();
			}
		}
		yield return new WaitForSeconds( 1.5f );

		m_player[0].SetChainKaihuku();
	}

	/*
	 * グランナーアリーナ１ラウンド終了の初期化
	 */
	void InitGrandArenaRoundResult()
	{
		// Replay data for the round is saved before ga_win is written or the round counter can
		// advance.
		SaveReplayWork();

		// Records this round's outcome as 1 for a win and 0 for a loss; IsNextGARound reads the
		// earlier entries.
		GameWork.s_btl_start_data.ga_win[GameWork.s_btl_start_data.round] = ( m_game_param.IsWin() ) ? 1 : 0;

		// オプションウィンドウ終了
		UIBattleMenu.CloseWindow();

		m_ui_result_grand_arena = UIResultGrandArenaRound.Create();
	}

	/*
	 * グランナーアリーナ１ラウンド終了
	 */
	void ExecGrandArenaRoundResult()
	{
		m_btl_camera.Exec();
		m_skill_manager.Exec();
		m_ui_anim_time_scale.Exec();
		
		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx++ )
		{
			m_player[ pidx ].Exec();
		}

		m_fly_manager.Exec();
		m_effect_manager.Exec();
		m_sprite_manager.Exec();

		m_anim_time_scale.Exec();

		BtlUI.Instance.Exec();

		// The separator is added only when another round follows, so the strings for three rounds
		// build up as "a|b|c" with no trailing separator.
		if( m_ui_result_grand_arena.IsEnd )
		{
			UIResultGrandArenaRound.Clear();
			bool is_next = IsNextGARound();
			string delimiter = string.Empty;
			if( is_next )
			{
				delimiter = "|";
			}
			GameWork.s_btl_start_data.ga_object_param.Append( UIResult.GetResultObjectParamString(false) + delimiter ); 
			GameWork.s_btl_start_data.ga_damage.Append( UIResult.GetResultDamageString() + delimiter ); 
			GameWork.s_btl_start_data.ga_fighting_power.Append( UIResult.GetResultFightingPowerString() + delimiter ); 

			if( is_next )
			{
				NextGARound();
			}
			else
			{
				ChangeMode( BATTLE_MODE.RESULT );
			}
		}
	}

	/// <summary>
	/// Returns false at BtlDef.GA_ROUND_MAX rounds, or as soon as either side has a majority of the
	/// ga_win slots.
	/// </summary>
	bool IsNextGARound()	//実際次のラウンドを行うかをチェック
	{
		if( GameWork.s_btl_start_data.round >= BtlDef.GA_ROUND_MAX )
		{
			return false;
		}

		//全員 or 三回負けるまで

		int cur_win_count	= 0;
		int cur_lose_count	= 0;
		// Counts only rounds before the current one; entries other than 0 or 1 are not counted,
		// and the current round is added separately from IsWin so it is not counted twice.
		for( int index = 0 ; index < GameWork.s_btl_start_data.round ; index ++ )
		{
			if( GameWork.s_btl_start_data.ga_win[ index ] == 1 )
			{
				cur_win_count ++;
			}
			else if( GameWork.s_btl_start_data.ga_win[ index ] == 0 )
			{
				cur_lose_count ++;
			}
		}
		bool win = m_game_param.IsWin();
		if( win )
		{
			cur_win_count ++;
		}
		else
		{
			cur_lose_count ++;
		}

		// Majority threshold: with 5 slots the margin is 3. After 2 wins and 1 loss, a third win
		// gives 3 wins and ends the series.
		int margin = ( GameWork.s_btl_start_data.ga_win.Length / 2 ) + 1 ;
		if( ( cur_win_count >= margin) || ( cur_lose_count >= margin ) )
		{
			return false;
		}
		return true;
	}

	/*
	 * リザルトの初期化
	 */
	public void InitResult()
	{
		// Replay data is saved first; it is a no-op for battles that are neither PvP nor Grand
		// Arena.
		SaveReplayWork();
		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx++ )
		{
			m_player[ pidx ].m_ship_manager.EndBattle();
		}
		BtlUI.Instance.ReleaseTapEvent();
		BtlUI.Instance.CloseDlialog();
		BtlUI.FadeOut();
		BtlFunc.SetTimeSpeed( 1 );
		BtlFunc.SetGameSpeedRate( 1.0f );

		// オプションウィンドウ終了
		UIBattleMenu.CloseWindow();

        // A PvP match that never started gets no result window; the inner ChangeMode to NEXT_SCENE
        // stays in effect.
        if ( !GetBtlMain().m_is_battle_started && IsPvPBattle() && !IsGABattle() )
		{
			ChangeMode( BATTLE_MODE.NEXT_SCENE );
			return;
		}

		UIManager.BeginGroup("result");
		// Created in the "result" group, which InitFriendRequest clears when it replaces this
		// window.
		GameObject ui_result_obj = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Battle/result_window", PANEL_TYPE.UI_MAIN);
		m_ui_result = ui_result_obj.GetComponent<UIResult>();
		UIManager.EndGroup();

		bool is_quest3bai = BtlUI.Instance.IsQuest3baiOK();

		// Auto and speed settings are stored to PlayerPrefs only when IsQuest3baiOK allows them,
		// and chain rounds do the same in NextChainRound.
		if ( is_quest3bai )
		{
			PlayerPrefs.SetInt("btl_skill_auto", (int)m_auto_mode);
			PlayerPrefs.SetInt("btl_speed", (int)m_speed_mode);
		}
	}

	/*
	 * リザルト
	 */
	public void ExecResult()
	{
		BtlFunc.PROFILE_START("SHIP", BtlFunc.PROFILE_LV_CATEGORY);
		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx ++ )
		{
			m_player[ pidx ].m_ship_manager.Exec();
		}
		BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CATEGORY);

		m_ui_anim_time_scale.Exec();

		m_anim_time_scale.Exec();

		// The friend-request step starts once the result window sets m_end.
		if ( m_ui_result.m_end )
		{
			ChangeMode( BATTLE_MODE.FRIEND_REQUEST );
		}
	}

	/*
	 * フレンド申請開始
	 */
	public void InitFriendRequest()
	{
		// Only battle id 0 can show the friend dialog, and only for a helper with a positive user
		// id and a status other than 3; otherwise the scene goes straight to NEXT_SCENE.
		if ( (int)m_start_data.battle_id == 0 ) // とりあえず初期クエストでのみフレンド申請
		{
			SvFriendProfileData helper = GetBtlPlayer(0).m_start_data.helper_data;

			if ( helper != null && helper.user_id > 0 && helper.status != 3 )
			{
				UIManager.ClearGroup("result");

				UIManager.BeginGroup("result_friend");
				GameObject ui_result_friend_obj = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Battle/result_friend", PANEL_TYPE.UI_MAIN);
				m_ui_result_friend = ui_result_friend_obj.GetComponent<UIResultFriend>();
				m_ui_result_friend.Open( helper );
				UIManager.EndGroup();

				return;
			}
		}

		ChangeMode(BATTLE_MODE.NEXT_SCENE);
	}
	
	/*
	 * フレンド申請
	 */
	public void ExecFriendRequest()
	{
		BtlFunc.PROFILE_START("SHIP", BtlFunc.PROFILE_LV_CATEGORY);
		for( int pidx = 0 ; pidx < BtlDef.PLAYER_MAX ; pidx ++ )
		{
			m_player[ pidx ].m_ship_manager.Exec();
		}
		BtlFunc.PROFILE_END(BtlFunc.PROFILE_LV_CATEGORY);

		if ( m_ui_result_friend.m_end )
		{
			ChangeMode( BATTLE_MODE.NEXT_SCENE );
		}
	}

	/*
	 * 当たり判定
	 */
	void Collision()
	{
		//----------------------------------
		//キャラ同士
		//----------------------------------
		for (int pidx_1 = 0; pidx_1 < BtlDef.PLAYER_MAX; pidx_1++)
		{
			// Visits every ordered pair of players, including a player with itself, so each pair
			// of soldiers is passed to CharaCollision in both orders and each soldier is also
			// paired with itself.
			for (int pidx_2 = 0; pidx_2 < BtlDef.PLAYER_MAX; pidx_2++)
			{
				for (int cidx_1 = 0; cidx_1 < m_player[pidx_1].m_soldier_count; cidx_1++)
				{
					CharaBase ch1 = m_player[pidx_1].m_soldier[cidx_1];

					for (int cidx_2 = 0; cidx_2 < m_player[pidx_2].m_soldier_count; cidx_2++)
					{
						CharaBase ch2 = m_player[pidx_2].m_soldier[cidx_2];

						CharaBase.CharaCollision(ch1, ch2);
					}

					// モンスターバトルならモンスターとの当たり判定を行う
					if ( IsMonsterBattle() )
					{
						Monster monster = GetMonster();

						if ( monster != null )
						{
							// The push size scales with Time.timeScale: 0.2 at 1x, 0.4 at 2x.
							float coll_size = 0.2f * Time.timeScale;

							BtlFunc.CalcCharaMonsterCollision( ch1, monster, coll_size );
						}
					}
				}
			}
		}
	}

	/*
	 * プレイヤー取得
	 */
	public BtlPlayer GetBtlPlayer( PLAYER_TYPE pl_type )
	{
		return GetBtlPlayer((int)pl_type);
	}

	/*
	 * プレイヤー取得
	 */
	public BtlPlayer GetBtlPlayer( int pl_idx )
	{
		// No range check: any index outside m_player throws.
		return m_player[pl_idx];
	}

	/*
	 * 指定プレイヤーのAD取得
	 */
	public AD_TYPE GetPlayerAD( int pl_idx )
	{
		return m_player[pl_idx].m_ad;
	}

	/*
	 * 指定プレイヤーの反対のAD取得
	 */
	public AD_TYPE GetOppositePlayerAD( int pl_idx )
	{
		return BtlFunc.GetOppositeAD( m_player[pl_idx].m_ad );
	}

	/*
	 * 指定の指定したADのプレイヤー取得
	 */
	public BtlPlayer GetBtlPlayerAD( AD_TYPE ad_type )
	{
		// Returns the first player with the requested AD type; if none matches, it breaks in debug
		// and falls back to player 0.
		for( int i = 0 ; i < BtlDef.PLAYER_MAX ; i ++ )
		{
			if( m_player[i].m_ad == ad_type )
			{
				return m_player[i];
			}
		}

		BtlFunc.DEBUG_BREAK();
		return m_player[0];
	}

	/*
	 * 反対側の指定したADのプレイヤー取得
	 */
	public BtlPlayer GetOppositeBtlPlayer( int pl_idx )
	{
		int op_pl_idx = BtlFunc.GetOppositePlIdx( pl_idx );
		return m_player[op_pl_idx];
	}

	/*
	 * 指定プレイヤーのAD取得
	 */
	public AD_TYPE GetADType( int pl_idx )
	{
		 // Reads the AD type from the start data rather than from the BtlPlayer's m_ad.
		 return m_start_data.player_data[pl_idx].hero_ad_type;
	}

	/*
	 * 指定AD側のプレイヤーのインデックス取得
	 * ※通信対戦前提のため、使用時は要注意
	 */
	public int GetPlayerIdxADType( AD_TYPE ad_type )
	{
		// Returns the index of the first player on the given AD side, or -1 after a debug break if
		// none matches.
		foreach( BtlPlayer pl in m_player )
		{
			if( pl.m_ad == ad_type )
			{
				return pl.m_index;
			}
		}

		BtlFunc.DEBUG_BREAK();
		return -1;
	}

	/*
	 * プレイヤーの船取得
	 */
	public Ship GetShip( int pl_idx, int ship_idx )
	{
		return m_player[pl_idx].m_ship[ship_idx];
	}

	/*
	 * プレイヤーの母艦インデックス取得
	 */
	public int GetMotherShipIdx( int pl_idx )
	{
		return m_player[pl_idx].m_mother_ship_index;
	}

	/*
	 * PlayerADの母艦インデックス取得
	 */
	public int GetMotherShipIdx( AD_TYPE ad_type )
	{
		return GetBtlPlayerAD( ad_type ).m_mother_ship_index;
	}

	/*
	 * プレイヤーの母艦取得
	 */
	public Ship GetMotherShip( int pl_idx )
	{
		// Looks up the player again through its AD type, then takes the ship at that player's
		// mother-ship index.
		return GetBtlPlayerAD( GetPlayerAD( pl_idx ) ).m_ship[GetMotherShipIdx( pl_idx )];
	}

	/*
	 * AD側の母艦取得
	 */
	public Ship GetMotherShip( AD_TYPE ad_type )
	{
		return GetBtlPlayerAD( ad_type ).m_ship[GetMotherShipIdx( ad_type )];
	}

	/*
	 * プレイヤーの母艦取得
	 */
	public Ship GetMotherShip( PLAYER_TYPE pl_type )
	{
		return GetBtlPlayer( pl_type ).m_ship[m_player[(int)pl_type].m_mother_ship_index];
	}

	/*
	 * 母艦か
	 */
	public bool IsMotherShip( int pl_idx, int ship_idx )
	{
		// True when the ship index equals the m_index of the player's mother ship.
		return (GetMotherShip(pl_idx).m_index == ship_idx);
	}

	/*
	 * プレイヤーのキャラ取得
	 */
	public CharaBase GetCharaSoldier( int pl_idx, int soldier_idx )
	{
		return m_player[pl_idx].m_soldier[soldier_idx];
	}

	/*
	 * タイマーを開始したか調べる
	 */
	public bool IsTimerStarted()
	{
		return m_game_param.m_is_timer_start;
	}

	/*
	 * タイマー開始フラグを立てる
	 */
	public void StartTimer()
	{
		m_game_param.m_is_timer_start = true;
	}
	
	/*
	 * 戦闘開始直前の待ち時間スタート
	 */
	public void StartBattleWaitTimer()
	{
		m_game_param.m_is_battle_wait_timer_start = true;
	}

	/*
	 * バトルスピードを遅くする
	 */
	public void SetSlow( float rate, float time )
	{
		// The slow-motion length is stored pre-multiplied: rate 0.5 for 2 s gives a timer of 1.0,
		// which ExecSlow counts down with the frame time.
		m_slow_timer = time * rate;
		BtlFunc.SetGameSpeedRate(rate);
	}

	void ExecSlow()
	{
		if ( m_slow_timer > 0.0f )
		{
			// GetFrameTime(false) is subtracted each frame; when the timer reaches zero, normal
			// speed returns through SetTimeSpeed(BtlDef.TIME_SPEED).
			m_slow_timer -= BtlFunc.GetFrameTime(false);
			if ( m_slow_timer <= 0.0f )
			{
				BtlFunc.SetTimeSpeed(BtlDef.TIME_SPEED);
			}
		}
	}

	/*
	 * バトルを完全停止する
	 */
	public void SetStop()
	{
		// A new stop request cancels any pending resume, and SetStopClear does the reverse, so at
		// most one of the two countdowns is active.
		m_reset_stop_wait_frame = -1;
		m_stop_wait_frame = 1;
	}

	public void SetStopClear()
	{
		m_stop_wait_frame = -1;
		m_reset_stop_wait_frame = 1;
	}

	public void SetSkillStop()
	{
		// Consumed by the next ExecStop, which switches m_stop_mode to STOP_SKILL_MOTION, a mode
		// in which ExecPlay still runs the simulation.
		m_stop_mode_skill_motion = true;
	}

	void ExecStop()
	{
		if ( m_stop_wait_frame > 0 )
		{
			m_stop_wait_frame--;
			if ( m_stop_wait_frame <= 0 )
			{
				m_stop_wait_frame = -1;

				// A full stop freezes game time, snapshots and pauses UI animations, disables the
				// end, auto and speed buttons, halts battle animations and lets the skill manager
				// recompute its stop requests.
				BtlFunc.SetGameStop();
				m_ui_anim_time_scale.CalcAnimationList();
				m_ui_anim_time_scale.SetFlag( true );

				m_stop_mode = STOP_MODE.STOP;
				BtlUI.Instance.SetBtlEndButtonState( false );
				BtlUI.Instance.SetAutoButtonState( false );
				BtlUI.Instance.SetSpeedButtonState( false );
				m_anim_time_scale.SetFlag(false);
				m_skill_manager.CalcStopRequest();

				BtlFunc.DEBUG_WARNING("EXEC STOP : FRAME = " + BtlMain.GetBtlMain().m_game_param.GetFrame());
			}
		}

		if ( m_stop_mode_skill_motion ) {
			m_stop_mode_skill_motion = false;
			m_stop_mode = STOP_MODE.STOP_SKILL_MOTION;
		}
	}

	/*
	 * ResetStopのデレイ
	 */
	void ExecResetStop()
	{
		// Counts down the delayed resume requested by SetStopClear and calls ResetStop when the
		// count reaches zero.
		if ( m_reset_stop_wait_frame > 0 )
		{
			m_reset_stop_wait_frame--;
			if ( m_reset_stop_wait_frame <= 0 )
			{
				ResetStop();
			}
		}
	}

	/*
	 * バトルを停止を元に戻す
	 */
	public void ResetStop()
	{
		// Also callable directly for an immediate resume; it clears any pending resume and
		// reverses each step ExecStop performed.
		m_reset_stop_wait_frame = -1;

		m_stop_mode = STOP_MODE.NO_STOP;
		BtlFunc.SetTimeSpeed(BtlDef.TIME_SPEED);
		m_ui_anim_time_scale.SetFlag( false );
		m_skill_manager.CalcStopRequest();
		BtlUI.Instance.SetBtlEndButtonState( true );
		BtlUI.Instance.SetAutoButtonState( true );
		BtlUI.Instance.SetSpeedButtonState( true );
		m_anim_time_scale.SetFlag( true );

		BtlFunc.DEBUG_WARNING("RESET STOP : FRAME = " + BtlMain.GetBtlMain().m_game_param.GetFrame());
	}

	public float GetOceanHeight()
	{
		// Ocean surface height is the ocean transform's y minus BtlDef.DOWN_OCEAN_HEIGHT.
		return (m_ocean.transform.position.y - BtlDef.DOWN_OCEAN_HEIGHT);
	}

	/*
	 * リプレイのセット
	 */
	void SetReplayMode()
	{
		// In a replay, Grand Arena builds its seed, start and end commands from the per-round
		// arrays while in RECORD mode, other battles parse replay_cmd, and both then switch to
		// REPLAY; outside a replay the controller records.
		if ( GameWork.s_btl_start_data.replay )
		{
			if (IsGABattle())
			{
				int replay_round		= (IsGABattle()) ? GameWork.s_btl_start_data.round : 0;
				int replay_seed			= GameWork.s_btl_start_data.replay_rand_seed[replay_round];
				int replay_start_frame	= GameWork.s_btl_start_data.replay_start_frame[replay_round];
				int replay_end_frame	= GameWork.s_btl_start_data.replay_end_frame[replay_round];

				ReplayCommand command = new ReplayCommand();
				m_replay_controller.SetReplayMode( REPLAY_MODE.RECORD );
				m_replay_controller.SetCommandRandSeed( ref command, 0, replay_seed );
				m_replay_controller.SetCommand( command );
				m_replay_controller.SetCommandBattleStart( ref command, replay_start_frame );
				m_replay_controller.SetCommand( command );
				m_replay_controller.SetCommandBattleEnd( ref command, replay_end_frame );
				m_replay_controller.SetCommand( command );
			}
			else
			{
				m_replay_controller.SetReplayCommandString( GameWork.s_btl_start_data.replay_cmd );
			}

			m_replay_controller.SetReplayMode( REPLAY_MODE.REPLAY );
		}
		else
		{
			m_replay_controller.SetReplayMode( REPLAY_MODE.RECORD );
		}
	}

	/*
	 * ランダムシードの設定
	 */
	void SetRandSeed()
	{
		int seed = 0;

		// A replay takes the seed from the RAND_SEED command at frame 0. A recorded PvP or Grand
		// Arena battle uses the stored seed for its round. Other battles use the clock's ticks
		// truncated to int, and that seed is recorded as a command.
		if ( m_replay_controller.GetReplayMode() == REPLAY_MODE.REPLAY )
		{
			ReplayCommand command = m_replay_controller.SearchCommand( 0, REPLAY_CMD_TYPE.RAND_SEED );
			seed = command.tmp_idx[0];
		}
		else
		{
			if ( IsGABattle() || IsPvPBattle() )
			{
				// GAはバトル毎にシード値が入っている
				int round = m_start_data.round;
				seed = m_start_data.replay_rand_seed[round];
			}
			else
			{
				seed = (int)System.DateTime.Now.Ticks;
			}

			m_replay_controller.SetCommandRandSeed( ref m_command_rand_seed, 0, seed );
			m_replay_controller.SetCommand( m_command_rand_seed );
		}

		// Seeds the battle random generator with whichever seed was chosen.
		BtlFunc.BTL_RAND_SEED( seed );
	}

	/*
	 * 次の敵
	 */
	public void NextEnemy()
	{
		SceneManager.CurrentScene.stack = false;	// the next battle replaces this one: no place to come back to
		SceneManager.ChangeScene( "next_enemy", SceneManager.Type.Object, false, false );
	}

	/*
	 * GAの次のバトル
	 */
	public void NextGARound()
	{
		// The round counter is advanced before the next battle is requested and the scene changes
		// to "next_enemy".
		GameWork.s_btl_start_data.round++;

		BtlStart.SetGrandAreanaNextBattle();
		SceneManager.CurrentScene.stack = false;	// as NextEnemy
		SceneManager.ChangeScene( "next_enemy", SceneManager.Type.Object, false, false );
		// NEXT_ROUND_LOOP keeps the visuals running until the scene change replaces this object.
		ChangeMode( BATTLE_MODE.NEXT_ROUND_LOOP );
	}

	/*
	 * バトル開始待ち時間
	 */
	public void BattleWaitStart()
	{
		// Quest battles go through the timed wait before BattleStart; the camera fades and the
		// timer switches to wait mode.
		ChangeMode( BATTLE_MODE.QUEST_BATTLE_WAIT );
		BTL_CAMERA cam_type = (IsFortBattle()) ? BTL_CAMERA.FADE_FORT : BTL_CAMERA.FADE;
		m_btl_camera.SetCamera( cam_type );
		BtlUI.Instance.timeKeeper.SetBattleWaitMode();
	}

	public bool IsPvPBattle()
	{
		return GameWork.s_map_start_data.m_is_pvp_battle;
	}

	public bool IsGABattle()
	{
		return GameWork.s_map_start_data.m_is_ga_battle;
	}

	public bool IsChainBattle()
	{
		// A battle counts as a chain battle when its chain has more than one round.
		return ( m_start_data.chain_round_end > 1 );
	}

	public bool IsGuildChainBattle()
	{
		return GameWork.s_map_start_data.m_is_guild_chain_battle;
	}
	public bool IsGvGChainBattle()
	{
		// Unlike the other checks, this one tolerates missing map start data.
		return GameWork.s_map_start_data != null && GameWork.s_map_start_data.m_is_gvg_chain_battle;
	}

	public bool IsRevengeBattle()
	{
		// Only PvP or Grand Arena battles can be revenge battles.
		return ( IsPvPBattle() || IsGABattle() ) && GameWork.s_map_start_data.m_is_revenge_battle;
	}

	public void PushBattleStartButton()
	{
		// Grand Arena and PvP request their server battle start only outside a replay, and Grand
		// Arena only in round 0; all of them then start the one-second PvP start sequence. Quest
		// battles go to the timed wait instead.
		if ( IsGABattle() )
		{
			ChangeMode(BATTLE_MODE.PVP_GA_BATTLE_WAIT);
			m_is_battle_started = true;
			if ( GameWork.s_btl_start_data.round == 0 && !GameWork.s_btl_start_data.replay )
			{
				BtlStart.StartGABattle( GameWork.s_map_start_data.m_pvp_user_id, null );
				BattleStartForPvP();
			}
			else
			{
				BattleStartForPvP();
			}
		}
		else if ( IsPvPBattle() )
		{
			ChangeMode(BATTLE_MODE.PVP_GA_BATTLE_WAIT);
			if ( !GameWork.s_btl_start_data.replay )
			{
				BtlStart.StartPvPBattle( GameWork.s_map_start_data.m_pvp_user_id, null );
			}
			BattleStartForPvP();
			m_is_battle_started = true;
		}
		else
		{
			BattleWaitStart();
		}
	}

	/*
	 * バトル開始
	 */
	public void BattleStart()
	{
		// Guards against a second start, for example when _BattleStartForPvP fires after the mode
		// already reached BATTLE.
		if( m_mode == BATTLE_MODE.BATTLE )
		{
			return ;
		}

		ChangeMode( BATTLE_MODE.BATTLE );
		StartTimer();	// the time limit runs from here (nothing else sets its flag)
		foreach( BtlPlayer player in m_player )
		{
			player.EndIntro();
			player.AllAttack();
		}
		BtlUI.Instance.timeKeeper.SetBattleMode();

		// Grand Arena skips this call here; its SetBattleStart happens in _BattleStartForPvP.
		if ( !IsGABattle() )
		{
			BtlUI.Instance.SetBattleStart();
		}

		GetBtlPlayer( 0 ).BattleStartMode();
		m_sprite_manager.SetHpBarNameFlag( BTL_SPRITE.HP_BAR_LEADER_ATTACK, false);
		m_sprite_manager.SetHpBarNameFlag( BTL_SPRITE.HP_BAR_LEADER_DEFENSE, false);
		m_sprite_manager.m_status_change_mgr.m_start_ok = true;
		BtlUI.Instance.defeatInfo.m_start_ok = true;
		BtlUI.Instance.m_achive_label.gameObject.SetActive( false );

		SeManager.PlaySE( "BTL_34" );

		if ( !IsPvPBattle() )
		{
			var lastQuest = QuestUtil.GetLastBaseQuest();
			if ( lastQuest != null )
			{
				// In quest battles of type 9 the enemy player is switched to auto mode.
				if ( lastQuest.type == 9 )
				{
					GetBtlMain().GetBtlPlayer( 1 ).SetAutoMode( true );
				}
			}
		}
	}



	/*
	 * PvPのバトル開始の演出
	 */
	public void BattleStartForPvP()
	{
		StartCoroutine(_BattleStartForPvP());
	}

	IEnumerator _BattleStartForPvP()
	{
		BtlUI.Instance.m_start_btn.gameObject.SetActive(false);
		BtlUI.Instance.m_select_btn.gameObject.SetActive(false);
		BtlUI.Instance.SetActive_PvPPointInfo(false);

		BtlUI.Instance.SetBattleStart();

		m_btl_camera.SetCamera( BTL_CAMERA.BATTLE_READY_PVP );
		yield return new WaitForSeconds(1.0f);

		// Starts the battle only if the mode is still one whose enum value is below BATTLE, so an
		// already started or ended battle is left as it is.
		if( m_mode < BATTLE_MODE.BATTLE )
		{
			BtlUI.Instance.AllAttack();
			BattleStart();
		}

		// The enemy is always put on auto mode after the one-second delay.
		GetBtlMain().GetBtlPlayer( 1 ).SetAutoMode( true );
	}

	/*
	 * アセットバンドルの読込 / 解放
	 */
	void LoadAndUnloadBtlAssetBundle( bool load )
	{
		//シップ一覧を作成
		for ( int pl_idx = 0; pl_idx < m_start_data.player_data.Length; pl_idx++ )
		{
			// The same traversal serves both loading and unloading, so both cover every ship,
			// every soldier's hero and any special treasure ship.
			BtlStartPlayerData plyer_data = m_start_data.player_data[pl_idx];
			for ( int sd_idx = 0; sd_idx < plyer_data.ship_data.Length; sd_idx++ ) {
				LoadAndUnloadBtlAssetBundleShip( load, plyer_data.ship_data[sd_idx].ship_all_data, pl_idx );

				//味方と敵兵データ
				for ( int soldier_idx = 0; soldier_idx < plyer_data.ship_data[sd_idx].ship_all_data.soldiers.Length; soldier_idx++ )
				{
					SvSoldierTeamObj soldier_data = plyer_data.ship_data[sd_idx].ship_all_data.soldiers[soldier_idx];

					int hero_id		= soldier_data.hero.hero_id;
					bool is_awoken	= CharaHero.IsAwokenHero( soldier_data.hero );
					LoadAndUnloadBtlAssetBundleHero( load, pl_idx, hero_id, is_awoken );
				}
			}
		}

		//秘宝海賊が存在していた場合
		if( GetSPTreasureShipCount() > 0 )
		{
			// The special treasure ship's bundles are loaded under the enemy player index whenever
			// the start data has at least one such ship.
			LoadAndUnloadBtlAssetBundleShip( load, SPTreasureShip.SP_TREASURE_SHIP, (int)PLAYER_TYPE.ENEMY );
		}

		if ( load )
		{
			// Individual files are only queued above; this call starts the queued load, and on
			// release UnloadExec applies the queued unloads.
			AssetBundleManager.LoadStorageOrDownloadStart();
		}
		else
		{
			AssetBundleManager.UnloadExec();
		}
	}

	private void LoadAndUnloadBtlAssetBundleHero( bool load, int pl_idx, int hero_id, bool awaken )
	{
		ClHeroData hero			= DataTableManager.GetData<ClHeroData>( hero_id );
		ClUnitTypeData unitType	= DataTableManager.GetData<ClUnitTypeData>( hero.unit_type_id );
		// Hero bundle paths depend on hero data, unit type, player index and whether the hero is
		// awakened.
		List<string> path_all	= CharaHero.GetAssetPathAll( hero, unitType, pl_idx, awaken );

		if ( load )
		{
			foreach( string path in path_all )
			{
				AssetBundleManager.LoadStorageOrDownloadFile( path, false );
			}
		}
		else
		{
			foreach( string path in path_all )
			{
				AssetBundleManager.UnloadFile( path );
			}
		}
	}

	private void LoadAndUnloadBtlAssetBundleShip( bool load, SvShipAllData ship_all_data, int pl_idx )
	{
		// Ship bundle paths depend on the ship data and the player type derived from the index.
		List<string> path_all = ShipBase.GetAssetPathAll( ship_all_data, BtlFunc.GetPlayerType( pl_idx ) );

		if ( load )
		{
			foreach ( string path in path_all )
			{
				AssetBundleManager.LoadStorageOrDownloadFile( path, false );
			}
		}
		else
		{
			foreach ( string path in path_all )
			{
				AssetBundleManager.UnloadFile( path );
			}
		}
		
	}


	System.Collections.IEnumerator CalcProductWait()
	{
		float start_wait_time = 0.0f;
		// After a give-up the wait is 1.5 s, otherwise RESULT_UI_WAIT_TIME.
		if ( m_game_param.m_is_give_up_end )
		{
			start_wait_time = 1.5f;
		}
		else
		{
			start_wait_time = RESULT_UI_WAIT_TIME;  // 勝利ゲージ描画終了時間
		}
		yield return new WaitForSeconds(start_wait_time);

		// Without a give-up dialog, the screen fades out and the sink effect gets its time; with
		// the dialog open, the wait lasts until it closes.
		if ( !BtlUI.Instance.m_is_giveup_open )
		{
			BtlUI.Instance.CloseDlialog();
			BtlUI.FadeOut();
			yield return new WaitForSeconds( RESULT_SHIP_SINK_TIME ); //木箱の沈む演出
		}
		else
		{
			while ( BtlUI.Instance.m_is_giveup_open )
			{
				yield return null;
			}
		}
		
		m_result_wait_end = true;
	}

	public int GetSPTreasureShipCount()
	{
		// The debug switch forces one treasure ship so its bundles load.
		if( BtlDef.TEST_FORCE_SPSHIP ) return 1 ;	//デバッグ用

		return m_start_data.sp_ship_num;
	}

	public bool IsShipBattle()
	{
		BtlPlayer pl_op = GetBtlPlayer( PLAYER_TYPE.ENEMY );

		// Scans only the enemy player's ships, skipping null entries; the first ship of the
		// requested kind decides the result, and the fort, monster and jump checks below work the
		// same way.
		foreach ( Ship ship in pl_op.m_ship )
		{
			if ( ship != null && ship.IsShip() )
			{
				return true;
			}
		}

		return false;
	}

	public bool IsFortBattle()
	{
		BtlPlayer pl_op = GetBtlPlayer( PLAYER_TYPE.ENEMY );

		foreach ( Ship ship in pl_op.m_ship )
		{
			if ( ship != null && ship.IsFort() )
			{
				return true;
			}
		}

		return false;
	}

	public bool IsMonsterBattle()
	{
		BtlPlayer pl_op = GetBtlPlayer(PLAYER_TYPE.ENEMY);

		foreach (Ship ship in pl_op.m_ship)
		{
			if (ship != null && ship.IsMonster())
			{
				return true;
			}
		}

		return false;
	}

	public bool IsJumpNGMonster()
	{
		BtlPlayer pl_op = GetBtlPlayer(PLAYER_TYPE.ENEMY);

		foreach ( Ship ship in pl_op.m_ship )
		{
			// A monster counts as jump-prohibited when its ship data has not_jump == 1.
			if ( ship != null && ship.IsMonster() && ship.m_cl_ship_data.not_jump == 1 )
			{
				return true;
			}
		}

		return false;
	}
	public Monster GetMonster()
	{
		BtlPlayer pl_op = GetBtlPlayer(PLAYER_TYPE.ENEMY);

		foreach (Ship ship in pl_op.m_ship)
		{
			if (ship != null && ship.IsMonster())
			{
				// Returns the first monster among the enemy ships, or null when there is none.
				return (Monster)ship;
			}
		}

		return null;
	}

	public SvMapData GetHardModeRatioMapData()
	{
		// PvP and Grand Arena have no hard-mode map data.
		if ( IsPvPBattle() || IsGABattle() )
		{
			return null;
		}

		return QuestUtil.GetLastMapData();
	}

	//----------------------------------------
	//リプレイ関連
	//----------------------------------------

	/*
	 * リプレイ関連のインスタンス生成
	 */
	void CreateReplayWork()
	{
		// Runs at the end of loading, before Init, so SetReplayMode and SetRandSeed see the replay
		// round. Replays create the work and move to replay_round, fresh battles create it in
		// round 0, and later rounds keep the existing work.
		if ( IsGABattle() || IsPvPBattle() )
		{
			if ( GameWork.s_btl_start_data.replay )
			{
				ReplayController.CreateReplayCommandWork();
				GameWork.s_btl_start_data.round = GameWork.s_btl_start_data.replay_round;
			}
			else if ( GameWork.s_btl_start_data.round == 0 )
			{
				ReplayController.CreateReplayCommandWork();
			}
		}
	}

	/*
	 * リプレイデータの保存
	 */
	void SaveReplayWork()
	{
		if ( IsGABattle() || IsPvPBattle() )
		{
			int round = GameWork.s_btl_start_data.round;
			m_replay_controller.SaveReplayWork( round );

			int cur_round;
			int start_frame;
			int end_frame;
			m_replay_controller.GetReplayData( out cur_round, out start_frame, out end_frame );

			// Only a round 0 started by the player keeps its recorded start frame; later rounds
			// and auto-started ones store -1. The end frame is always stored.
			if ( round != 0 || m_pvp_ga_auto_start )
			{
				GameWork.s_btl_start_data.replay_start_frame[round] = -1;
			}
			else
			{
				GameWork.s_btl_start_data.replay_start_frame[round] = start_frame;
			}
			GameWork.s_btl_start_data.replay_end_frame[round] = end_frame;
		}
	}

	//----------------------------------
	// チェインバトル
	//----------------------------------

	bool IsNextChainRound()
	{
		if ( !m_game_param.IsWin() )
		{
			return false;
		}

		// With chain_round_end 3, rounds 0 and 1 continue after a win; round 2 is the last.
		if ( GameWork.s_btl_start_data.round >= (GameWork.s_btl_start_data.chain_round_end - 1) )
		{
			return false;
		}
		return true;
	}

	void NextChainRound()
	{
		// The round is incremented before the chain data is saved and the next battle is
		// requested.
		GameWork.s_btl_start_data.round++;

		SaveChainData();

		bool is_quest3bai = BtlUI.Instance.IsQuest3baiOK();

		if ( is_quest3bai )
		{
			PlayerPrefs.SetInt("btl_skill_auto", (int)m_auto_mode);
			PlayerPrefs.SetInt("btl_speed", (int)m_speed_mode);
		}

		// Guild chain, GvG chain and normal chain battles each request their next battle
		// differently, then wait in NEXT_ROUND_LOOP.
		if ( IsGuildChainBattle() )
		{
			BtlStart.RequestGuildChainNextQuestBattle();
		}
		else if ( IsGvGChainBattle())
		{
			BtlStart.RequestGvGChainNextBattle();
		}
		else
		{
			BtlStart.RequestNextChainBattle();
		}
		ChangeMode( BATTLE_MODE.NEXT_ROUND_LOOP );
	}

	void SaveChainData()
	{
		// Player ships and heroes are carried into the next round, enemy saves are cleared, and
		// the mother ship's remaining shots are kept.
		UIResult.SaveSvExpeditionSaveShip( GameWork.s_btl_start_data.save_my_ship, GetBtlMain().GetBtlPlayer( PLAYER_TYPE.PLAYER ).m_ship, false );
		UIResult.SaveSvExpeditionSaveHero( GameWork.s_btl_start_data.save_my_hero, GetBtlMain().GetBtlPlayer( PLAYER_TYPE.PLAYER ).m_hero, true );
		GameWork.s_btl_start_data.save_enemy_ship.Clear();
		GameWork.s_btl_start_data.save_enemy_hero.Clear();
		GameWork.s_btl_start_data.chain_mother_bullet = GetMotherShip( PLAYER_TYPE.PLAYER ).GetShipCannonManager().GetShotRemain();
	}

	//--------------------------
	//開始時の演出ドラマセット
	//【制限】ドラマ機能不具合につきミッションクエストは禁止
	//--------------------------
	private void SetStartDrama()
	{
		// Skipped when the skip setting is on for an already cleared quest, and always after a
		// continue.
		bool is_skip_drama = ( GameFunction.IsSkipDrama() && QuestUtil.GetLastUserQuest().is_cleared == 1 );

		if( GameWork.s_btl_start_data.continue_count > 0 )
		{
			is_skip_drama = true;
		}

		if ( !is_skip_drama )
		{
			SvQuestData quest = QuestUtil.GetLastBaseQuest();

			if ( quest != null
			&&	 quest.battle_start_drama_name != string.Empty )
			{
				BtlUI.Instance.SetBattleDramaButton( false );
				// The coroutine is started before the drama loads and waits a frame before its
				// first check, then re-enables the drama button once the drama has finished.
				StartCoroutine(StartDramaEnd());
				SingletonBase<DramaDataManager>.Instance.Load(quest.battle_start_drama_name, true);
			}
		}
	}

	//--------------------------
	//演出ドラマ意セット
	//【制限】ドラマ機能不具合につきミッションクエストは禁止
	//--------------------------
	private void SetEndDrama()
	{
		// Uses the same conditions as ExecProduct's routing, so the PRODUCT_DRAMA mode always has
		// a drama to load.
		if ( IsEndDramaPlay() )
		{
			SvQuestData quest = QuestUtil.GetLastBaseQuest();

			if ( quest != null )
			{
				SingletonBase<DramaDataManager>.Instance.Load( quest.battle_end_drama_name, true );
			}
		}
	}

	//--------------------------
	//終了ドラマの有無
	//【制限】ドラマ機能不具合につきミッションクエストは禁止
	//--------------------------
	private bool IsEndDramaPlay()
	{
		// No end drama for PvP or Grand Arena, for missing quest data, or when skipping is
		// allowed; otherwise only a win with a non-empty end drama name plays one.
		if (IsPvPBattle() || IsGABattle())
			return false;

		SvQuestAllData quest = QuestUtil.GetLastUserQuest();
		if (quest == null)
			return false;

		bool is_skip_drama = (GameFunction.IsSkipDrama() && quest.is_cleared == 1);
		if (is_skip_drama)
			return false;

		if (m_game_param.IsWin())
		{
			SvQuestData base_quest = QuestUtil.GetLastBaseQuest();
			if (base_quest != null && base_quest.battle_end_drama_name != string.Empty)
				return true;
		}

		return false;
	}

	private IEnumerator StartDramaEnd()
	{
		yield return null;
		while ( !DramaDataManager.IsFinished )
		{
			yield return null;
		}

		BtlUI.Instance.SetBattleDramaButton( true );
	}

	private void RegistBattleAnimation()
	{
		// Every ship animation state is set to speed 0 and the Animation components are handed to
		// m_anim_time_scale, which controls their playback from then on.
		m_anim_time_scale.SetFlag( true );
		m_anim_time_scale.SetNoStateSpeed(true);

		for ( int player_no = 0; player_no < BtlDef.PLAYER_MAX; player_no++ )
		{
			for ( int shipNo = 0; shipNo < m_player[player_no].m_ship.Length; shipNo++ )
			{
				Animation[] animation_array = m_player[player_no].m_ship[shipNo].GetComponentsInChildren<Animation>();
				for ( int index = 0; index < animation_array.Length; index++ )
				{
					foreach ( AnimationState animation in animation_array[index] )
					{
						animation.speed = 0;
					}
				}
				m_anim_time_scale.m_anim_list.AddRange( animation_array );
			}
		}
	}
}
