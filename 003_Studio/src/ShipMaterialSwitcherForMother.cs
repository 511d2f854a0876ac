using UnityEngine;

/// <summary>
/// The mother ship's material switcher: besides the hull, its masts and its flag carry the
/// player's sails and colours.
/// </summary>
public class ShipMaterialSwitcherForMother : ShipMaterialSwitcher
{
	public override void ChangeMaterial(bool broken, Transform[] all, Transform[] masts, Transform flag)
	{
		base.ChangeMaterial(broken, all, masts, flag);
		SetMaterial(masts, MATERIAL_PATH + m_base_mdl + "_sail.mat");
		SetMaterial(new[] { flag }, MATERIAL_PATH + m_base_mdl + "_flag.mat");
	}
}
