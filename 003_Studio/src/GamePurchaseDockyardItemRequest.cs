/*
 * Builds the POST to game/PurchaseDockyardItem.do with a lineup index and a campaign type. Create
 * fills both fields on an instance whose constructor has bound RequestFactory and ResponseFactory
 * to the base's delegates. RequestFactory passes NetworkContext.commonURL to
 * RequestFactory_Common, which builds the two-field form and a ServerWebRequest named
 * "GamePurchaseDockyardItem"; GamePurchaseDockyardItemResponse reads the reply.
 */
using UnityEngine;

/// <summary>
/// POST game/PurchaseDockyardItem.do: buys the item at index of the dockyard lineup; campaign_type
/// is the dockyard campaign (0: none).
/// </summary>
public class GamePurchaseDockyardItemRequest : ServerWebRequestFunctions
{
	private int index;
	private int campaign_type;

	/// <summary>
	/// Private, so Create is the only entry point and sets both fields after construction.
	/// </summary>
	private GamePurchaseDockyardItemRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GamePurchaseDockyardItemRequest Create(int index, int campaign_type)
	{
		var request = new GamePurchaseDockyardItemRequest();
		request.index = index;
		request.campaign_type = campaign_type;
		return request;
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "game/PurchaseDockyardItem.do";
		WWWForm form = new WWWForm();
		// Both values go out as decimal strings, e.g. index 2 and campaign 0 send "2" and "0".
		form.AddField("index", index.ToString());
		form.AddField("campaign_type", campaign_type.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GamePurchaseDockyardItem",
				funcs);
		// sessionExist and the SIM type are set on each request before it is returned.
		rqSys.sessionExist = true;
		rqSys.ServerType  = SERVER_TYPE.SIM;
		return rqSys;
	}

	public ServerWebRequest RequestFactory(
			ServerResponseDelegate rspDelegate,
			ServerResponseDelegate rspErrDelegate,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
			ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GamePurchaseDockyardItemResponse();
	}
}
