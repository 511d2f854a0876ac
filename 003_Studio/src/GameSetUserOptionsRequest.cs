/*
 * Builds the call to game/SetUserOptions.do with two integer settings. Create stores them through
 * the private constructor, which also binds RequestFactory and ResponseFactory into the base
 * delegates. RequestFactory passes commonURL unchanged to RequestFactory_Common, which adds both
 * values to the form and returns a request with sessionExist set and the SIM server type.
 */
using UnityEngine;

public class GameSetUserOptionsRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Both settings are public and read when the request is built, so changes made before the
	/// delegate runs are what gets sent.
	/// </summary>
	public int push_stamina;
	public int push_pvp_cost;
	

	private GameSetUserOptionsRequest ( int push_stamina, int push_pvp_cost)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.push_stamina = push_stamina;
		this.push_pvp_cost = push_pvp_cost;
	}

	public static GameSetUserOptionsRequest Create ( int push_stamina, int push_pvp_cost)
	{
		return new GameSetUserOptionsRequest ( push_stamina, push_pvp_cost);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/SetUserOptions.do";
		WWWForm www = new WWWForm();
		// Both ints are sent as decimal text in this order, so values 1 and 0 go out as "1" and
		// "0". No range check is made here.
		www.AddField( "push_stamina", push_stamina.ToString());
		www.AddField( "push_pvp_cost", push_pvp_cost.ToString());
		ServerWebRequest to = new ServerWebRequest(url, www, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameSetUserOptions", funcs);
		to.sessionExist = true;
		to.ServerType = SERVER_TYPE.SIM;
		return to;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameSetUserOptionsResponse();
	}
}
