using UnityEngine;

/// <summary>
/// The icon of one piece of a ship's equipment: a base object or the cannon of the ship's level
/// (ClShipLevelData), or the object set in one of the ship's equipment slots (objdata).
/// </summary>
public class ShipObjIcon : IconBase
{
	[SerializeField]
	private UILabel m_level_label;

	public int m_obj_id;
	public int m_level;
	public int m_slot;
	public int m_ship_id;
	public int m_ship_level;

	public bool IsCannon { get; private set; }

	public override IconType IconType
	{
		get { return IconType.Obj; }
	}

	public static ShipObjIcon Create()
	{
		return (ShipObjIcon)IconBase.Create(IconType.Obj);
	}

	/// <summary>
	/// The object set in the ship's slot index; an empty slot keeps obj id 0.
	/// </summary>
	public void SetShipObj(SvShipAllData ship, int index, bool is_button)
	{
		SetButtonStyle(is_button);
		m_ship_id = ship.ship_id;
		m_ship_level = ship.level;
		SetShipObj(0, 0, index);
		if (ship.objdata == null) {
			return;
		}
		foreach (SvShipObjectOne one in ship.objdata) {
			if (one.index == index) {
				SetShipObj(one.obj_id, one.level, index);
				break;
			}
		}
	}

	public void SetShipObj(int obj_id, int level, int slot)
	{
		IsCannon = false;
		m_obj_id = obj_id;
		m_level = level;
		m_slot = slot;
		SetLevelLabel();
	}

	public void SetBaseObj(int obj_id, int level, int slot, int ship_id, int ship_level, bool is_button = true)
	{
		SetButtonStyle(is_button);
		m_ship_id = ship_id;
		m_ship_level = ship_level;
		SetShipObj(obj_id, level, slot);
	}

	/// <summary>
	/// The first cannon of the ship's level; it grows with the ship, so its level is the ship's.
	/// </summary>
	public void SetCannon(int ship_id, int ship_level, bool is_button = true)
	{
		SetButtonStyle(is_button);
		m_ship_id = ship_id;
		m_ship_level = ship_level;
		int cannon_id = 0;
		ClShipLevelData level_data = DataTableManager.GetLevelData<ClShipLevelData>(ship_id, ship_level);
		if (level_data != null && level_data.cannon != null) {
			cannon_id = System.Array.Find(level_data.cannon, id => id > 0);
		}
		SetShipObj(cannon_id, ship_level, -1);
		IsCannon = true;
	}

	public string GetTitle()
	{
		return ShipObjectUtil.GetObjName(m_obj_id);
	}

	public string GetFlavor()
	{
		ClShipObjectData data = DataTableManager.GetData<ClShipObjectData>(m_obj_id);
		return (data != null) ? DataTableManager.GetText(data.obj_caption_uid) : string.Empty;
	}

	/// <summary>
	/// The level, and the HP and attack of the object at that level.
	/// </summary>
	public string GetParam()
	{
		string text = string.Format(Localization.Get("SHIP_OBJ_LEVEL"), m_level);
		SvShipObjectLevelData data = BaseDataManager.GetSvShipObjectLevelData(m_obj_id, m_level);
		if (data != null) {
			text += "\n" + Localization.Get("SHIP_OBJ_HP") + ":" + data.hp + " " + Localization.Get("SHIP_OBJ_ATK") + ":" + data.atk;
		}
		return text;
	}

	private void SetLevelLabel()
	{
		if (m_level_label != null) {
			m_level_label.gameObject.SetActive(m_obj_id > 0);
			m_level_label.text = string.Format(Localization.Get("COMMON_ICON_LEVEL"), m_level);
		}
	}
}
