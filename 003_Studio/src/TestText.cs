using UnityEngine;

/// <summary>
/// Empty component; Start and Update do no work.
/// </summary>
public class TestText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
