/*
 * Shows and moves the player's mother ship on the map. GetAssetsPath must run first: it finds the
 * user's mother ship and fills the static model, level-data and wake-effect paths that Load then
 * uses to build the model, its materials and two wake effects. MoveToHub chooses a course between
 * hubs and a direction. Exec, called each frame, advances along that Bezier course until an end is
 * reached, then fires the stored callback. MoveEffect swaps between the stopped and moving wake
 * animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapShip
{
	/// <summary>
	/// Default number of seconds to travel one course.
	/// </summary>
	private const float		MOVING_TIME = 5f;
	private CModelBase		m_ship_model;
	private GameObject 		m_root;
	private GameObject 		m_wave_stop;
	private GameObject 		m_wave_move;
	private Animation		m_wave_stop_animation;
	private Animation		m_wave_move_animation;

	private static string	m_model_path;
	private static ClShipLevelData	m_cl_ship_level_data;
	private static ClShipData		m_cl_ship_data;
	private static string	m_wave_stop_path;
	private static string	m_wave_move_path;


	private float			m_moving_time;
	private	bool			m_moving;
	private	MapCourse		m_moving_course;
	/// <summary>
	/// Position along the current course, from 0 to 1. It is kept when the same course is chosen
	/// again, so an interrupted or reversed move continues from where the ship is.
	/// </summary>
	private float			m_moving_rate;
	/// <summary>
	/// 1 moves from the course start to its end; -1 moves the reverse way.
	/// </summary>
	private	float			m_moving_direction;
	private Transform		m_parent;
	private int				m_current_area_id;
	/// <summary>
	/// 0 means no known hub in the current area.
	/// </summary>
	private int				m_current_hub_id;
	private	Action			m_moving_done_callback;

	

	//
	// イベント
	//
	public void Exec()
	{

		if( m_moving )
		{

			// 始点を取得
			Vector2 start = m_moving_course.m_start_v;
			
			// 制御点を取得
			Vector2 control = m_moving_course.m_control_v;
			
			// 終点を取得
			Vector2 end = m_moving_course.m_end_v;
			
			// 一定時間で座標を移動
			m_moving_rate		+= Time.deltaTime / m_moving_time * m_moving_direction;

			// The rate changes by deltaTime / m_moving_time each frame; with 5 seconds and 0.02 s
			// frames that is 0.004 per frame. It is clamped at 1 going forward or at 0 going back,
			// where movement stops and the callback runs.
			if( m_moving_direction > 0f )
			{
				if( m_moving_rate >= 1.0f ) 
				{
					m_moving_rate		= 1.0f;
					m_moving			= false;
					this.MoveEffect( false );
					if( m_moving_done_callback != null )
					{
						m_moving_done_callback();
					}
				}
			}
			else
			{
				if( m_moving_rate <= 0f )
				{
					m_moving_rate		= 0f;
					m_moving			= false;
					this.MoveEffect( false );
					if( m_moving_done_callback != null )
					{
						m_moving_done_callback();
					}
				}
			}
			
			Vector2 position	= BezierLine.BezierCurve( m_moving_rate, start, control, end );
			
			// Course coordinates are 2D and are scaled by 320 into the parent's local x/z plane.
			Vector3 position3d	= new Vector3( position.x * 320f, 0f, position.y * 320f );
			
			this.SetPosition( position3d, m_parent );
		
		}

	}

	//
	// キャラロード
	//
	public void Load()
	{

		// Root that holds the model and both wake effects; SetPosition moves and turns this
		// object.
		m_root = new GameObject( "m_ship_root" );

		m_ship_model = new CModelBase();

		m_ship_model.Load( m_model_path, m_root.transform );

		this.SetMaterial();

		// wave エフェクトのロード
		m_wave_stop		 				= this.LoadWave( m_wave_stop_path );
		m_wave_stop_animation			= m_wave_stop.GetComponent<Animation>();

		m_wave_move		 				= this.LoadWave( m_wave_move_path );
		m_wave_move_animation			= m_wave_move.GetComponent<Animation>();

		// マップエフェクトの広域最前列に数えられると思うので、RenderQueueを3600に。;
		this.SetRenderQueue( m_ship_model.m_mdl, 3600 );

		// Starts in the stopped wake state.
		this.MoveEffect( false );

	}

	private void SetMaterial()
	{
		// Collects up to three mast nodes by exact name, and the last node whose name contains the
		// flag name, including inactive nodes, for the material switcher.
		Transform[] mast_list			= new Transform[3];
		Transform flag					= null;

		Transform[] th_all				= m_ship_model.m_mdl.GetComponentsInChildren<Transform>(true);

		foreach( Transform th in th_all )
		{
			for( int i = 0; i < 3; i++ )
			{
				if( th.name == BtlFunc.s_btl_mast_node_name[ i ] ){ mast_list[ i ] = th; break; }
			}
			if( th.name.IndexOf( BtlFunc.s_btl_flag ) > -1 ){ flag = th; }
		}

		ShipMaterialSwitcher msw	= m_ship_model.m_mdl.AddComponent<ShipMaterialSwitcherForMother>();
		msw.Load( m_cl_ship_level_data.base_mdl, PLAYER_TYPE.PLAYER );
		
		msw.ChangeMaterial( false, th_all, mast_list, flag );
	}
	
	/// <summary>
	/// true plays the stop wake's fade forward and the moving wake's fade backward from its end;
	/// false does the reverse. Both animations play on every call.
	/// </summary>
	public void MoveEffect( bool move )
	{
		if( move )
		{
			m_wave_stop_animation[ "eff_shipwake_fade" ].speed			= 1f;
			m_wave_stop_animation[ "eff_shipwake_fade" ].normalizedTime	= 0f;

			m_wave_move_animation[ "eff_shipwake_fade" ].speed			= -1f;
			m_wave_move_animation[ "eff_shipwake_fade" ].normalizedTime	= 1f;
		}
		else
		{
			m_wave_stop_animation[ "eff_shipwake_fade" ].speed			= -1f;
			m_wave_stop_animation[ "eff_shipwake_fade" ].normalizedTime	= 1f;

			m_wave_move_animation[ "eff_shipwake_fade" ].speed			= 1f;
			m_wave_move_animation[ "eff_shipwake_fade" ].normalizedTime	= 0f;

		}

		m_wave_stop_animation.Play();
		m_wave_move_animation.Play();
	}

	private void SetRenderQueue( GameObject go, int render_queue )
	{
		// The instance materials of every child renderer get the same queue.
		foreach( Renderer ren in go.transform.GetComponentsInChildren<Renderer>() ){
			foreach( Material mat in ren.materials ){ mat.renderQueue = render_queue; }
		}
	}

	private GameObject LoadWave( string path )
	{
		UnityEngine.Object original = ResourceLoader.Load( path );
		
		GameObject wave			= SceneManager.Instantiate( original ) as GameObject;
		Transform wave_tf		= wave.transform;
		wave_tf.parent			= m_root.transform;
		wave_tf.localPosition	= Vector3.zero;
		wave_tf.localRotation	= Quaternion.identity;
		wave_tf.localScale		= Vector3.one;
		
		return wave;
	}

	private void SetPosition( Vector3 pos, Transform parent )
	{

		m_root.transform.parent			= parent;
		m_root.transform.localEulerAngles = new Vector3( 0f, 180f, 0f );
		m_root.transform.localScale		= Vector3.one * 2.5f;

		// The heading is taken from the old local position to the new one before moving, so the
		// ship faces its direction of travel. Because 90 is subtracted from the atan2 angle,
		// moving toward +x gives 0 degrees.
		float vx		= pos.x - m_root.transform.localPosition.x;
		float vy		= pos.z - m_root.transform.localPosition.z;
		float rad		= Mathf.Atan2( vx, vy );
		float deg		= rad * Mathf.Rad2Deg;
		
		m_root.transform.localEulerAngles	= new Vector3( 0f, deg - 90f, 0f );

		m_root.transform.localPosition	= pos;
	}

	// 海域IDを指定することで、2つ先のPortまで補間する。
	public void MoveToHub( MapArea area, MapArea area_before, int hub_id, 
						   Transform parent, Transform parent_before, 
						   bool immediate = false, Action callback = null, float moving_time = MOVING_TIME )
	{

		m_moving_time		= moving_time;
		
		// Already at the requested hub of this area: the callback runs at once and nothing moves.
		if( area.GetId() == m_current_area_id && m_current_hub_id == hub_id )
		{
			if( callback != null )
			{
				callback();
			}
			return;
		}

		// 海域が違うのに、自分の場所は同じならば、自分の場所は 0とする。
		if( area.GetId() != m_current_area_id ){ m_current_hub_id = 0; }

		//今回移動するHubの海域内IDを取得
		int end_hub_index = area.GetHubIndexFromID( hub_id );
		// Hub index 0 is used as the start when the current hub is unknown or the area has
		// changed.
		int start_hub_index = 0;

		//自機が今いるHubも海域内IDで取得をしておく
		if( m_current_hub_id != 0 ) 
		{
			start_hub_index		= area.GetHubIndexFromID( m_current_hub_id );
		}

		// 現在地の登録
		m_current_area_id		= area.GetId();
		m_current_hub_id		= hub_id;

		//移動する場合
		if( !immediate )
		{
			
			// 親の登録
			m_parent					= parent;	
			
			// 移動終了時のコールバック登録
			m_moving_done_callback		= callback;								
			
			// 移動フラグ
			m_moving			= true;

			// 移動直前
			this.MoveEffect( true );
			
			// 移動方向に応じて変える！
			//前の海域と今の海域の同じHubの場所に昨日していて、なおかつちゃんと今の海域に存在すれば、moveにセットする
			foreach( MapCourse course in area.GetCourses() )
			{				
				//特定の方向にだけ１個ずつ所属するHubもあるので、ダブルチェック
				if( course.m_end == end_hub_index && course.m_start == start_hub_index )
				{	//順移動					
					// Only an active course joining exactly the start and end hubs is used. The
					// rate restarts at 0 only if this is a different course.
					if( course.GetActive() )
					{
						if( m_moving_course != course )
						{
							m_moving_rate = 0f;
						}
						
						m_moving_direction		= 1f;
						m_moving_course			= course;
						return;
					}
				}
				else
				if( course.m_start == end_hub_index && course.m_end == start_hub_index )
				{	//逆移動					
					// Reverse travel along the same course starts from rate 1 and counts down.
					if( course.GetActive() )
					{
						if( m_moving_course != course )
						{
							m_moving_rate = 1f;
						}
						
						m_moving_direction		= -1f;
						m_moving_course			= course;
						return;
					}
				}
			}
			//全コースの中の一つがアクティブで移動可能か確認する
			foreach( MapCourse course in area.GetCourses() )
			{	
				// The second pass skips the terminate course and takes any active course that
				// touches the target hub, whatever the start hub.
				if( course == area.GetTerminateCourse() )
				{
					continue;
				}

				if( course.m_start == end_hub_index )
				{	//逆移動
					if( course.GetActive() )
					{
						if( m_moving_course != course )
						{
							m_moving_rate = 1f;
						}
						
						m_moving_direction		= -1f;
						m_moving_course			= course;
						return;
					}
				}
				else
				if( course.m_end == end_hub_index )
				{	//順移動
					if( course.GetActive() )
					{
						if( m_moving_course != course )
						{
							m_moving_rate = 0f;
						}						
						m_moving_direction		= 1f;
						m_moving_course			= course;
						return;
					}
				}
			}
			
			//Toアクティブがみつからなかったが、海域移動中のパターンを調べる
			if( area_before != null )
			{
				// No usable course in this area. If area_before is given, the ship runs that
				// area's terminate course forward from its start under parent_before.
				m_moving_rate			= 0f;
				m_moving_direction		= 1f;
				m_moving_course			= area_before.GetTerminateCourse();
				m_parent				= parent_before;
				return;
			}
			else
			{	
				// Otherwise movement stops, and the ship is placed directly on the target hub
				// below, as with an immediate move.
				this.MoveEffect( false );
				m_moving		= false;
			}
		}
		
		//移動できないので、Hubの位置にいる
		this.SetPosition( area.GetHub( end_hub_index ).m_gameobject_3d.transform.localPosition, parent );
		return;
	}

	public Vector3 GetPosition( bool world )
	{
		if( world )
		{
			return m_root.transform.position;
		}
		else
		{
			return m_root.transform.localPosition;
		}
	}

	private static string GetEffectPath( string name )
	{
		return BtlDef.PTC_PATH + name + ".prefab";
	}

	// Asset事前読み込み一覧を作成
	public static List<string> GetAssetsPath()
	{

		List<string> path_list					= new List<string>();


		// 母艦を表示する
		SvShipAllData ms_ship					= null;

		// Takes the first user ship whose table type is mother ship; the loop also leaves
		// m_cl_ship_data on the last ship it checked.
		foreach( SvShipAllData ship in UserDataManager.Ships.Values )
		{
			m_cl_ship_data						= DataTableManager.GetData<ClShipData>( ship.ship_id );

			if( (int)m_cl_ship_data.ship_type == (int)StructDef.eShipType.MOTHER_SHIP )
			{
				ms_ship							= ship;
				break;
			}
		}

		// Without a mother ship, null is returned and the static paths that Load uses are not
		// filled.
		if( ms_ship == null )
		{
			return null;
		}

		m_cl_ship_level_data					= DataTableManager.GetLevelData<ClShipLevelData>( ms_ship.ship_id, ms_ship.level );


		// The level is clamped to 1..SHIP_LEVEL_MAX for the model path, while the level data above
		// is looked up with the unclamped level.
		int ship_lv								= Mathf.Clamp( ms_ship.level, 1, SimDef.SHIP_LEVEL_MAX );
		m_model_path							= SimShip.GetModelPath( ms_ship.ship_id, ship_lv );
		path_list.Add( m_model_path );
		path_list.AddRange( ShipMaterialSwitcher.GetMaterialPath( ms_ship, PLAYER_TYPE.PLAYER )  );

		m_wave_stop_path						= GetEffectPath( "eff_shipwake01_map" );
		m_wave_move_path						= GetEffectPath( "eff_shipwake_map" );
		path_list.Add( m_wave_stop_path );
		path_list.Add( m_wave_move_path );

		return path_list;
	}
}
