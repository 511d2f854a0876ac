/// <summary>
/// A ship object's weapon that a hero's passive skill fires (ClShipObjectData.psv_skill_weapon_id).
/// </summary>
public class ShipObjectWeaponSkillPsv : ShipObjectWeaponSkill
{
	public ShipObject m_ship_obj;

	public ShipObjectWeaponSkillPsv(ShipObject ship_obj, ShipObjectWeaponData wepn_data) : base(ship_obj.m_owner, wepn_data)
	{
		m_ship_obj = ship_obj;
	}
}
