using UnityEngine;

/// <summary>
/// One live instance of T per scene object: Awake registers it as Instance, OnDestroy clears it.
/// Derived classes hook in through OnSingletonAwake/OnSingletonDestroy.
/// </summary>
public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_Instance = null;

	public static T Instance
	{
		get { return s_Instance; }
	}

	protected virtual void Awake()
	{
		s_Instance = this as T;
		OnSingletonAwake();
	}

	protected virtual void OnDestroy()
	{
		if ((object)s_Instance == (object)this) {
			OnSingletonDestroy();
			s_Instance = null;
		}
	}

	protected virtual void OnSingletonAwake()
	{
	}

	protected virtual void OnSingletonDestroy()
	{
	}
}
