/*
 * Builds the server call that buys quest raid keys. Create stores how many keys to buy and wires
 * this object's own factories into the inherited delegates. RequestFactory adds the common base
 * URL, and RequestFactory_Common posts the count to the raid-key endpoint with a session required.
 * ResponseFactory supplies the reply object.
 */
using UnityEngine;

public class GameBuyQuestRaidKeyRequest : ServerWebRequestFunctions
{
	public int	buy_raid_key_num;
		
	/// <summary>
	/// Only reachable through Create, so both factory delegates are set on every instance.
	/// </summary>
	private GameBuyQuestRaidKeyRequest( int buy_raid_key_num )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.buy_raid_key_num = buy_raid_key_num;
	}
	
	public static GameBuyQuestRaidKeyRequest Create( int buy_raid_key_num  )
	{
		return new GameBuyQuestRaidKeyRequest( buy_raid_key_num );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/BuyQuestRaidKey.do";
		
		WWWForm form = new WWWForm();
		
		// The count goes out as its decimal text, so a value of 3 is posted as "3"; no range check
		// is made here.
		form.AddField("buy_raid_key_num", this.buy_raid_key_num.ToString());

		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameBuyQuestRaidKey", funcs );
		cRequest.sessionExist = true;
		cRequest.ServerType = SERVER_TYPE.SIM;
		
		return cRequest;
	} 
	
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs  )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL );
	}
	
	public static ServerWebResponse ResponseFactory()
	{
		return new GameBuyQuestRaidKeyResponse();	
	}
}
