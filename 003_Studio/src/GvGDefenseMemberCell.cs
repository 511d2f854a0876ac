/*
 * Shows one guild member's defense deck: the member's name and one ship icon per deck entry. Each
 * icon goes into the placeholder slot at the same position, and that slot is activated only when a
 * ship fills it.
 */
using UnityEngine;
public class GvGDefenseMemberCell : MonoBehaviour
{
	[SerializeField] protected UILabel m_member_name;
	[SerializeField] protected UIGrid m_icon_grid;
	[SerializeField] protected UIPanel m_ui_panel;
	[SerializeField] protected GameObject[] m_ship_icons;

	public void SetUp(SvShipAllData[] member_deck, string member_name, GvGDefenseSettingWindow window)
	{
		if(member_deck != null)
		{
			for(int i = 0; i < member_deck.Length; i++)
			{
				// Entries past the last slot are dropped, and null entries leave their slot as it
				// was.
				if(i >= m_ship_icons.Length) break;
				var data = member_deck[i];
				if(data == null) continue;
				var icon = ShipIcon.Create();
				icon.SetShip(data, false);
				icon.SetHeroIcon(data);
				var myTra = icon.transform;
				var parentTra = m_ship_icons[i].transform;
				m_ship_icons[i].SetActive(true);
				myTra.parent = parentTra;
				myTra.localPosition = Vector3.zero;
				myTra.localRotation = Quaternion.identity;
				myTra.localScale = Vector3.one;
			}
		}
		m_member_name.text = member_name;
	}
}
