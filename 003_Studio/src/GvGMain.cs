/*
 * Drives the GvG map scene. Start creates the map and HUD and registers them as map observers, and
 * LoadGvgData requests the map state and builds a GvGDataWork from it. The phase decides which
 * guild's map is shown; LoadMapContents loads that map and starts a phase timer, and when the
 * timer reaches its event OnPhaseTransition runs LoadGvgData again with fades. Update ticks the
 * timer through proc and pushes the remaining time to the HUD.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GvG;
using LinqWrapper;

public class GvGMain : SceneObject {

	public class Debug {
		/// <summary>
		/// These offsets are added to TimeManager.CurrentTime by moge. With the defaults, last
		/// access (now - 10000) is later than phase start (now - 30000), so a faked phase 3 does
		/// not trigger Guild.Check().
		/// </summary>
		public static long last_access_offset = -10000;
		public static long phase_start_offset = -30000;
		public static long phase_end_offset   = 30000;

		public static int phase_id;
		public static int term_id;
		public static int user_guild_id;
	}

	public bool development;
	public GameGvgMapResponse test_data;

	/// <summary>
	/// Static so it survives scene reloads; 0 means no earlier load has stored a repeat count yet.
	/// </summary>
	private static int s_repeat_count;
	private GvGMap		gvg_map;
	private GvGHUD		gvg_hud;
	private GvgUIFacade	gvg_ui;
	private GvGDataWork	gvg_data_work;
	private TimeCounter	phase_timer;

	/// <summary>
	/// True until LoadMapContents finishes its first run; IsSceneLoadCompleted reports the inverse.
	/// </summary>
	private bool is_loading = true;

	private ConnectBase connecter = new ConnectBase();
	private Procedure 	proc	  = new Procedure();

	public GvGDataWork 	GvGData { get { return gvg_data_work; } }

	static GameGvgMapResponse moge(){
		if( Debug.user_guild_id == 0 ){
			Debug.user_guild_id = UserDataManager.GuildID;
		}

		GameGvgMapResponse resp = new GameGvgMapResponse();
		resp.map_data				= new SvGvGMap();
		resp.map_data.attack_map_tex= "_map_area_gvg_500_.prefab";
		resp.map_data.defence_map_tex= "_map_area_gvg_501_.prefab";
		

		SvGvGGuild my_guild			= new SvGvGGuild();
		SvGvGGuild enemy_guild		= new SvGvGGuild();
		
		my_guild.guild_name			= "poge";
		my_guild.locations			= new SvGvGLocation[3];
		my_guild.locations[0]		= new SvGvGLocation{
			location_id = 10,
			guild_id	= Debug.user_guild_id,
			point_max	= 3,
			point_robbed= 3,
		};
		my_guild.locations[1]		= new SvGvGLocation{
			location_id = 2,
			guild_id	= Debug.user_guild_id,
			point_max	= 3,
			point_robbed= 3,
		};
		my_guild.locations[2]		= new SvGvGLocation{
			location_id = 4,
			guild_id	= Debug.user_guild_id,
			point_max	= 3,
			point_robbed= 3,
		};

		my_guild.defenders			= new SvGvGDefender[10];
		for( int i = 0; i < 10; i++ ){
			SvGvGDefender defender		= new SvGvGDefender();
			defender.location_id		= UnityEngine.Random.Range( 0, my_guild.locations.Length );
			defender.guild_id			= Debug.user_guild_id;
			defender.order				= i;
			defender.user_id			= i;
			my_guild.defenders[i]		= defender;
		}
		
		enemy_guild.guild_name			= "hage";
		enemy_guild.locations			= new SvGvGLocation[3];
		enemy_guild.locations[0]		= new SvGvGLocation{
			location_id = 8,
			guild_id	= 1000,
			point_max	= 3,
			point_robbed= 3,
		};
		enemy_guild.locations[1]		= new SvGvGLocation{
			location_id = 15,
			guild_id	= 1000,
			point_max	= 3,
			point_robbed= 3,
		};
		enemy_guild.locations[2]		= new SvGvGLocation{
			location_id = 20,
			guild_id	= 1000,
			point_max	= 3,
			point_robbed= 3,
		};
		
		enemy_guild.defenders			= new SvGvGDefender[10];
		for( int i = 0; i < 10; i++ ){
			SvGvGDefender defender		= new SvGvGDefender();
			defender.location_id		= UnityEngine.Random.Range( 0, enemy_guild.locations.Length );
			defender.guild_id			= 1000;
			defender.order				= i;
			defender.user_id			= i;
			enemy_guild.defenders[i]	= defender;
		}
		
		// Starting from 0, successive calls give phases 1, 2, 3, 1, ...; each wrap back to 1
		// increments term_id.
		Debug.phase_id++;
		if( Debug.phase_id > 3 ){
			Debug.phase_id = 1;
			Debug.term_id++;
		}
		
		resp.enmy_guild				= enemy_guild;
		resp.my_guild				= my_guild;
		resp.phase_id				= Debug.phase_id;
		if( Debug.phase_id == 3 ){
			resp.last_gvg_access	= TimeManager.CurrentTime + Debug.last_access_offset;
		}else{
			resp.last_gvg_access	= TimeManager.CurrentTime + Debug.last_access_offset;
		}
		resp.start_time				= TimeManager.CurrentTime + Debug.phase_start_offset;
		resp.end_time				= TimeManager.CurrentTime + Debug.phase_end_offset;
		
		return resp;
	}

	static SvGvgMapUpdate[] hoge(){
		SvGvgMapUpdate[]	datas   = new SvGvgMapUpdate[3];

		return datas;
	}

	protected override void OnSingletonAwake(){

		gvg_ui				= new GvgUIFacade();
		gameObject.layer	= 18;
		is_loading			= true;
		base.OnSingletonAwake();
	}

	IEnumerator Start(){

		//マップ生成
		gvg_map = GvGMap.Create();

		//HUD生成
		UIManager.BeginGroup( "gvg" );

		gvg_hud = GvGHUD.Create();

		UIManager.EndGroup();

		//オブザーバーに突っ込みます
		//マップ
		gvg_map.AddObserver( gvg_hud );
		gvg_map.AddObserver( gvg_ui );

		//HUD通知ハンドラ
		gvg_hud.SetResponseCallback( (action) => {
			// HUD actions take effect only while phase_timer.TotalSeconds is at least 1. The
			// map-switch actions reload the chosen side with a fade and without attack logs, and
			// every accepted action is also forwarded to the UI facade.
			if( 1 <= phase_timer.TotalSeconds ){
				if( action == GvGHUD.Action.MoveMyMap ){
					StartCoroutine( LoadMapContents( gvg_data_work.MySide,   null, true ));
				}else if( action == GvGHUD.Action.MoveEnemyMap ){
					StartCoroutine( LoadMapContents( gvg_data_work.EnemySide,null, true ));
				}

				gvg_ui.OnHUDAction( action );
			}
		});

		//データロード
		yield return StartCoroutine( LoadGvgData(false) );
	}

	IEnumerator LoadGvgData( bool do_fade ){

		if( do_fade ) {
			Fade.Start (Color.black, 0.5f);
			while (!Fade.IsDone) {
				yield return null;
			}
		}

		//データロード
		connecter.Request( GameGvgMapRequest.Create(), (success, resp) => {
			// On failure gvg_data_work is left as it was, so the null check after the wait ends a
			// first load there.
			if( !success ){
				return;
			}
			var gvg_resp = (GameGvgMapResponse)resp;

			gvg_data_work = new GvGDataWork( gvg_resp );
			// The logs go to the update player now but are replayed only in phase 2, after the map
			// is built.
			gvg_map.SetUpdates( gvg_data_work.MapUpdateWorks );

			NetworkContext.gvgHelpUrl = gvg_resp.help_url;
		}, false, true, OnServerErrorMessage );

		while ( connecter.IsConnecting){
			yield return null;
		}

		if( gvg_data_work == null ){
			yield break;
		}

		bool back_to_guild = false;
		GvGGuildDataWork map_work = null;
		// Phases 0 and 1 show the player's own map, and phases 2 and 3 show the enemy's; any other
		// value leaves map_work null.
		switch( gvg_data_work.PhaseId ){
		case 0://なんじゃこの数字、なし？
		case 1:
			map_work = gvg_data_work.MySide;
			break;
		case 2:
			map_work = gvg_data_work.EnemySide;
			break;
		case 3:
			map_work = gvg_data_work.EnemySide;

			// In phase 3, a last access earlier than the phase start calls Guild.Check() instead
			// of building the map. For example, last access 100 with phase start 200 takes this
			// branch.
			if( gvg_data_work.LastAccessTime < gvg_data_work.PhaseStartTime ){
				back_to_guild = true;
			}
			break;
		}

		if( back_to_guild ){
			Guild.Check();
		}else{
			BgmManager.StartBGM( gvg_data_work.Bgm );
			gvg_hud.SetData( gvg_data_work );

			// The dialog opens only when an earlier load stored a non-zero count that differs from
			// the new one. Stored 2 then 3 shows it; a stored 0 on the first load does not.
			if( 0 != s_repeat_count  && s_repeat_count != gvg_data_work.MySide.RepeatCount ) {
				DialogMessage.Open( DIALOG_KIND.GVG_INFO_REPEAT, null, null );
			}
			s_repeat_count = gvg_data_work.MySide.RepeatCount;

			
			yield return StartCoroutine( LoadMapContents( map_work, gvg_data_work.MapUpdateWorks, do_fade ) );
			
			// The start animation waits until the phase 2 replay has finished playing.
			if( gvg_data_work.PhaseId == 2 ){
				gvg_map.ApplyUpdates();
				while( gvg_map.IsUpdatePlaying ){
					yield return null;
				}
			}

			gvg_hud.PlayStartAnimation();

			TutorialManager.RequestTutorial_Ingame( new TutorialIngameDef[] { TutorialIngameDef.GUILD_GvgMap });
		}
	}

	IEnumerator LoadMapContents( GvGGuildDataWork work, GvgAttackLogWork[] map_logs, bool do_fade ) {

		// When do_fade is set, LoadGvgData has already faded to black. Here the fade is started
		// again but awaited only after loading, so the loading overlaps it.
		if( do_fade ) {
			//暗く
			Fade.Start (Color.black, 0.5f);
		}
		//アセットのロードと
		gvg_map.StartLoadAssetBundles( work, map_logs );
		while( gvg_map.is_loading ){
			yield return null;
		}
		
		if( do_fade ) {
			while (!Fade.IsDone) {
				yield return null;
			}
		}

		is_loading = false;

		//タイマーの生成とイベント設定
		phase_timer = new GvG.TimeCounter( gvg_data_work.PhaseEndTime );
		phase_timer.AddTimeReachEvent( OnPhaseTransition );

		proc.FuncExec = phase_timer.Update;

		gvg_hud.SwitchGuildTo( work );

		gvg_hud.SetPhase( gvg_data_work.PhaseId );

		// This must follow the completed asset load, because InstantiateContents unloads the
		// previous bundles and adopts the newly loaded list.
		gvg_map.InstantiateContents( work );

		if( do_fade ) {
			//明るく
			Fade.Start (Color.clear, 0.5f);
			while (!Fade.IsDone) {
				yield return null;
			}
		}
	}

	protected override void OnSingletonDestroy(){
		base.OnSingletonDestroy();
	}

	public override bool IsSceneLoadCompleted() {
		return !this.is_loading;
	}

	void Update(){
		//Procedure
		proc.Execute();//タイマー進行はここで行っています

		//time
		if( gvg_data_work != null && phase_timer != null ){
			// The data and the timer both exist only after the first LoadMapContents run, so the
			// HUD time is untouched until then.
			gvg_hud.SetLeftTime( gvg_data_work.PhaseId, phase_timer.left_hour, phase_timer.left_min, phase_timer.left_sec );
		}

	}

	void OnPhaseTransition(){
		gvg_ui.CloseAllWindow();
		StartCoroutine( LoadGvgData(true) );
	}

	bool OnServerErrorMessage( ServerWebResponse resp ) {
		return false;
	}

	private void SendMessageBack() {

		bool isTemporarySceneChange		= true;
		bool isNoTransitionAnimation	= false;
		SceneManager.BackScene( isTemporarySceneChange, isNoTransitionAnimation );

	}
}
