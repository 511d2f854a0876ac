using UnityEngine;

/// <summary>
/// The header's leader button: the leader is the hero on board the mother ship. The button opens
/// the list of heroes who can board it; the hero tapped there (or the one the intro points at) goes
/// on board through SendSetLeader and the list closes.
/// </summary>
public class UIPlayerLeaderSetButton : MonoBehaviour
{
	[SerializeField] private UIButton m_leader_button;

	private ConnectBase m_connect = new ConnectBase();

	public UIButton GetLeaderButton
	{
		get { return m_leader_button; }
	}

	void Start()
	{
		UIEventListener.Get(m_leader_button.gameObject).onClick = OnLeader;
	}

	/// <summary>
	/// Opens the list of heroes who can board the mother ship; nothing opens without one.
	/// </summary>
	public void OnLeader(GameObject go)
	{
		SvShipAllData mother = GetMotherShip();
		if (mother == null)
		{
			return;
		}
		SeManager.PlaySelect();
		SelectTabMenu menu = SelectTabMenu.CreateTabMenu(gameObject);
		menu.SetOnBoardHeroList(mother.key, part => {
			SendSetLeader(part.m_tab_item_data.personal_id);
			menu.CloseAndDestroy();
		});
	}

	/// <summary>
	/// Puts the player's hero of personal_id on board the mother ship, in the mother ship's sortie
	/// place.
	/// </summary>
	public void SendSetLeader(long personal_id)
	{
		SvShipAllData mother = GetMotherShip();
		if (mother == null)
		{
			return;
		}
		foreach (SvUserHeroData hero in UserDataManager.Heroes.Values)
		{
			// The leader list's items carry the hero's user_hero_id as their personal_id.
			if (hero.user_hero_id == personal_id)
			{
				m_connect.Request(GameSetUserFormationRequest.Create(mother.key.ToString(), hero.user_hero_id.ToString(), mother.sortie_index.ToString(), 0), null);
				return;
			}
		}
	}

	private static SvShipAllData GetMotherShip()
	{
		foreach (SvShipAllData ship in UserDataManager.Ships.Values)
		{
			ClShipData data = DataTableManager.GetData<ClShipData>(ship.ship_id);
			if (data != null && data.ship_type == BTL_SHIP_TYPE.MOTHER)
			{
				return ship;
			}
		}
		return null;
	}
}
