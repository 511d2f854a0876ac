using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boot scene's object that outlives scene changes: it holds the sound objects (child
/// "sound") and the stack of objects that take the Android back key (message SendMessageBack),
/// the last pushed first, while no fade or dialog has locked it. The host has no back key.
/// </summary>
public class StaticManager : SingletonBase<StaticManager>
{
	static List<GameObject> s_stack = new List<GameObject>();
	static int s_back_key_lock = 0;

	// メモリワーニングを受けたかどうか
	public static bool LowMemoryWarning = false;

	public static void Push(GameObject go)
	{
		if (go == null) {
			return;
		}
		s_stack.Remove(go);
		s_stack.Add(go);
	}

	public static void Pop(GameObject go)
	{
		s_stack.Remove(go);
	}

	public static void LockBackKey()
	{
		s_back_key_lock++;
	}

	public static void UnlockBackKey()
	{
		if (s_back_key_lock > 0) {
			s_back_key_lock--;
		}
	}

	protected override void OnSingletonAwake()
	{
		if (transform.FindChild("sound") == null) {
			new GameObject("sound").transform.parent = transform;
		}
	}
}
