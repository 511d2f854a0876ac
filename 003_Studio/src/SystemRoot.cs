using UnityEngine;

/// <summary>
/// Root of the boot scene; its child "sound" holds the sound objects made before the
/// StaticManager is ready.
/// </summary>
public class SystemRoot : SingletonBase<SystemRoot>
{
	protected override void OnSingletonAwake()
	{
		if (transform.FindChild("sound") == null) {
			new GameObject("sound").transform.parent = transform;
		}
	}
}
