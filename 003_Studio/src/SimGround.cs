using UnityEngine;

/// <summary>
/// The home port's ground: the sea under the buildings and ships. It outlives the scene changes
/// so that the home port opens again at once, until a scene that cannot keep it (no asset cache,
/// a reboot) asks it to go with the next change, or the objects are let go before a heavy scene.
/// </summary>
public class SimGround : MonoBehaviour
{
	static SimGround s_ground = null;
	static bool s_destroy_when_change_scene = false;

	/// <summary>
	/// The ground the home port stands on, made when there is none.
	/// </summary>
	public static SimGround GetGround()
	{
		if ( s_ground == null )
		{
			GameObject obj = new GameObject( "sim_ground" );
			DontDestroyOnLoad( obj );
			s_ground = obj.AddComponent<SimGround>();
		}
		s_destroy_when_change_scene = false;
		return s_ground;
	}

	/// <summary>
	/// Lets go of the ground and what stands on it now.
	/// </summary>
	public static void UnmanageObject()
	{
		if ( s_ground != null )
		{
			Destroy( s_ground.gameObject );
			s_ground = null;
		}
		s_destroy_when_change_scene = false;
	}

	/// <summary>
	/// The ground goes with the next scene change instead of being kept.
	/// </summary>
	public static void EnableDestoryWhenChangeScene()
	{
		s_destroy_when_change_scene = true;
	}

	void Update()
	{
		// Kept while the home port is open; gone at the change after it was asked to go.
		if ( s_destroy_when_change_scene && SimMain.GetSimMain() == null )
		{
			UnmanageObject();
		}
	}

	void OnDestroy()
	{
		if ( s_ground == this )
		{
			s_ground = null;
		}
	}
}
