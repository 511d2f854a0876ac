using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main object of a friend's home port (scene "sim_friend"), which FriendUtil.VisitFriend opens
/// with the friend's data in UserDataManager: the friend's landmarks and ships stand as SimMain
/// places the player's, with no icons, timers or taps; the top bar's close button goes back to the
/// player's home port, whose scene change takes the player's own data again. AssetBundleManager
/// asks it for the files to load on the way in and, on the way out, for the same files to release.
/// </summary>
public class FriendSimMain : SceneObject
{
	private static FriendSimMain s_friend_sim_main = null;
	private static Dictionary<string, object> s_load_list = new Dictionary<string, object>
	{
		{ "effect", new List<string>( SimMain.LANDMARK_EFFECTS ) },
	};
	private static Dictionary<string, List<string>> s_unload_list = null;

	public SimEffectManager m_effect_manager;
	public SimBuildingManager m_building_manager;
	public FleetSetManager m_fleet_set_manager;

	private bool m_loaded = false;

	/// <summary>The effects over the friend's port (its buildings' work).</summary>
	public SimEffectManager GetEffectManager
	{
		get { return m_effect_manager != null ? m_effect_manager : (m_effect_manager = GetComponentInChildren<SimEffectManager>()); }
	}

	public static FriendSimMain GetFriendSimMain
	{
		get { return s_friend_sim_main; }
	}

	protected override void OnSingletonAwake()
	{
		s_friend_sim_main = this;
	}

	protected override void OnSingletonDestroy()
	{
		s_friend_sim_main = null;
	}

	// SceneManager tells the scene that its tables and asset bundles are done.
	void SendCompleteWait()
	{
		m_loaded = true;
		m_building_manager.Load();
		SimMain.PlaceShips( m_fleet_set_manager );
		FullWindow bar_top = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/common_full_window.prefab", null, "bar_top" ).GetComponent<FullWindow>();
		bar_top.BgVisible = false;
		bar_top.CloseButtonDelegate = OnClicked_Back;
	}

	public override bool IsSceneLoadCompleted()
	{
		return m_loaded;
	}

	// Back to the player's own home port, which asks for the player's data on the way in.
	void OnClicked_Back( GameObject btn )
	{
		SceneManager.ChangeScene( SceneUtil.GetSceneChangeParam( Scene.sim ) );
	}

	/// <summary>
	/// Lists of asset bundle files by category; what is handed out here is what the unload list
	/// gives back.
	/// </summary>
	public static Dictionary<string, object> GetAssetBundleLoadList()
	{
		s_unload_list = new Dictionary<string, List<string>>();
		foreach (var pair in s_load_list) {
			var list = pair.Value as List<string>;
			if (list != null) {
				s_unload_list[pair.Key] = new List<string>(list);
			}
		}
		return s_load_list;
	}

	public static Dictionary<string, List<string>> GetAssetBundleUnloadList()
	{
		return s_unload_list ?? new Dictionary<string, List<string>>();
	}

	public static void DisposeAssetBundleList()
	{
		s_unload_list = null;
	}
}
