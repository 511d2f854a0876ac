/*
 * Reads the defence ship reply: the common fields, then the ships array, then the soldiers array,
 * all in one try, so an exception skips the later arrays.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Response with the user's ships and the heroes (with crews) aboard them.
/// </summary>
public class GameGetDefenseUserShipResponse : ServerWebResponse
{
	public SvShipAllData[] ships;
	public SvSoldierTeamObj[] soldiers;

	public GameGetDefenseUserShipResponse()
	{
		// Both arrays stay null unless a parse step assigns them.
		ships = null;
		soldiers = null;
		this.__type = "GameGetDefenseUserShip";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		try
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvShipAllData(dictionary, "ships", ref ships, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvSoldierTeamObj(dictionary, "soldiers", ref soldiers, ref sb);
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		yield break;
	}
}
