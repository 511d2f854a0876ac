using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home port scene ("sim"): it places the buildings and ships from the player's data, runs
/// them frame by frame, and leaves for the other scenes through ChangeSceneFromSim, which first
/// keeps what the home port shows (the camera) and sends the resources collected so far.
/// </summary>
public partial class SimMain : SceneObject
{
	static SimMain s_sim_main = null;

	// What the home port shows when it is left, kept for the next time it opens.
	static bool s_has_view = false;
	static Vector3 s_camera_position;
	static float s_camera_size;

	// The asset bundles the home port loads and those it unloads when it is left, by category.
	static Dictionary<string, object> s_assetbundle_load_list = new Dictionary<string, object>();
	static Dictionary<string, List<string>> s_assetbundle_unload_list = new Dictionary<string, List<string>>();

	public SimIconManager m_icon_manager;
	public SimCamera m_camera;
	public SimEffectManager m_effect_manager;
	public SimCommunication m_sim_com = new SimCommunication();

	SIM_SEQ m_seq = SIM_SEQ.NONE;
	bool m_wait_completed = false;
	bool m_insertion_asked = false;

	public static SimMain GetSimMain()
	{
		return s_sim_main;
	}

	public SimIconManager GetIconManager
	{
		get { return m_icon_manager; }
	}

	public SimCamera GetCamera
	{
		get { return m_camera; }
	}

	public SimEffectManager GetEffectManager
	{
		get { return m_effect_manager; }
	}

	public SIM_SEQ CrntSequence
	{
		get { return m_seq; }
	}

	/// <summary>The landmarks' tap effects (SimBuilding.SetTapEffect), from the download: a friend's port loads them too.</summary>
	public static readonly string[] LANDMARK_EFFECTS = { "Assets/Download/Prefabs/Effects/eff_collect_coin_homeport.prefab",
	                                                     "Assets/Download/Prefabs/Effects/eff_collect_food_homeport.prefab" };

	/// <summary>
	/// What AssetBundleManager loads on the way into the home port: the landmarks' tap effects.
	/// </summary>
	public static Dictionary<string, object> GetAssetBundleLoadList()
	{
		foreach ( string path in LANDMARK_EFFECTS )
		{
			AddAssetBundle( "effect", path );
		}
		return s_assetbundle_load_list;
	}

	public static Dictionary<string, List<string>> GetAssetBundleUnloadList()
	{
		return s_assetbundle_unload_list;
	}

	public static void DisposeAssetBundleList()
	{
		s_assetbundle_load_list.Clear();
		s_assetbundle_unload_list.Clear();
	}

	/// <summary>
	/// Names an asset bundle that the home port loads; it is unloaded again when the home port is
	/// left.
	/// </summary>
	public static void AddAssetBundle( string category, string path )
	{
		object list;
		if ( !s_assetbundle_load_list.TryGetValue( category, out list ) )
		{
			list = new List<string>();
			s_assetbundle_load_list.Add( category, list );
			s_assetbundle_unload_list.Add( category, (List<string>)list );
		}
		if ( !( (List<string>)list ).Contains( path ) )
		{
			( (List<string>)list ).Add( path );
		}
	}

	public static void ChangeSceneFromSim( ChangeSceneParam param )
	{
		ChangeSceneFromSim( param.scene, param.type, param.user_data, param.stack, param.use_loading,
		                    param.fadein, param.fadeout, param.assetbundle, param.args );
	}

	/// <summary>
	/// Leaves the home port: the view and the resources collected are kept first, then the scene
	/// is changed as SceneManager.ChangeScene does.
	/// </summary>
	public static void ChangeSceneFromSim( string scene, SceneManager.Type type = SceneManager.Type.Object,
	                                       bool user_data = false, bool stack = true, bool use_loading = false,
	                                       bool fadein = true, bool fadeout = true, bool assetbundle = true,
	                                       params KeyValuePair<string, object>[] args )
	{
		SimMain sim = s_sim_main;
		if ( sim != null )
		{
			sim.SaveView();
			sim.m_sim_com.CollectResources();
		}
		SceneManager.ChangeScene( scene, type, user_data, stack, use_loading, fadein, fadeout, assetbundle, args );
	}

	protected override void OnSingletonAwake()
	{
		s_sim_main = this;
		SimGround.GetGround();
		m_icon_manager = Find( m_icon_manager );
		m_camera = Find( m_camera );
		m_effect_manager = Find( m_effect_manager );
	}

	T Find<T>( T given ) where T : Component
	{
		if ( given != null )
		{
			return given;
		}
		T found = GetComponentInChildren<T>();
		return found != null ? found : gameObject.AddComponent<T>();
	}

	// SceneManager tells the scene that its requests (the user data asked for on the way in),
	// tables and asset bundles are done.
	void SendCompleteWait()
	{
		m_wait_completed = true;
	}

	void Start()
	{
		m_seq = SIM_SEQ.LOAD_TBL;
	}

	void Update()
	{
		switch ( m_seq )
		{
		case SIM_SEQ.LOAD_TBL:
			if ( m_wait_completed && UserDataManager.IsReady )
			{
				m_seq = SIM_SEQ.LOAD;
			}
			break;
		case SIM_SEQ.LOAD:
			LoadUI();
			LoadBuildings();
			LoadFleet();
			// The home port's touches that hit no widget go to its camera.
			UICamera.fallThrough = m_camera.gameObject;
			// The home port's in-game tutorial once its parts are loaded (the first of TutorialManager's list whose condition holds), before its insertion dialogs, as the guild's top page asks for its own.
			TutorialManager.RequestIngameTutorial_SIM();
			m_seq = SIM_SEQ.INIT;
			break;
		case SIM_SEQ.INIT:
			RestoreView();
			m_seq = SIM_SEQ.PLAY;
			break;
		case SIM_SEQ.PLAY:
			// The home port's insertion dialogs, as the guild's top page asks for its own; held back while a tutorial runs.
			if ( !m_insertion_asked && !TutorialManager.IsTutorial )
			{
				m_insertion_asked = true;
				SingletonBase<DialogInsertionManager>.Instance.EvalInsertion( InsertionPlaceDef.AGITO, InsertionDialogType.TodaysNews, InsertionDialogType.LoginBonus,
					InsertionDialogType.ComebackLoginBonus, InsertionDialogType.HelpedInfo, InsertionDialogType.LeagueResult_PvP, InsertionDialogType.LeagueResult_GA,
					InsertionDialogType.RentalInfo, InsertionDialogType.LoginDrama );
			}
			ExecBuildings();
			break;
		}
	}

	/// <summary>The home port is ready once its parts are loaded and it plays.</summary>
	public override bool IsSceneLoadCompleted()
	{
		return m_seq == SIM_SEQ.PLAY;
	}

	protected override void OnSingletonDestroy()
	{
		if ( s_sim_main == this )
		{
			s_sim_main = null;
		}
	}

	// The parts of the home port, each in its own file: the screens (SimMain.UI.cs), the
	// buildings (SimMain.Buildings.cs) and the ships (SimMain.Fleet.cs).
	partial void LoadUI();
	partial void LoadBuildings();
	partial void LoadFleet();
	partial void ExecBuildings();

	void SaveView()
	{
		if ( m_camera == null || m_camera.m_camera == null )
		{
			return;
		}
		s_has_view = true;
		s_camera_position = m_camera.transform.position;
		s_camera_size = m_camera.m_camera.orthographicSize;
	}

	void RestoreView()
	{
		if ( !s_has_view || m_camera == null )
		{
			return;
		}
		m_camera.SetPosition( s_camera_position );
		if ( m_camera.m_camera != null )
		{
			m_camera.m_camera.orthographicSize = s_camera_size;
		}
	}
}
