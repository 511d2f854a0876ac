using UnityEngine;

/// <summary>
/// The player's header (name and parameters) of the home port: shown in the home scene only, hidden
/// on every other scene change and when the player leaves to visit a friend's port.
/// </summary>
public partial class UIPlayerParameter : SingletonBase<UIPlayerParameter>
{
	private const string SHOW_SCENE = "sim";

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
		SetActive(scene == SHOW_SCENE);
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
