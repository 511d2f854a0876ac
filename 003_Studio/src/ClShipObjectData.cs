/// <summary>
/// A ship object (master table row): its kind, facility, weapon and texts.
/// </summary>
public class ClShipObjectData
{
	public DataTableKey key;

	public string obj_name;
	public int obj_caption_uid;
	public SHIP_OBJ_TYPE ship_obj_type;
	public SHIP_OBJ_FACILITY ship_obj_facility;
	public int weapon_id;						// ShipObjectWeaponData のID
	public RECOVER_DATA recover_data = RECOVER_DATA.NONE;	// a row that names none holds nothing to recover
	public int[] psv_skill_weapon_id;			// パッシブスキルで撃つ ShipObjectWeaponData のID
}
