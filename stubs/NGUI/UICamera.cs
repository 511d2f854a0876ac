// Stand-in for NGUI's UICamera (NGUI widget kit): the event sender. Nothing is touched on screen; Notify delivers an event (e.g. "OnClick") to a game object as a touch would.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static List<UICamera> list = new List<UICamera>();

	/// <summary>Receives the events that hit no widget.</summary>
	public static GameObject fallThrough;

	/// <summary>Where on the screen the last touch was (set by whoever delivers one).</summary>
	public static Vector2 lastTouchPosition;

	/// <summary>The camera of the first UI camera in the scene.</summary>
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in list)
				if (c != null) return c.GetComponent<Camera>();
			return null;
		}
	}

	protected void Awake() { list.Add(this); }

	protected void OnDestroy() { list.Remove(this); }

	/// <summary>Sends the event to the game object; with no object, to fallThrough.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) go = fallThrough;
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
