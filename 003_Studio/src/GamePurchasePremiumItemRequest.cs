/*
 * Builds the POST to game/PurchasePremiumItem.do with a lineup id and a campaign type. Create sets
 * both fields on an instance whose constructor has bound RequestFactory and ResponseFactory to the
 * base's delegates. RequestFactory hands NetworkContext.commonURL to RequestFactory_Common, which
 * builds the two-field form and a ServerWebRequest named "GamePurchasePremiumItem";
 * GamePurchasePremiumItemResponse reads the reply.
 */
using UnityEngine;

/// <summary>
/// POST game/PurchasePremiumItem.do: buys the premium item of lineup_id; campaign_type is the scout
/// campaign (0: none).
/// </summary>
public class GamePurchasePremiumItemRequest : ServerWebRequestFunctions
{
	private int lineup_id;
	private int campaign_type;

	/// <summary>
	/// Private, so Create is the only way in and fills the fields after construction.
	/// </summary>
	private GamePurchasePremiumItemRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GamePurchasePremiumItemRequest Create(int lineup_id, int campaign_type)
	{
		var request = new GamePurchasePremiumItemRequest();
		request.lineup_id = lineup_id;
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
		string stURL = stBaseURL + "game/PurchasePremiumItem.do";
		WWWForm form = new WWWForm();
		// Both fields are sent as decimal strings, e.g. lineup 7 with no campaign sends "7" and
		// "0".
		form.AddField("lineup_id", lineup_id.ToString());
		form.AddField("campaign_type", campaign_type.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GamePurchasePremiumItem",
				funcs);
		// sessionExist and the SIM server type are set on each request.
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
		return new GamePurchasePremiumItemResponse();
	}
}
