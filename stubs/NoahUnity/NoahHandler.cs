// Stand-in for NoahHandler (the Noah SDK's scene object): the instance in the scene answers
// Instance; it never connects to the ad service.
using UnityEngine;

public class NoahHandler : MonoBehaviour
{
	public static NoahHandler Instance = null;

	public static bool connected = false;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this) {
			Instance = null;
		}
	}
}
