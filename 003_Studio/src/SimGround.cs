using UnityEngine;

/// <summary>
/// The home port's ground: the sim objects are built under it and kept over the scene changes to
/// the shops and the gacha, so that the home port comes back as it was left. A sub-scene that
/// cannot keep it (no asset cache, a reboot) drops it, and the next home port builds it anew.
/// </summary>
public class SimGround : MonoBehaviour
{
	static SimGround s_instance;

	public static SimGround Instance
	{
		get { return s_instance; }
	}

	void Awake()
	{
		s_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	/// <summary>
	/// The ground is kept no longer: it goes, with the sim objects still under it.
	/// </summary>
	public static void EnableDestoryWhenChangeScene()
	{
		if (s_instance != null)
		{
			Destroy(s_instance.gameObject);
			s_instance = null;
		}
	}

	/// <summary>
	/// The sim objects are let go of the ground, so that they go with the scene.
	/// </summary>
	public static void UnmanageObject()
	{
		if (s_instance != null)
		{
			s_instance.transform.DetachChildren();
		}
	}
}
