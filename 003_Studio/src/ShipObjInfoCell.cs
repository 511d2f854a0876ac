using UnityEngine;

/// <summary>
/// The head of the ship object info window: the object's name and its level with its HP and
/// attack.
/// </summary>
public class ShipObjInfoCell : MonoBehaviour
{
	public UILabel m_name;
	public UILabel m_param;

	public void SetupInfo( int obj_id, int level )
	{
		if ( m_name != null )
		{
			m_name.text = ShipObjectUtil.GetObjName( obj_id );
		}
		if ( m_param != null )
		{
			string text = string.Format( Localization.Get( "SHIP_OBJ_LEVEL" ), level );
			SvShipObjectLevelData data = BaseDataManager.GetSvShipObjectLevelData( obj_id, level );
			if ( data != null )
			{
				text += "\n" + Localization.Get( "SHIP_OBJ_HP" ) + ":" + data.hp + " " + Localization.Get( "SHIP_OBJ_ATK" ) + ":" + data.atk;
			}
			m_param.text = text;
		}
	}
}
