/*
 * Debug scene for starting a test battle from stored ship formations. Start waits for the battle
 * tables, for m_load_completed and for FormationData, then LoadFormationData splits the chosen
 * table into player and enemy lists; IsSceneLoadCompleted reports ready only after that. OnGUI
 * draws a Debug/Product toolbar and one selection list per side, and Battle Start builds a
 * BtlStartData from the two selections and changes to the battle scene. The toolbar and selection
 * state is static, so it survives reloading this scene.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Title : SceneObject {
	/// 敵プレイヤーのインデックス
	private const int ENEMY_PL_IDX = 1;
	/// ボタンのHeight
	private const int BTN_HEIGHT = 100;
	/// セルの高さ
	private const int CELL_HEIGHT = 50;
	/// 敵の初期位置オフセットベクトル
	public Vector3	m_enemy_initial_pos_offset;
	/// 敵艦に加えるスピードの補正係数
	public float	m_enemy_speed;
	/// 大砲攻撃にかかる注水ダメージ調整係数
	public float	m_cannon_damage_rate;
	/// バトルテーブルローダー
	public BtlTblLoad		m_tbl_loader;
	/// バトルカメラ
	public BtlCamera		m_btl_camera;
	/// 幅補完用UIWidget
	public UIWidget m_widget;
	/// シーンスタート完了判定
	private bool m_started;
	/// シーンロード完了判定
	private bool	m_load_completed;

	private string m_account_id;
	
	/// <summary>
	/// Names are kept in the same order as the matching FortmaionTempData lists, so a selection
	/// index picks the same entry in both.
	/// </summary>
	private string[] m_player_formation_name;
	private string[] m_enemy_formation_name;

	/// フォーメーションデータリスト(player)
	private List<FortmaionTempData> m_player_formatin_list;
	/// フォーメーションデータリスト(enemy)
	private List<FortmaionTempData> m_enemy_formaion_list;
	/// 全フォーメーションデータ
	private Dictionary<IPrimaryKey,object> m_all_formation_data;


	/// バトル起動データ
	public static BtlStartData s_btl_start_data = null;
	
	private string[] toolbar_item = new string[]{"Debug","Product"};

	/// <summary>
	///内部クラス フォーメーション一時格納用
	/// </summary>
	private class FortmaionTempData
	{
		public int formation_id;
		public string formation_name;
		
		public FortmaionTempData(int formation_id, string formation_name)
		{
			this.formation_id = formation_id;
			this.formation_name = formation_name;
		}
	}


	private static int toolbar_index = 0;
	private static Vector2 s_p_scroll_pos = Vector2.zero;
	private static Vector2 s_e_scroll_pos = Vector2.zero;

	private static int s_p_id = 0;
	private static int s_e_id = 0;
	
	

	// Use this for initialization
	IEnumerator Start ()
	{
		m_load_completed = false;

		m_tbl_loader = BtlTblLoad.Instance;

		while(m_tbl_loader.IsLoading)
		{
			yield return null;
		}

		// ログインブレイクポイント対策
		while ( m_load_completed == false ) 
		{
			// m_load_completed is set only by SendCompleteWait, so Start stays here until that
			// runs.
			yield return null;
		}

		//wait initialize
		if(FormationData.IsInitialized == false){
			yield return StartCoroutine(FormationData.Initialize());
		}
		

		UICamera.mainCamera.enabled = true;

		LoadFormationData();
		// From here IsSceneLoadCompleted returns true and OnGUI draws the controls.
		m_started = true;
	
	}

	
	/// <summary>
	/// シーン準備完了判定。
	/// </summary>
	public override bool IsSceneLoadCompleted()
	{
		if (m_started)
		{
			return true;
		}
		
		return false;
	}
	
	void OnDestroy()
	{
		UIManager.ClearGroup("title");
	}

	/// ロード完了をとりあえず無理矢理通知
	private void SendCompleteWait()
	{
		m_load_completed = true;
	}

	/// フォーメーションデータを読み込む
	private void LoadFormationData()
	{
		// Toolbar index 1 ("Product") reads BtlShipFormationData; 0 ("Debug") reads
		// BtlShipFormationDebugData.
		if(toolbar_index == 1)
		{
			m_all_formation_data = DataTableManager.GetDatas<BtlShipFormationData>();
		}else{
			m_all_formation_data = DataTableManager.GetDatas<BtlShipFormationDebugData>();
		}
		/// フォーメーションデータのエントリ数
		int	formation_data_entry_num = m_all_formation_data.Count;

		m_player_formatin_list = new List<FortmaionTempData>(formation_data_entry_num);
		m_enemy_formaion_list = new List<FortmaionTempData>(formation_data_entry_num);
		
		foreach(IdKey id in m_all_formation_data.Keys)
		{
			
			// Entries of either table are read as BtlShipFormationData.
			BtlShipFormationData database = (BtlShipFormationData)m_all_formation_data[id];
			int data_id = id.id;

			// A formation with both init_x and init_y at zero counts as a player formation; any
			// other position makes it an enemy formation.
			if(database.init_x==0 && database.init_y==0)
			{
				/// プレヤー側
				m_player_formatin_list.Add(new FortmaionTempData(data_id, database.code_name));
			
			}else{
				/// エネミー側
				m_enemy_formaion_list.Add(new FortmaionTempData(data_id, database.code_name));
			}
		}
		
		// アレイの長さを整える
		m_player_formation_name = new string[m_player_formatin_list.Count];
		
		// アレイにデータを格納
		for(int i=0; i< m_player_formation_name.Length; i++)
		{
			m_player_formation_name[i]=m_player_formatin_list[i].formation_name;
		}

		// アレイの長さを整える
		m_enemy_formation_name = new string[m_enemy_formaion_list.Count];
		
		// アレイにデータを格納
		for(int i=0; i< m_enemy_formation_name.Length; i++)
		{
			m_enemy_formation_name[i] = m_enemy_formaion_list[i].formation_name;
		}
	}

	/// 戦闘開始データを設定し、シーン遷移
	void StartBattle()
	{
		BtlStartData bsd = new BtlStartData();

		/// 初期化
		bsd.Init();
		
		bsd.battle_id=BATTLE_ID.TEST;
		bsd.star_ship_idx = 0;
		
		// Slot 0 is the attacking player side from the player list; slot 1 is the enemy side from
		// the enemy list, each picked by its static selection index.
		SetPlayerData(out bsd.player_data[0], m_player_formatin_list[s_p_id].formation_id, true);
		SetPlayerData(out bsd.player_data[1], m_enemy_formaion_list[s_e_id].formation_id, false);

		bsd.battle_id=BATTLE_ID.TEST;
		bsd.bg_model = "_other_rtsarea_ocean_01_01_";
		bsd.bgm_name = "RTS_02";

		s_btl_start_data = bsd;
		// Of the three static start-data holders, only Title's is left set.
		GameWork.s_btl_start_data = null;
		EditMain.s_btl_start_data = null;

		SceneManager.ChangeScene( "battle", SceneManager.Type.Object, false, true, false, true, true, true, new KeyValuePair<string, object>[0] );		
	}

	/// プレイヤーの初期設定を行います
	void SetPlayerData(out BtlStartPlayerData bspd, int formation_id, bool is_attack)
	{
		IdKey id = new IdKey( formation_id );
		BtlShipFormationData database = (BtlShipFormationData)m_all_formation_data[id];

		// Starting values that ConvertShipAllData overwrites through ref from the formation
		// record.
		Vector3		init_pos = Vector3.zero;
		float		init_dir = 0.0f;
		int[]		ship_num_hist = null;
		int[]		reinforce_end_hist = null;

		/// 戦闘起動のフォーメーションに以来しているSvShipAllDataを作成
		SvShipAllData[] ship_all_data = FormationData.ConvertShipAllData(
				ref init_pos, ref init_dir, ref ship_num_hist, ref reinforce_end_hist, database );

		if(is_attack)
		{
			/// 自機は攻撃AIにする
			foreach(SvShipAllData all in ship_all_data)
			{
				foreach(SvSoldierTeamObj stObj in all.soldiers)
				{
					stObj.hero.ai_type = 0;
				}
			}
		}

		bspd = new BtlStartPlayerData();

		bspd.init_pos = init_pos;
		bspd.init_dir = init_dir;
		bspd.active_ship_idx = 0;
		
		bspd.ship_data = new BtlStartShipData[ship_all_data.Length];
		for( int i=0; i<ship_all_data.Length; ++i ){
			SvShipAllData all = ship_all_data[i];

			BtlStartShipData ship_data = new BtlStartShipData();
			ship_data.btl_ship_id = all.ship_id;
			// Ships are named by position, for example SHIP0 and SHIP1; every ship gets speed 15
			// and curve 0.
			ship_data.name = "SHIP" + i;
			ship_data.ship_all_data = all;
			ship_data.speed = 15.0f;
			ship_data.curve = 0.0f;
			bspd.ship_data[i] = ship_data;

		}
	}
	
	/// GUI設定
	void OnGUI()
	{
		// Read on every GUI call and drawn 20 pixels from the bottom, even before the scene has
		// started.
		m_account_id = PlayerPrefs.GetString( "account_id" );
		GUI.Label(new Rect(0,Screen.height - 20,100,20),"ID:"+m_account_id);
  
		if(m_started == false){
			return;
		}
		
		GUIStyle visScroller = GUI.skin.verticalScrollbar;
		// GUIStyle is a reference type, so this widens the skin's own vertical scrollbar to 35
		// pixels for every later use.
		visScroller.fixedWidth = 35f;

		GUILayout.BeginVertical("box",GUILayout.MaxWidth(Screen.width));
		GUILayout.FlexibleSpace();
		if( GUILayout.Button("Back",GUILayout.Height(BTN_HEIGHT)) )
		{
			SceneManager.ChangeScene( "sim", SceneManager.Type.Object, false, true, false, true, true, true, new KeyValuePair<string, object>[0] );
		}

		if(GUILayout.Button("Battle Start",GUILayout.Height(BTN_HEIGHT)))
		{
			StartBattle();
		}
		
		int rtn = GUILayout.Toolbar (toolbar_index, toolbar_item, GUILayout.Width(Screen.width),GUILayout.Height(BTN_HEIGHT));
		
		// Switching tables reloads the lists and resets scroll and selection to 0, so old indices
		// do not point past the new lists.
		if(rtn != toolbar_index)
		{
			toolbar_index = rtn;
			LoadFormationData();
			s_p_scroll_pos = Vector2.zero;
			s_e_scroll_pos = Vector2.zero;
			s_p_id =0;
			s_e_id = 0;
		}
		
		GUILayout.BeginHorizontal();
		
		DrawList("PLAEYR",ref s_p_id,ref s_p_scroll_pos,m_player_formation_name);

		DrawList("ENEMY",ref s_e_id,ref s_e_scroll_pos,m_enemy_formation_name);
		
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
	}
	
	/// リスト一覧を表示します
	private void DrawList(string label_name , ref int id, ref Vector2 scroll_pos , string[] items)
	{
		GUILayout.BeginVertical();
		
		GUILayout.Label(label_name);
		
		scroll_pos = GUILayout.BeginScrollView(scroll_pos);
		// One column, sized at 50 pixels per item; for example, 8 formations give a 400-pixel
		// grid.
		int rtn = GUILayout.SelectionGrid(id,items,1,GUILayout.Height(items.Length * CELL_HEIGHT));
		
		// id is a ref to one of the static selection fields, so the choice persists for
		// StartBattle.
		if(id != rtn)
		{
			id = rtn;
		}
		
		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();
	}
}
