/*
 * When clicked, clears the "tobe_continue" UI group, but only once its Animation has stopped
 * playing.
 */
using UnityEngine;

public class MapToBeContinued : MonoBehaviour {

	public UIEventListener m_listener;

	// Use this for initialization
	void Start ()
	{
		m_listener.onClick = OnClick;
	}

	private void OnClick(GameObject go)
	{
		if(!GetComponent<Animation>().isPlaying)
		{
			UIManager.ClearGroup("tobe_continue");
		}
	}
}
