using UnityEngine;

/// <summary>
/// The boot scene's connecting/loading indicator: shown with the kind of wait it stands for.
/// </summary>
public class Spinner : SingletonBase<Spinner>
{
	public enum Msg
	{
		Loading,
		Connecting,
	}

	// 表示中の待ちの種類
	public Msg m_msg = Msg.Loading;

	public static void Activate(Msg msg)
	{
		if (Instance != null) {
			Instance.m_msg = msg;
			Instance.gameObject.SetActive(true);
		}
	}

	public static void Deactivate()
	{
		if (Instance != null) {
			Instance.gameObject.SetActive(false);
		}
	}
}
