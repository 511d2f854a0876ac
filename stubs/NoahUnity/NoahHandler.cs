// Stand-in for NoahHandler (the Noah SDK's scene object): the instance in the scene answers
// Instance and counts as connected once started; there is no ad service behind it.
using UnityEngine;

public class NoahHandler : MonoBehaviour
{
	public static NoahHandler Instance = null;

	public static bool connected = false;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		connected = true;
	}

	void OnDestroy()
	{
		if (Instance == this) {
			Instance = null;
		}
	}
}
