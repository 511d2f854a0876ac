using UnityEngine;

/// <summary>
/// POST game/GetPointShopLineup.do: the lineup of a point shop (shop_type, as ScoutMain.ShopType
/// numbers the shops: the decoration point shop or the grand arena shop). The sources name no lineup
/// request for these shops; this one is the point shop boards' (PointShopUIBase), with the route
/// that the stand-in game server answers.
/// </summary>
public class GameGetPointShopLineupRequest : ServerWebRequestFunctions
{
	private int shop_type;

	private GameGetPointShopLineupRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameGetPointShopLineupRequest Create(int shop_type)
	{
		var request = new GameGetPointShopLineupRequest();
		request.shop_type = shop_type;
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
		string stURL = stBaseURL + "game/GetPointShopLineup.do";
		WWWForm form = new WWWForm();
		form.AddField("shop_type", shop_type.ToString());
		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetPointShopLineup",
				funcs);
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
		return new GameGetPointShopLineupResponse();
	}
}
