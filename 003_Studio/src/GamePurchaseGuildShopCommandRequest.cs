/*
 * Builds the POST to game/PurchaseGuildShopCommand.do for one command id. The private constructor
 * stores the id and binds RequestFactory and ResponseFactory to the base's delegates; Create just
 * forwards to it. RequestFactory passes NetworkContext.commonURL to RequestFactory_Common, which
 * builds the form and a ServerWebRequest named "GamePurchaseGuildShopCommand".
 */
using UnityEngine;

/// <summary>
/// Buys a guild command with guild points.
/// </summary>
public class GamePurchaseGuildShopCommandRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Public, so it can still be changed after Create; the form reads it only when
	/// RequestFactory_Common runs.
	/// </summary>
	public int command_id;

	private GamePurchaseGuildShopCommandRequest(
		int command_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.command_id = command_id;
	}
	public static GamePurchaseGuildShopCommandRequest Create(
		int command_id)
	{
		return new GamePurchaseGuildShopCommandRequest(
			command_id);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/PurchaseGuildShopCommand.do";
		WWWForm wwwForm = new WWWForm();
		// The id goes out as a decimal string.
		wwwForm.AddField("command_id", command_id.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GamePurchaseGuildShopCommand", funcs);
		// Set on every request built here: sessionExist and the SIM server type.
		result.sessionExist = true;
		result.ServerType = SERVER_TYPE.SIM;
		return result;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GamePurchaseGuildShopCommandResponse ();
	}
}
