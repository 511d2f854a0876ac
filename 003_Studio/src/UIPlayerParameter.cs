using UnityEngine;

/// <summary>
/// The player's header (name and parameters): shown in the home port and on the sea chart (where the
/// intro's game summary rings its leader button), hidden on every other scene change and when the
/// player leaves to visit a friend's port.
/// </summary>
public partial class UIPlayerParameter : SingletonBase<UIPlayerParameter>
{
	private static readonly string[] SHOW_SCENES = { "sim", "map" };

	public UILabel m_name;

	protected override void OnSingletonAwake()
	{
		SetName();
	}

	/// <summary>
	/// Called on each scene change with the scene that comes next.
	/// </summary>
	public static void SetActivePlayerParameter(string scene)
	{
		SetActive(System.Array.IndexOf(SHOW_SCENES, scene) >= 0);
	}

	public static void SetActive(bool active)
	{
		if (Instance != null) {
			Instance.gameObject.SetActive(active);
		}
	}

	public void SetName()
	{
		if (m_name != null && UserDataManager.Param != null) {
			m_name.text = UserDataManager.Param.name;
		}
	}
}
