using UnityEngine;

/// <summary>
/// The touch info window of a crew icon: the crew's name and the bonuses it gives.
/// </summary>
public class UIResultGetCrewWindow : TouchInfoFrameBase
{
	[SerializeField]
	protected UILabel m_name;
	[SerializeField]
	protected UILabel m_bonus;

	/// <summary>
	/// Made hidden and unmanaged; the caller shows it through Open.
	/// </summary>
	public static UIResultGetCrewWindow Create()
	{
		GameObject go = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Common/result_get_crew_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		UIManager.Unmanage(go);
		UIResultGetCrewWindow instance = go.GetComponent<UIResultGetCrewWindow>();
		go.SetActive(false);
		return instance;
	}

	public override void Open(IconBase target_icon)
	{
		SvUserCrewData crew = ((CrewIcon)target_icon).UserData;
		if (crew == null) {
			return;
		}
		m_name.text = ItemUtil.GetItemName(ItemDef.CREW, crew.crew_id);
		m_bonus.text = CrewUtil.GetCrewBonusStr(crew.user_crew_id);
	}

	public override void Close()
	{
		gameObject.SetActive(false);
	}
}
