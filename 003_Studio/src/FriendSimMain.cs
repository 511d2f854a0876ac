using System.Collections.Generic;

/// <summary>
/// The main object of a friend's home port (scene "sim_friend"). AssetBundleManager asks it for
/// the files to load on the way in and, on the way out, for the same files to release.
/// </summary>
public class FriendSimMain : SceneObject
{
	private static FriendSimMain s_friend_sim_main = null;
	private static Dictionary<string, object> s_load_list = new Dictionary<string, object>();
	private static Dictionary<string, List<string>> s_unload_list = null;

	public SimEffectManager m_effect_manager;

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
