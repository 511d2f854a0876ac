using UnityEngine;

/// <summary>
/// The mother ship carries its side's colours on the whole model, not only on its masts and flag.
/// </summary>
public class ShipMaterialSwitcherForMother : ShipMaterialSwitcher
{
	public override void ChangeMaterial( bool keep, Transform[] all, Transform[] masts, Transform flag )
	{
		if ( keep || m_material == null )
		{
			return;
		}
		foreach ( Transform node in all )
		{
			Apply( node );
		}
	}
}
