using UnityEngine;

/// <summary>
/// The item info window showing one crew member (a swabbie): its icon, name and status.
/// </summary>
public class CrewInfoWindow : ItemInfoWindow
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Common/crew_info_window.prefab";

	/// <summary>
	/// Made closed, with its answer button; SetCrew fills it.
	/// </summary>
	public static CrewInfoWindow Create()
	{
		Object content = ResourceLoader.Load(PREFAB_PATH);
		GameObject instance = (GameObject)Object.Instantiate(content);
		var window = instance.GetComponent<CrewInfoWindow>();
		window.m_open_default = false;
		window = WindowBase.Create<CrewInfoWindow>(instance, UIManager.GetAnchorTransform(PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center));
		window.SetButtonVisible(true);
		return window;
	}

	public void SetCrew(SvUserCrewData crew)
	{
		SetItem(ItemDef.CREW, crew.crew_id, 1, true);
		m_name.text = crew.name;
		m_explanation.SetTagText(HeroUtil.GetHeroLvText(crew.level) + "\n" + HeroUtil.GetHeroHpText(crew.hp) + "\n" + HeroUtil.GetHeroAtkText(crew.atk));
	}
}
