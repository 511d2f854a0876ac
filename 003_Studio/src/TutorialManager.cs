/*
 * Runs the game's scripted tutorials: a numbered intro sequence and many one-off in-game
 * tutorials. Each phase object is created by reflection from m_phase_def and begun with
 * OnPhaseFinished as its callback. That callback goes to SaveProgress, which reports to the server
 * and, for intro phases, calls Advance_Intro. Advance_Intro picks the next number, loads canned
 * user data from m_json, and either starts the phase in place or changes scene and lets
 * SceneChanged start it from s_reqNextPhase. In-game progress is a bit mask with bit n per
 * TutorialIngameDef value n, and RequestTutorial_Ingame starts the first unfinished candidate
 * whose game-state condition holds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Server_Communication.SmartPhone;

// Tutorial/Tutorial.txtのフローチャートで管理
// ゲームごとに実行される
public class TutorialManager : SingletonBase<TutorialManager>
{
	public const long INGAME_COMPLETE	= 144115188075855870L;
	public const long INGAME_INVALID_BIT = 0x1;

	public TutorialManager()
	{
	}

	/// <summary>
	/// Static, so shared by every caller of the static API. BeginPhase sets it. It is cleared by an
	/// in-game SaveProgress, by reaching End, by ForceSuspendTutorial, or by BeginPhase when the
	/// name is unknown. While it is true, the normal path of RequestTutorial_Ingame starts nothing.
	/// </summary>
	static bool isTutorial = false;
	/// <summary>
	/// Starts true and becomes false only in BeginTutorial_Intro. It returns to true when
	/// Advance_Intro reaches End or ForceSuspendTutorial is called.
	/// </summary>
	static bool isIntroDone = true;
	public static bool IsTutorial {get{return isTutorial;}}
	public static bool IsIntroDone {get{return isIntroDone;}}

	/// <summary>
	/// Intro phase waiting for a scene load. ChangeSceneThenStartPhase sets it and SceneChanged
	/// consumes and resets it. SceneChangeFadeOutDone also resets it during a reboot, so the
	/// pending phase is dropped.
	/// </summary>
	static TutorialIntroDef s_reqNextPhase = TutorialIntroDef.None;
	/// <summary>
	/// Set by BeginTutorial_Intro when the start phase lies beyond TutorialDownload, and returned
	/// once by GetNextIntro. While it is set, SaveProgress sends no intro progress to the server;
	/// analytics are still sent.
	/// </summary>
	static TutorialIntroDef s_waitPhase = TutorialIntroDef.None;	//!< ダウンロード後に処理を再開する箇所

	/// <summary>
	/// The single running phase, or null between phases. SaveProgress, GetNextIntro and
	/// Advance_Intro read it without a null check, so they expect a phase to be running.
	/// </summary>
	TutorialPhaseBase m_current_phase = null;

	/// <summary>
	/// Bit n is set when in-game phase n is done. SetProgress_Ingame replaces the whole mask and
	/// SaveProgress ORs bits in. A C# shift of a long uses only the low 6 bits of the count, so
	/// enum values must stay within 0..63 or they land on another bit.
	/// </summary>
	long ingame_progress;

	// フェードのタイミングによって再生してたフェーズが変わるので毎回保持しなおす
	SvUserHeroData m_tutorial_hero_data = null;
	/// <summary>
	/// Hero handed to BeginTutorial_Intro, which sets its user_hero_id to -1. It stays null if no
	/// hero was given.
	/// </summary>
	public SvUserHeroData GachaHero {
		get {
			return m_tutorial_hero_data;
		}
	}

	// シーン読み直し後でシーンの初期化が終わった段階で再開する
	bool is_reboot = false;


	/// <summary>
	/// Keys are enum names from both TutorialIntroDef and TutorialIngameDef, so BeginPhase can take
	/// either kind by name. An intro name equal to an in-game name would make this initializer
	/// throw ArgumentException on the duplicate key. A name missing here makes BeginPhase start
	/// nothing and clear isTutorial.
	/// </summary>
	Dictionary<string, Type> m_phase_def = new Dictionary<string, Type>() {
		// 開発時の物はTutorial/Tutorial.txtのフローチャートを参照
		// リリースに近い物はこっち。

		// project で定義したフェーズはここで
		{ TutorialIntroDef.TutorialDownload.ToString(), typeof(TutorialTutorialDownload) },
        { TutorialIntroDef.DataTransferConfirmation.ToString(), typeof(TutorialDataTransfer) },

        { TutorialIntroDef.MAP_1.ToString(), typeof(TutorialMap1) },
		{ TutorialIntroDef.MAP_2.ToString(), typeof(TutorialMap2) },
		{ TutorialIntroDef.RTS_1.ToString(), typeof(TutorialRTS1) },
		{ TutorialIntroDef.RTS_2.ToString(), typeof(TutorialRTS2) },
		{ TutorialIntroDef.Drama_1_1a.ToString(), typeof(TutorialDrama_1_1a) },
		{ TutorialIntroDef.Drama_1_1b.ToString(), typeof(TutorialDrama_1_1b) },
		{ TutorialIntroDef.Drama_1_2a.ToString(), typeof(TutorialDrama_1_2a) },
		{ TutorialIntroDef.Drama_1_2b.ToString(), typeof(TutorialDrama_1_2b) },
		{ TutorialIntroDef.SIM_1.ToString(), typeof(TutorialSim1) },
		{ TutorialIntroDef.OpMovie.ToString(), typeof(TutorialOpening) },
		{ TutorialIntroDef.InputName.ToString(), typeof(TutorialInputName) },
		{ TutorialIntroDef.WaitDownload.ToString(), typeof(TutorialFirstDownload) },
		{ TutorialIntroDef.GameSummary.ToString(), typeof(TutorialGameSummary) },

		{ TutorialIngameDef.MAP_EarnResource.ToString(), typeof(TutorialEarnResourceMap) },
		{ TutorialIngameDef.SIM_EarnResource.ToString(), typeof(TutorialEarnResourceSim) },
		{ TutorialIngameDef.SIM_TreatCrew.ToString(), typeof(TutorialTreatCrew1) },
		{ TutorialIngameDef.SIM_Training.ToString(), typeof(TutorialTraining) },
		{ TutorialIngameDef.SIM_ShipObj.ToString(), typeof(TutorialShipObj) },
		{ TutorialIngameDef.MAP_Scout.ToString(), typeof(TutorialScoutMap) },
		{ TutorialIngameDef.SIM_Scout.ToString(), typeof(TutorialScoutSim) },
		{ TutorialIngameDef.SIM_Scout2.ToString(), typeof(TutorialScoutSim2) },
		{ TutorialIngameDef.SIM_RaiseResource.ToString(), typeof(TutorialRaiseResourceLimit) },
		{ TutorialIngameDef.MAP_PvP.ToString(), typeof(TutorialPvP) },
		{ TutorialIngameDef.RTS_CrewDrop.ToString(), typeof(TutorialCrew) },
		{ TutorialIngameDef.SIM_Awakening.ToString(), typeof(TutorialSimAwakening) },
		{ TutorialIngameDef.SIM_HeroType.ToString(), typeof(TutorialSimHeroType) },
		{ TutorialIngameDef.SIM_Landmark.ToString(), typeof(TutorialSimLandmark) },
		{ TutorialIngameDef.SIM_DailyMission.ToString(), typeof(TutorialDaylyMission) },
		{ TutorialIngameDef.SIM_Chat.ToString(), typeof(TutorialChat) },
		{ TutorialIngameDef.RTS_WantedPoster.ToString(), typeof(TutorialWantedPoster) },
		{ TutorialIngameDef.RTS_ShipDesignDrawing.ToString(), typeof(TutorialShipDesignDrawing) },
		{ TutorialIngameDef.MAP_SortieSelect.ToString(), typeof(TutorialSortieSelect1) },
		{ TutorialIngameDef.MAP_SortieSelect2.ToString(), typeof(TutorialSortieSelect2) },
		{ TutorialIngameDef.MAP_SortieSelect3.ToString(), typeof(TutorialSortieSelect3) },
		{ TutorialIngameDef.SIM_DefenseSetting.ToString(), typeof(TutorialDefenseSetting) },
		{ TutorialIngameDef.RTS_Fort.ToString(), typeof(TutorialFort) },
		{ TutorialIngameDef.RTS_Monster.ToString(), typeof(TutorialMonster) },
		{ TutorialIngameDef.RTS_TreasureShip.ToString(), typeof(TutorialTreasureShip) },
		{ TutorialIngameDef.MAP_EventArea.ToString(), typeof(TutorialEventArea) },
		{ TutorialIngameDef.MAP_ShareQuest.ToString(), typeof(TutorialShareQuest) },

		{ TutorialIngameDef.MAP_Expedition.ToString(), typeof(TutorialExpedition) },

		{ TutorialIngameDef.MAP_Resource.ToString(), typeof(TutorialResource) },
		{ TutorialIngameDef.SIM_ShipDesignDrawing.ToString(), typeof(TutorialSimShipDesignDrawing) },
		{ TutorialIngameDef.MAP_ResourceShip.ToString(), typeof(TutorialMapResourceShip) },
		{ TutorialIngameDef.SIM_ResourceShip.ToString(), typeof(TutorialSimResourceShip) },
		{ TutorialIngameDef.RTS_Lose.ToString(), typeof(TutorialLose) },
		{ TutorialIngameDef.SIM_CanEvolve.ToString(), typeof(TutorialCanEvolve) },
		{ TutorialIngameDef.SIM_Evolution.ToString(), typeof(TutorialEvolve) },
		{ TutorialIngameDef.SIM_TreatCrew2.ToString(), typeof(TutorialTreatCrew2) },
		{ TutorialIngameDef.SIM_ResourceShip2.ToString(), typeof(TutorialSimResourceShip2) },

		{ TutorialIngameDef.MAP_WeeklyQuest.ToString(), typeof(TutorialWeeklyQuest) },

		{ TutorialIngameDef.RTS_BossArea01.ToString(), typeof(TutorialRTSBossArea01) },
		{ TutorialIngameDef.RTS_Color.ToString(), typeof(TutorialRTSColor) },

		{ TutorialIngameDef.MAP_Hard.ToString(), typeof(TutorialMapHard) },

		{ TutorialIngameDef.SIM_GADefenseSetting.ToString(), typeof(TutorialSimGADefenseSetting) },

		{ TutorialIngameDef.GUILD_Top.ToString(), typeof(TutorialGuildTop) },
		{ TutorialIngameDef.GUILD_Info.ToString(), typeof(TutorialGuildInfo) },
		{ TutorialIngameDef.GUILD_ItemShop.ToString(), typeof(TutorialGuildItemShop) },
		{ TutorialIngameDef.GUILD_CommandShop.ToString(), typeof(TutorialGuildCommandShop) },
		{ TutorialIngameDef.GUILD_Join.ToString(), typeof(TutorialGuildJoin) },

		{ TutorialIngameDef.SIM_JobChange.ToString(), typeof(TutorialJobChange) },

		{ TutorialIngameDef.GUILD_CHAIN_Info.ToString(), typeof(TutorialGuildChainInfo) },
		{ TutorialIngameDef.GUILD_CHAIN_Sortie.ToString(), typeof(TutorialGuildChainSortie) },

		{ TutorialIngameDef.DOCKYARD.ToString(), typeof(TutorialDockyard) },
		{ TutorialIngameDef.RENTAL.ToString(), typeof(TutorialRental) },

		{ TutorialIngameDef.LEAGUE.ToString(), typeof(TutorialLeague) },

		{ TutorialIngameDef.GUILD_GvgInfo.ToString(), typeof(TutorialGvgInfo) },
		{ TutorialIngameDef.GUILD_GvgMap.ToString(), typeof(TutorialGvgMap) },		
	};

	/// <summary>
	/// Intro phase to the tutorial user-data asset that LoadUserData parses. A drama phase shares
	/// its asset with the play phase it pairs with. Phases not listed leave the current user data
	/// as it is.
	/// </summary>
	Dictionary<TutorialIntroDef, string> m_json = new Dictionary<TutorialIntroDef, string>() {
		{ TutorialIntroDef.Drama_1_1a, "UserData_RTS1" },
		{ TutorialIntroDef.RTS_1, "UserData_RTS1" },

		{ TutorialIntroDef.Drama_1_1b, "UserData_Map1" },
		{ TutorialIntroDef.MAP_1, "UserData_Map1" },

		{ TutorialIntroDef.Drama_1_2a, "UserData_RTS2" },
		{ TutorialIntroDef.RTS_2, "UserData_RTS2" },

		{ TutorialIntroDef.Drama_1_2b, "UserData_Map2" },
		{ TutorialIntroDef.MAP_2, "UserData_Map2" },

		{ TutorialIntroDef.SIM_1, "UserData_Sim1" },
		{ TutorialIntroDef.OpMovie, "UserData_Sim1" },
		{ TutorialIntroDef.InputName, "UserData_Sim1" },
	};

	/// <summary>
	/// Scene that must be loaded before an intro phase starts. Advance_Intro uses membership here
	/// to choose the scene-change route. A phase missing both from this map and from
	/// m_no_need_scene_change, other than End, only logs a warning.
	/// </summary>
	Dictionary<TutorialIntroDef, string> m_start_scene = new Dictionary<TutorialIntroDef, string> {
		{ TutorialIntroDef.None, string.Empty },
		{ TutorialIntroDef.MAP_1, "map" },
		{ TutorialIntroDef.MAP_2, "map" },
		{ TutorialIntroDef.RTS_1, "battle" },
		{ TutorialIntroDef.RTS_2, "battle" },
		{ TutorialIntroDef.SIM_1, "sim" },
		{ TutorialIntroDef.OpMovie, "opening" },
		{ TutorialIntroDef.InputName, "user_name_input" },
		{ TutorialIntroDef.WaitDownload, "boot" },
		{ TutorialIntroDef.GameSummary, "map" },
	};

	/// <summary>
	/// Intro phases started in the current scene. Both BeginTutorial_Intro and Advance_Intro check
	/// this list before m_start_scene, so a phase listed in both would not change scene.
	/// </summary>
	List<TutorialIntroDef> m_no_need_scene_change = new List<TutorialIntroDef> {
		TutorialIntroDef.Drama_1_1a,
		TutorialIntroDef.Drama_1_1b,
		TutorialIntroDef.Drama_1_2a,
		TutorialIntroDef.Drama_1_2b,
		TutorialIntroDef.DataTransferConfirmation,
		TutorialIntroDef.TutorialDownload,
	};

	/// <summary>
	/// One connection object for all progress notifications. SceneChangeFadeOutDone aborts it if a
	/// request is still running during a reboot.
	/// </summary>
	ConnectBase m_connect = new ConnectBase();

	//--------------------------------------------------------------------------------------------------------------
	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();
	}

	//--------------------------------------------------------------------------------------------------------------
	public static void SceneChangeFadeOutDone()
	{
		// Reboot cleanup waits until the screen has faded out. The running phase gets OnReboot and
		// is dropped, and any pending request is aborted.
		if(Instance.is_reboot)
		{
			if(Instance.m_current_phase != null) {
				Instance.m_current_phase.OnReboot();
				Instance.m_current_phase = null;
			}
			if(Instance.m_connect.IsConnecting) {
				Instance.m_connect.Abort();
			}
			// A phase that waited for the scene the reboot replaces is not started in the login scene.
			s_reqNextPhase = TutorialIntroDef.None;
			// Cleared so that later fade-outs do not repeat the cleanup until OnReboot is called
			// again.
			Instance.is_reboot = false;
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	public static void SceneChanged(string scene_name)
	{
		// The user data is loaded before the phase begins, so the phase sees the tutorial data.
		// s_reqNextPhase is reset whatever happens, so one scene change starts at most one phase.
		if(s_reqNextPhase != TutorialIntroDef.None)
		{
			// シーンが以降終わってからイントロのフェーズを流す
			Instance.LoadUserData(s_reqNextPhase);
			Instance.Process_Intro(s_reqNextPhase);
		}
		s_reqNextPhase = TutorialIntroDef.None;
	}

	//--------------------------------------------------------------------------------------------------------------
	public static void SceneChangeFadeInDone()
	{
		// Process_Intro puts every intro phase into wait-for-fade-in, and this forwarding is the
		// only place in this class that passes the fade-in on to the phase.
		if(Instance.m_current_phase != null) {
			Instance.m_current_phase.SceneChangeFadeInDone();
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	public static void OnReboot()
	{
		// Only raises the flag. The real cleanup happens at the next SceneChangeFadeOutDone.
		Instance.is_reboot = true;
	}

	//--------------------------------------------------------------------------------------------------------------
	public static bool DummyCommunication(ServerWebRequestFunctions func, Action<bool, ServerWebResponse> callback)
	{
		// With no running phase the result is false. Otherwise the phase gets the request's
		// runtime type and the callback, and its answer is returned unchanged.
		if(Instance.m_current_phase == null) {
			return false;
		}

		Type type = func.GetType();
		return Instance.m_current_phase.DummyCommunication(type, callback);
	}

	//--------------------------------------------------------------------------------------------------------------
	// チュートリアル用のユーザーデータを読み込む
	public void LoadUserData(TutorialIntroDef progress)
	{
		// Only phases listed in m_json load anything. The asset is parsed into a fresh UserData,
		// the player name is replaced by the localized TUTORIAL_USER_NAME, and the result is
		// installed through UserDataManager.SetUserData.
		if(m_json.ContainsKey(progress))
		{
			StringBuilder error = new StringBuilder();
			UserData user_data = new UserData();
			TextAsset json_asset = TutorialJSONLoader.Load(m_json[progress]);
			ServerSimpleJSON json = new ServerSimpleJSON(json_asset.text, true);
			ServerResponseParseHelper.ParseStruct_UserData((Dictionary<string, object>)json.parse(), "user_data", ref user_data, ref error);
			user_data.param.name = Localization.Get("TUTORIAL_USER_NAME");
			UserDataManager.SetUserData(user_data, true);

			// ガチャで引いたキャラを追加する
			if((int)progress > 10) {
				// Only phases whose numeric enum value is above 10 add the hero stored by
				// BeginTutorial_Intro.
				UserDataManager.InsertHero(m_tutorial_hero_data, null);
			}
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	public void SaveProgress(TutorialType type, int phase)
	{
		// Intro phases report, track analytics and advance. In-game phases report, record their
		// bit and then end the tutorial state.
		if(type == TutorialType.Intro)
		{
			// In intro debug mode, no server notification or analytics event is sent; the sequence
			// only moves on.
			if(DebugTutorial.Instance != null && DebugTutorial.Instance.intro.do_debug) {
				Advance_Intro();
				return;
			}

			if(s_waitPhase == TutorialIntroDef.None) {
				// The server is told the number after the finished phase (phase + 1), meaning the
				// phase the player should resume at.
				m_connect.Request(GameNotifyTutorialPhaseRequest.Create(phase + 1), null, false, false, null, null);
			}

			// The event name is built from the enum name. For example, a phase equal to RTS_1
			// gives TUTORIAL_STEP_RTS_1.
			string event_name = string.Format("TUTORIAL_STEP_{0}", ((TutorialIntroDef)phase).ToString());
			Dictionary<string, object>[] ev_dic = new Dictionary<string, object>[1]
			{
				new Dictionary<string, object>()
				{
					{"category", "GAMEPLAY"},
					{"value", TimeManager.ServerTime},
				}
			};
			GoAnalytics.TrackEvent(event_name, ev_dic);

			// Advance_Intro reads m_current_phase to pick the next phase and then destroys it
			// itself, so this branch does not clear it first.
			Advance_Intro();
		}
		else
		{
			// In in-game debug mode nothing is sent and no bit is set, so the same tutorial can be
			// run again.
			if(DebugTutorial.Instance != null && DebugTutorial.Instance.ingame.do_debug) {
				DebugTutorial.Instance.ingame.selected_index = 0;
			} else {
				// Unlike intro phases, the phase number itself is sent, not +1. The bit for that
				// number is then set: phase 5 ORs in 0x20. The sync flag comes from the finishing
				// phase.
				m_connect.Request(GameNotifyIngameTutorialRequest.Create(phase), null, false, m_current_phase.IsSyncConnection, null, null);
				ingame_progress |= 0x1L << phase;
				// The debug tutorial page puts the server's progress back when it is left.
				if(DebugTutorial.Instance != null) DebugTutorial.Instance.ingame.server_progress |= 0x1L << phase;
			}

			// After the phase is destroyed, isTutorial is cleared so that the next
			// RequestTutorial_Ingame call can start another tutorial.
			m_current_phase.OnDestroy();
			m_current_phase = null;
			isTutorial = false;
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	void Update()
	{
		// Forwards each Update to the running phase, if there is one.
		if(m_current_phase != null)
		{
			m_current_phase.Update();
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	void BeginPhase(string phase)
	{
		// The phase type is created through its parameterless constructor. The as cast yields null
		// if the mapped type does not derive from TutorialPhaseBase. OnPhaseFinished is the
		// completion callback, which links every phase back to SaveProgress.
		if(m_phase_def.ContainsKey(phase)) {
			isTutorial = true;
			m_current_phase = Activator.CreateInstance(m_phase_def[phase]) as TutorialPhaseBase;
			m_current_phase.Begin(OnPhaseFinished);
		}else{
			isTutorial = false;
		}
	}

	//--------------------------------------------------------------------------------------------------------------
	public void BeginSelectReinforcement()
	{
		// Not listed in m_phase_def, begun with no finish callback, and it leaves isTutorial
		// unchanged, so it never reaches SaveProgress through OnPhaseFinished.
		m_current_phase = Activator.CreateInstance(typeof(TutorialSelectReinforcement)) as TutorialPhaseBase;
		m_current_phase.Begin(null);
	}

	//--------------------------------------------------------------------------------------------------------------
	void OnPhaseFinished() {
		// The phase's own type and number decide which SaveProgress branch runs and which number
		// is reported.
		SaveProgress(m_current_phase.TutorialType, m_current_phase.PhaseNumber);
	}

	//--------------------------------------------------------------------------------------------------------------
	public static void BeginTutorial_Intro(int from, SvUserHeroData user_hero_data)
	{
		//各チュートリアル共通で送信
		if (from == 0)
		{
			// TUTORIAL_START is sent only when the intro begins at phase 0, not when it resumes at
			// a later phase.
			Dictionary<string, object>[] evDic = new Dictionary<string, object>[1]
			{
				new Dictionary<string, object>()
				{
					{"category", "GAMEPLAY"},
					{"value", TimeManager.ServerTime},
				}
			};
			GoAnalytics.TrackEvent("TUTORIAL_START", evDic);
		}

		// チュートリアルで使うキャラの情報を渡す（キャラガチャチュートリアルのみ）
		if(user_hero_data != null)
		{
			user_hero_data.user_hero_id = -1; // 念のためIDをマイナスにしておく
			Instance.m_tutorial_hero_data = user_hero_data;
		}

		// Marks the intro as in progress before any phase object exists, so IsTutorial is already
		// true during the scene change that comes before the first phase.
		isIntroDone = false;
		isTutorial = true;
		TutorialIntroDef next_phase;
		// DataTransferConfirmation and TutorialDownload run directly; a later phase first runs the
		// download (which reads the tutorial's data) and is resumed through s_waitPhase.
		if(from == (int)TutorialIntroDef.DataTransferConfirmation)
		{
			next_phase = (TutorialIntroDef)from;
		}
		else if(from > (int)TutorialIntroDef.TutorialDownload)
		{
			// Example: a resume at a phase numbered above TutorialDownload stores that phase and
			// runs TutorialDownload first. When the download phase finishes, GetNextIntro returns
			// the stored phase instead of the next number.
			s_waitPhase = (TutorialIntroDef)from;
			next_phase = TutorialIntroDef.TutorialDownload;
		}
		else
		{
			next_phase = (TutorialIntroDef)from;
		}

		Instance.LoadUserData(s_reqNextPhase);

		// Same routing as Advance_Intro, except that a phase missing from both collections still
		// goes through ChangeSceneThenStartPhase here.
		if(Instance.m_no_need_scene_change.Contains(next_phase))
		{
			// シーン遷移しない場合
			Instance.Process_Intro(next_phase);
		}
		else
		{
			// シーンを遷移してから流す
			Instance.ChangeSceneThenStartPhase(next_phase);
		}
	}

	//シーンを遷移した後にフェーズをスタートする
	public void ChangeSceneThenStartPhase(TutorialIntroDef from)
	{
		string next_scene;
		// Only known phases are stored in s_reqNextPhase. For an unknown phase the fallback scene
		// "sim" loads, but SceneChanged then has nothing to start.
		if(m_start_scene.ContainsKey(from)) {
			s_reqNextPhase = from;
			next_scene = m_start_scene[from];
		}else{
			next_scene = "sim";	// 値があるため未定義の場合はとりあえず未定義だと気づきやすいシミュレーション画面己を定義する
			UnityEngine.Debug.LogWarning("シーン遷移先を定義してください:" + from.ToString());
		}

		SceneManager.ChangeScene(next_scene, SceneManager.Type.Object, false, true, true, true, true, true);
	}

	// 次のイントロどこ行く
	TutorialIntroDef GetNextIntro()
	{
		// A stored resume point takes priority over the next number and is returned only once.
		if(s_waitPhase != TutorialIntroDef.None) {
			TutorialIntroDef ret = s_waitPhase;
			s_waitPhase = TutorialIntroDef.None;
			return ret;
		}

		// Whether the next number or the current number equals DEPRECATED, the sequence continues
		// at RTS_1. Otherwise a phase numbered k is followed by k + 1.
		if(m_current_phase.PhaseNumber+1 == (int)TutorialIntroDef.DEPRECATED || m_current_phase.PhaseNumber == (int)TutorialIntroDef.DEPRECATED) {
			return TutorialIntroDef.RTS_1;
		}

		return (TutorialIntroDef)(m_current_phase.PhaseNumber+1);
	}

	//--------------------------------------------------------------------------------------------------------------
	void Advance_Intro()
	{
		// The next phase is chosen before the current one is destroyed, because GetNextIntro reads
		// its PhaseNumber.
		TutorialIntroDef next_def = GetNextIntro();

		m_current_phase.OnDestroy();
		m_current_phase = null;
		// The user data for the next phase is loaded before its scene change or start. Phases
		// without an m_json entry keep the current data.
		Instance.LoadUserData(next_def);

		if(m_no_need_scene_change.Contains(next_def))
		{
			// シーン遷移しない
			Process_Intro(next_def);
		}
		else if(m_start_scene.ContainsKey(next_def))
		{
			// シーンを遷移してから流す
			ChangeSceneThenStartPhase(next_def);
		}
		else if(next_def == TutorialIntroDef.End)
		{
			// No phase is started here, so m_current_phase stays null. The flags are cleared, the
			// tutorial asset bundle and text table are released, and TUTORIAL_COMPLETE is tracked.
			isTutorial = false;
			isIntroDone = true;

			// パーティ解析開始
			PartyTrackInitializer.TutorialDone();

			// チュートリアルは終わったし開放しておこう
			AssetBundleManager.Unload("tutorial", null);

			// チュートリアル全体に使うテキストを削除
			var tutorial_text = DataTableManager.Instance.GetComponent<TutorialTextLoad>();
			if(tutorial_text){
				DataTableManager.Remove(tutorial_text);
			}

			//GoAnalytics
			{
				string EVENT_NAME = "TUTORIAL_COMPLETE";
				Dictionary<string, object>[] EV_DIC = new Dictionary<string, object>[1] 
				{
					new Dictionary<string, object>()
					{
						{"category", "GAMEPLAY"},
						{"value", TimeManager.ServerTime},				//	時間
					}
				};
				GoAnalytics.TrackEvent(EVENT_NAME, EV_DIC);
			}
		}
		else
		{
			// Only a warning is logged. No phase is started, and isTutorial and isIntroDone keep
			// their current values.
			UnityEngine.Debug.LogWarning("シーン遷移必要か不必要か定義してください:" + next_def.ToString());
		}
	}

	//強制中断から戻ってきたらチュートリアル（イントロ）終了扱いにする
	public void ForceSuspendTutorial() {
		// Only the two flags change. The running phase, the pending scene request and the server
		// state are left untouched.
		isTutorial = false;
		isIntroDone = true;
	}






	#region チュートリアル（イントロ）

	//--------------------------------------------------------------------------------------------------------------
	void Process_Intro(TutorialIntroDef phase)
	{
		// Wait-for-fade-in is set straight after Begin, so every intro phase starts held until the
		// next SceneChangeFadeInDone.
		BeginPhase(phase.ToString());

		// フェードイン待ちにしてとりあえず一括で画面しまっとく
		m_current_phase.SetWaitForFadein(true);
	}

	//--------------------------------------------------------------------------------------------------------------
	public static bool IsIntroTutorialPlaying(TutorialIntroDef phase)
	{
		// True only when a tutorial runs, a phase object exists, it is an intro phase, and its
		// number matches.
		if(!isTutorial) return false;
		if(Instance.m_current_phase == null) return false;
		if(Instance.m_current_phase.TutorialType != TutorialType.Intro) return false;
		return Instance.m_current_phase.PhaseNumber == (int)phase;
	}

	#endregion


	#region チュートリアル（イベント中、シミュレーション中）
	#region[SIM]
	//--------------------------------------------------------------------------------------------------------------
	public static bool RequestIngameTutorial_SIM()
	{
		// List order is priority: the first candidate that is not done and passes its check in
		// RequestTutorial_Ingame is started. So SIM_ResourceShip is tried before
		// SIM_ResourceShip2, and LEAGUE before MAP_PvP.
		return RequestTutorial_Ingame(
			TutorialIngameDef.SIM_ResourceShip,
			TutorialIngameDef.SIM_ResourceShip2,	//資源船チュートリアルの改修
			TutorialIngameDef.SIM_Training,
			TutorialIngameDef.SIM_Awakening,
			TutorialIngameDef.SIM_TreatCrew,
			TutorialIngameDef.SIM_TreatCrew2,
			TutorialIngameDef.SIM_Landmark,
			TutorialIngameDef.LEAGUE,
			TutorialIngameDef.MAP_PvP,
			TutorialIngameDef.SIM_DefenseSetting,
			TutorialIngameDef.SIM_EarnResource,
			TutorialIngameDef.SIM_Scout,
			TutorialIngameDef.SIM_Scout2,
			TutorialIngameDef.SIM_CanEvolve,
			TutorialIngameDef.SIM_GADefenseSetting,
			TutorialIngameDef.SIM_JobChange, //ギルド解析で使用する
			TutorialIngameDef.DOCKYARD,
			TutorialIngameDef.RENTAL
		);
	}
	#endregion

	#region[MAP]
	//--------------------------------------------------------------------------------------------------------------
	public static bool RequestIngameTutorial_MAP()
	{
		// Same list order rule as the SIM list. LEAGUE comes before MAP_PvP here as well.
		return RequestTutorial_Ingame(
			TutorialIngameDef.LEAGUE,
			TutorialIngameDef.MAP_PvP,
			TutorialIngameDef.MAP_ShareQuest,
			TutorialIngameDef.MAP_Expedition,
			TutorialIngameDef.MAP_ResourceShip,
			TutorialIngameDef.MAP_Hard
		);
	}
	//--------------------------------------------------------------------------------------------------------------
	public static bool RequestIngameTutorial_QuestEnd()
	{
		// Offers the weekly-quest tutorial as the only candidate.
		return RequestTutorial_Ingame(
			TutorialIngameDef.MAP_WeeklyQuest
		);
	}
	#endregion

	#region[RTS]
	//--------------------------------------------------------------------------------------------------------------
	public static bool RequestIngameTutorial_RTS()
	{
		// RTS candidates in priority order. Most of their checks below read battle data and pass
		// only while that data is present.
		return RequestTutorial_Ingame(
				TutorialIngameDef.RTS_Fort,
				TutorialIngameDef.RTS_Monster,
				TutorialIngameDef.RTS_TreasureShip,
				TutorialIngameDef.RTS_BossArea01,
				TutorialIngameDef.RTS_Color
		);
	}
	#endregion

	#region[ギルド]
	//--------------------------------------------------------------------------------------------------------------
	public static bool RequestIngameTutorial_Guild()
	{
		// GUILD_Top has no condition below, so until it is done neither of the later two guild
		// candidates can be chosen from this list.
		return RequestTutorial_Ingame(
			//初回（MyPageボタンロック）
			TutorialIngameDef.GUILD_Top,
			//ギルドチェイン
			TutorialIngameDef.GUILD_CHAIN_Info,
			//GVG
			TutorialIngameDef.GUILD_GvgInfo
		);
	}
	#endregion


	//--------------------------------------------------------------------------------------------------------------
	public static void SetProgress_Ingame(TutorialIngameDef[] phase)
    {
        // Example: an array holding values 2 and 5 gives a mask of 0x24, with bits 2 and 5 set.
        long full_phase = 0;
        foreach(TutorialIngameDef def in phase)
        {
			// Each value n sets bit 1 << n in the mask; an empty array gives 0.
			full_phase |= 0x1L << (int)def;
        }
        SetProgress_Ingame(full_phase);
    }

	//--------------------------------------------------------------------------------------------------------------
	public static void SetProgress_Ingame(long progress)
	{
		// Replaces the mask outright. Any bit set earlier by SaveProgress is lost unless the new
		// value includes it.
		Instance.ingame_progress = progress;
	}

	//DRAM演出の中でもTutorialDoneの扱い（現在、TUTORIAL_STEP_RTS_1については手動で指定しないと完了扱いにならない）
	//TutorialManager::IsIngameTutorialDone はserverresponse::ingame_tutorial_idで返ってきた値から進捗状況を持っているため、
	//checkResponse_Bodyを通らない箇所からSaveProgress_Ingameが呼ばれた場合(DRAMAの検証結果通知）、正しく進捗が取れない可能性あり。
	//--------------------------------------------------------------------------------------------------------------
	public static bool RequestTutorial_Ingame(params TutorialIngameDef[] phase)
	{
		// デバッグ絡みが強制した場合優先させる
		if(DebugTutorial.Instance != null && DebugTutorial.Instance.IngameNumber > 0) {
			// When debug forces a number, the matching candidate starts even if it is done or
			// another tutorial is running. If no candidate matches, the normal path below runs.
			TutorialIngameDef pha = TutorialIngameDef.None;
			foreach(TutorialIngameDef def in phase)
			{
				if((int)def == DebugTutorial.Instance.IngameNumber)
				{
					pha = def;
					break;
				}
			}

			if(pha != TutorialIngameDef.None) {
				Instance.Process_Ingame(pha);
				return true;
			}
		}

		// The normal path never starts a tutorial on top of a running one.
		if(IsTutorial) return false;

		TutorialIngameDef next_phase = TutorialIngameDef.None;
		foreach(TutorialIngameDef def in phase)
		{
			// Candidates whose bit is already set are skipped, whatever their condition.
			if((Instance.ingame_progress & (0x1L<<(int)def)) != 0) continue;

			// This local has the same name as the static field and hides it inside the loop.
			// Assignments in the switch change only this per-candidate flag, never the global
			// state.
			bool isTutorial = false;
			// Each case decides one candidate's eligibility. Cases with no assignment, such as
			// SIM_RaiseResource, SIM_HeroType and MAP_SortieSelect, and values with no case at
			// all, can never be started by this method.
			switch(def)
		{
			#region [SIM]
			// Eligible when at least one crew entry has user_hero_id equal to 0.
			case TutorialIngameDef.SIM_TreatCrew:
				isTutorial = false;
				foreach(SvUserCrewData crew in UserDataManager.Crews.Values){
					if(crew.user_hero_id == 0){
						isTutorial = true;
						break;
					}
				}
				break;
			case TutorialIngameDef.SIM_TreatCrew2:
				// Requires SIM_TreatCrew to be done and at least one crew entry to exist.
				if(IsIngameTutorialDone(TutorialIngameDef.SIM_TreatCrew) && UserDataManager.Crews.Count > 0){
					isTutorial = true;
				}
				break;
			case TutorialIngameDef.SIM_Scout:
				//変更点:口説き落としのクエスト受注に変更
				if(UserDataManager.Quests.ContainsKey(104)){
					isTutorial = UserDataManager.Quests[104].is_cleared > 0;
				}
				break;
			case TutorialIngameDef.MAP_Scout:
				//変更点:口説き落としのクエスト受注に変更
				if(UserDataManager.Quests.ContainsKey(104)){
					isTutorial = UserDataManager.Quests[104].is_cleared > 0;
				}
				break;
			case TutorialIngameDef.SIM_Scout2:
				//変更点:口説き落としのクエスト受注に変更
				if(UserDataManager.Quests.ContainsKey(104)){
					isTutorial = UserDataManager.Quests[104].is_cleared > 0;
				}
				break;
			case TutorialIngameDef.MAP_EarnResource:
				//変更点:交易開始のクエスト受注に変更。
				if(UserDataManager.Quests.ContainsKey(202)){
					isTutorial = UserDataManager.Quests[202].is_cleared > 0;
				}
				break;
			case TutorialIngameDef.SIM_EarnResource:
				//変更点:受注が資源増加の前に来るため、ひとまず資源増加後にして、上限はallowableの変更に一緒に変更されるとしている。
				if(UserDataManager.Quests.ContainsKey(202) && SimFunc.UpdateUserResource(1) > 0){
					isTutorial = UserDataManager.Quests[202].is_cleared > 0;
				}
				break;
			case TutorialIngameDef.SIM_RaiseResource:
				//工事中なので何もしない
				break;
			case TutorialIngameDef.SIM_ShipObj:
				//基本的に常に見れるので初回チェックのみでよい
				isTutorial = true;
				break;
			case TutorialIngameDef.SIM_HeroType:
				//深海でのみ発動させたい予定
				break;
			case TutorialIngameDef.SIM_Awakening:
				// Rental heroes are skipped with continue. The first non-rental hero at level 10
				// or above makes the candidate eligible.
				foreach(SvUserHeroData hero in UserDataManager.Heroes.Values){
					if(hero.level >= 10){
						if(HeroUtil.IsRental(hero)) continue;
						isTutorial = true;
						break;
					}
				}
				break;
			case TutorialIngameDef.SIM_Training:
				//変更点:船の設計図受け取りのクエストに変更。
				if(UserDataManager.Quests.ContainsKey(106)){
					isTutorial = UserDataManager.Quests[106].is_cleared > 0;
				}
				break;
			case TutorialIngameDef.SIM_CanEvolve:
				foreach(SvUserHeroData hero in UserDataManager.Heroes.Values){
					// The hero's rarity is used as the index into heroRarityList. A non-rental
					// hero at or above that rarity's levelcap qualifies.
					SvHeroRarityData rarity_data = BaseDataManager.GetBaseData().heroRarityList[hero.rarity];
					if(hero.level >= rarity_data.levelcap){
						if(HeroUtil.IsRental(hero)) continue;
						isTutorial = true;
						break;
					}
				}
				break;
			case TutorialIngameDef.SIM_Evolution:
				//実績に深く関わっているため初回のみのチェックを実施（進化一回すると多重呼び出し発生）
				isTutorial = true;
				break;
			// All three checks must pass: PVP is enabled, the league is not aggregating, and quest
			// 110 is cleared.
			case TutorialIngameDef.MAP_PvP:
				// PVPが開放されている筈
				if(!GameFunction.IsEnabled(GameFunction.EnableType.PVP)) break;

				//リーグ戦実装に伴い、ターゲット情報がおかしな状態でpvpシミュレーターに入らないように
				//リーグ戦の集計期間中は、チュートリアルを発生させないようにする
				if(LeagueUtil.IsAggregating(UserDataManager.LeaguePvP) == true){
					break;
				}

				if(UserDataManager.Quests.ContainsKey(110)){
					isTutorial = UserDataManager.Quests[110].is_cleared > 0;
				}
				break;
			#endregion
			#region [RTS]
			case TutorialIngameDef.RTS_CrewDrop:
				// Eligible once quest 108 is cleared and the crew collection is non-null and
				// non-empty.
				int quest_id = 108;
				if(UserDataManager.Quests.ContainsKey(quest_id) && UserDataManager.Quests[quest_id].is_cleared > 0){
					var crews = UserDataManager.Crews;
					isTutorial = (crews != null) && (crews.Count > 0);
				}
				break;
			#endregion

			case TutorialIngameDef.SIM_Landmark:
				foreach(var landmark in UserDataManager.Landmarks.Values){
					// Needs landmark 11 at a level above 0.
					if(landmark.landmark_id == 11 && landmark.level > 0){
						isTutorial = true;
						break;
					}
				}
				break;
			case TutorialIngameDef.SIM_DailyMission:
				//トップ演出の発動に（変更）
				isTutorial = true;
				break;
			case TutorialIngameDef.SIM_Chat:
				isTutorial = true;
				break;
			case TutorialIngameDef.SIM_DefenseSetting:
				// PVPが開放されている筈
				if(!GameFunction.IsEnabled(GameFunction.EnableType.PVP)) break;

				// Needs PVP enabled, MAP_PvP done and a pvp_cost above 0.
				if(IsIngameTutorialDone(TutorialIngameDef.MAP_PvP) && UserDataManager.Param.pvp_cost > 0){
					isTutorial = true;
				}
				break;
			case TutorialIngameDef.RTS_ShipDesignDrawing:
				// Eligible when the item list returned for 17 is non-null and non-empty.
				// RTS_WantedPoster below does the same for 18.
				var ship_design = UserDataManager.GetItemDatas(17);
				isTutorial = ship_design != null && ship_design.Count > 0;
				break;
			case TutorialIngameDef.RTS_WantedPoster:
				var wanted_poster = UserDataManager.GetItemDatas(18);
				isTutorial = wanted_poster != null && wanted_poster.Count > 0;
				break;
			case TutorialIngameDef.MAP_SortieSelect:
				//SelectSortieの強制置いている箇所でこの処理通らないので注意
				break;
			case TutorialIngameDef.MAP_SortieSelect2:
				if(IsIngameTutorialDone(TutorialIngameDef.SIM_Scout)){
					isTutorial = true;
				}
				break;
			case TutorialIngameDef.MAP_SortieSelect3:
				if(UserDataManager.Quests.ContainsKey(107) && UserDataManager.Quests[107].is_cleared > 0){
					isTutorial = true;
				}
				break;
			case TutorialIngameDef.RTS_Fort:
				// Only the ships in player_data[1] are examined. A single FORT ship is enough, and
				// the case does nothing when there is no battle start data.
				if(GameWork.s_btl_start_data != null){
					foreach(BtlStartShipData ship in GameWork.s_btl_start_data.player_data[1].ship_data)
					{
						BTL_SHIP_TYPE type = ShipUtil.GetShipType(ship.ship_all_data.ship_id);
						if(type == BTL_SHIP_TYPE.FORT){
							isTutorial = true;
							break;
						}
					}
				}
				break;
			case TutorialIngameDef.RTS_Monster:
				if(GameWork.s_btl_start_data != null){
					foreach(BtlStartShipData ship in GameWork.s_btl_start_data.player_data[1].ship_data)
					{
						BTL_SHIP_TYPE type = ShipUtil.GetShipType(ship.ship_all_data.ship_id);
						if(type == BTL_SHIP_TYPE.MONSTER){
							isTutorial = true;
							break;
						}
					}
				}
				break;
			case TutorialIngameDef.RTS_TreasureShip:
				// Needs a running battle with at least one SP treasure ship.
				if(BtlMain.GetBtlMain() != null){
					isTutorial = BtlMain.GetBtlMain().GetSPTreasureShipCount() > 0;
				}
				break;
			case TutorialIngameDef.RTS_BossArea01:
				// 嵐クエのボスの為ロジックが必要
				if(BtlMain.GetBtlMain() != null){
				    // Needs a running battle whose last base quest has id 110. RTS_Color below
				    // uses id 307 in the same way.
				    SvQuestData qd = QuestUtil.GetLastBaseQuest();
				    if(qd != null && 110 == qd.id){
				        isTutorial = true;
			        }
				}
				break;
			case TutorialIngameDef.RTS_Color:
				if(BtlMain.GetBtlMain() != null) {
					SvQuestData qd = QuestUtil.GetLastBaseQuest();
					if(qd != null && qd.id == 307){
						isTutorial = true;
					}
                }
				break;
			case TutorialIngameDef.MAP_EventArea:
				isTutorial = true;
				break;
			case TutorialIngameDef.MAP_ShareQuest:
                // Eligible when the player holds any quest of kind E_SHARE.
                if(QuestUtil.GetUserQuestsByKind((int)QuestKind.E_SHARE).Count != 0)
                {
                    isTutorial = true;
                }
				break;
			case TutorialIngameDef.MAP_Expedition:
				// ここ初回限定沼を考慮してない
				if(UserDataManager.Quests.ContainsKey(212) && UserDataManager.Quests[212].is_cleared > 0){
					isTutorial = true;
				}
				break;
			case TutorialIngameDef.MAP_Resource:
				isTutorial = true;
				break;
			case TutorialIngameDef.SIM_ShipDesignDrawing:
				isTutorial = true;
				break;
			case TutorialIngameDef.MAP_ResourceShip:
				// Needs a RESOURCE_GOLD ship at level 0. Ships whose data lookup returns null are
				// ignored.
				foreach(var ship in UserDataManager.Ships.Values) {
					var shipdata = DataTableManager.GetData<ClShipData>(ship.ship_id);
					if(shipdata != null && shipdata.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD && ship.level == 0) {
						isTutorial = true;
						break;
					}
				}
				break;
			case TutorialIngameDef.SIM_ResourceShip:
				// Needs MAP_ResourceShip done and any RESOURCE_GOLD ship, at any level. The loop
				// has no break, so every ship is visited.
				if(IsIngameTutorialDone(TutorialIngameDef.MAP_ResourceShip)){
					foreach(var ship in UserDataManager.Ships.Values) {
						var shipdata = DataTableManager.GetData<ClShipData>(ship.ship_id);
						if(shipdata.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD) {
							isTutorial = true;
						}
					}
				}
				break;
			case TutorialIngameDef.SIM_ResourceShip2:
				// Like SIM_ResourceShip, but it follows SIM_ResourceShip and needs a gold resource
				// ship at exactly level 1.
				if(IsIngameTutorialDone(TutorialIngameDef.SIM_ResourceShip)){
					foreach(var ship in UserDataManager.Ships.Values) {
						var shipdata = DataTableManager.GetData<ClShipData>(ship.ship_id);
						if(shipdata.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD && ship.level == 1) {
							isTutorial = true;
						}
					}
				}
				break;
			case TutorialIngameDef.MAP_WeeklyQuest:
				if(UserDataManager.Quests.ContainsKey(207) && UserDataManager.Quests[207].is_cleared > 0) {
					isTutorial = true;
				}
				break;
			case TutorialIngameDef.RTS_Lose:
				isTutorial = true;
				break;
			case TutorialIngameDef.MAP_Hard:
				// Skipped only when a map is open on a series other than 1; with no MapMain the
				// check continues. The first id of map series 6 must be enabled and its area flag
				// must be true.
				if(MapMain.Instance != null && MapMain.Instance.m_map_func.GetMapSeries() != 1) break;

				int map_no = DataTableManager.GetData<MapSeries>(6).GetIds()[0];
				if(BaseDataManager.GetMapEnable(map_no) && UserDataManager.Areas.ContainsKey(map_no) && UserDataManager.Areas[map_no]){
					isTutorial = true;
				}
				break;
			case TutorialIngameDef.SIM_GADefenseSetting:
				// GAが開放されている筈
				if(!GameFunction.IsEnabled(GameFunction.EnableType.GA)) break;

				// Counts ships above level 0 that are not gold or food resource ships, and
				// non-rental heroes, stopping at 10. Both counts must reach 10. For example, 12
				// ships of which 3 are resource ships give 9, so the candidate is not eligible.
				if(IsIngameTutorialDone(TutorialIngameDef.MAP_PvP)) {
					// 戦闘に使えるキャラの数で判断する
					{
						// 戦闘に使える正規の艦数
						int count_ship = 0;
						foreach(var ship in UserDataManager.Ships.Values) {
							if(ship.level <= 0) continue;
							ClShipData cl_ship = DataTableManager.GetData<ClShipData>(ship.ship_id);
							// 資源船は当然省く
							if(cl_ship.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD || cl_ship.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD) continue;

							count_ship++;
						}

						// 戦闘に使える正規の艦長数
						int count_heroes = 0;
						foreach(var hero in UserDataManager.Heroes.Values) {
							if(HeroUtil.IsRental(hero)) continue;		// レンタルは亡きもの
							count_heroes++;
							if(count_heroes >= 10) {
								break;
							}
						}

						if(count_ship >= 10 && count_heroes >= 10) {
							isTutorial = true;
						}
					}
				}
				break;
			#region[ギルド]
			// These five guild values have no condition, so only their done bit and list order
			// decide whether they start.
			case TutorialIngameDef.GUILD_Top:		case TutorialIngameDef.GUILD_Info:	
			case TutorialIngameDef.GUILD_ItemShop:	case TutorialIngameDef.GUILD_CommandShop:
			case TutorialIngameDef.GUILD_Join:
				isTutorial = true;
				break;
			#endregion
			case TutorialIngameDef.SIM_JobChange:
				// The quest id comes from define data rather than a fixed number. That quest must
				// exist and be cleared.
				int job_change_quest = (int)BaseDataManager.GetDefineData(DefineDataType.JOB_CHANGE_OPEN_QUEST_ID);
				if(UserDataManager.Quests.ContainsKey(job_change_quest) && UserDataManager.Quests[job_change_quest].is_cleared > 0) {
					isTutorial = true;
				}
				break;
			#region[ギルドチェイン]
			case TutorialIngameDef.GUILD_CHAIN_Info: case TutorialIngameDef.GUILD_CHAIN_Sortie: 
				// Both guild-chain values depend only on whether the GUILD_CHAIN campaign is
				// valid.
				if (CampaignUtil.IsCampaignValid(CampaignTypeDef.GUILD_CHAIN))
				{
					isTutorial = true;
				}
				break;
			#endregion
			case TutorialIngameDef.DOCKYARD:
				foreach(var landmark in UserDataManager.Landmarks.Values){
					// Needs landmark 26 at a level above 0.
					if(landmark.landmark_id == 26 && landmark.level > 0){
						isTutorial = true;
						break;
					}
				}
				break;
			case TutorialIngameDef.RENTAL:
				// Eligible as soon as any rental hero is held.
				foreach(var hero in UserDataManager.Heroes.Values) {
					if(HeroUtil.IsRental(hero)) {
						isTutorial = true;
						break;
					}
				}
				break;
			// LEAGUE is eligible right away once MAP_PvP is done. Otherwise it uses MAP_PvP's
			// aggregation and quest 110 checks, without the PVP-enabled check. Since LEAGUE comes
			// first in both lists, MAP_PvP can be chosen from them only after LEAGUE is done.
			case TutorialIngameDef.LEAGUE:
				//リーグPVPの前にPVPが入るようになるため、判定にPVP場所が使えない
				if(IsIngameTutorialDone(TutorialIngameDef.MAP_PvP)) { isTutorial = true; break; }
				//リーグ戦の集計期間中は、チュートリアルを発生させないようにする
				if(LeagueUtil.IsAggregating(UserDataManager.LeaguePvP) == true){
					break;
				}

				if(UserDataManager.Quests.ContainsKey(110)) {
					isTutorial = UserDataManager.Quests[110].is_cleared > 0;
				}
				break;
			case TutorialIngameDef.GUILD_GvgInfo:		case TutorialIngameDef.GUILD_GvgMap:
				// Only GvG phases 1 to 3 qualify. Any other phase value leaves both GvG candidates
				// ineligible.
				if(Guild.GvGPhase == 1		//エントリー中
					|| Guild.GvGPhase == 2			//GVG開催中
					|| Guild.GvGPhase == 3 )	//結果発表中
				{
					isTutorial = true;
				}
				break;
			}

			// 出来たよ通達
			if(isTutorial) {
				// The first eligible candidate wins, and the remaining candidates are not
				// evaluated.
				next_phase = def;
				break;
			}
		}

		// Returns false when no candidate is both unfinished and eligible.
		if(next_phase == TutorialIngameDef.None) return false;

		Instance.Process_Ingame(next_phase);
		return true;
	}

	//--------------------------------------------------------------------------------------------------------------
	void Process_Ingame(TutorialIngameDef phase)
	{
		// The tutorial button locks are applied after the phase has begun. The debug path reaches
		// this method as well.
		BeginPhase(phase.ToString());
		UIButtonLock_Tutorial.ApplyAllLocks();
	}

	//--------------------------------------------------------------------------------------------------------------
	public static bool IsIngameTutorialDone(TutorialIngameDef phase)
	{
		// Tests one bit of the mask. For example, phase 3 tests 0x8.
		return (Instance.ingame_progress & (0x1L<<(int)phase)) != 0;
	}

	/// <summary>True when the in-game tutorial of that phase is one that can run and is not done yet.</summary>
	public static bool ExistseIngameTutorial(TutorialIngameDef phase)
	{
		// Being able to run means the phase name has an entry in m_phase_def. Not done means its
		// progress bit is clear.
		return Instance.m_phase_def.ContainsKey(phase.ToString()) && !IsIngameTutorialDone(phase);
	}

	public static bool IsIngameTutorialPlaying(TutorialIngameDef phase)
	{
		// The in-game counterpart of IsIntroTutorialPlaying: the same four checks, but the phase
		// type must be Ingame.
		if(!isTutorial) return false;
		if(Instance.m_current_phase == null) return false;
		if(Instance.m_current_phase.TutorialType != TutorialType.Ingame) return false;
		return Instance.m_current_phase.PhaseNumber == (int)phase;
	}
	#endregion
}
