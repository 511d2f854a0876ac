using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Reply of GamePurchasePremiumItem: the fields that ServerResponseParseHelper reads into it; the
/// player's changed data comes as the user_data that every reply may carry.
/// </summary>
public class GamePurchasePremiumItemResponse : ServerWebResponse
{
	public SvUserPremiumItemData result;

	public GamePurchasePremiumItemResponse()
	{
		__type = "GamePurchasePremiumItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GamePurchasePremiumItemResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
