/*
 * Builds the server call that fetches the battle helper list. It takes no input, so Create only
 * wires this object's factories into the inherited delegates. RequestFactory adds the common base
 * URL, and RequestFactory_Common posts an empty form to the helper-list endpoint with a session
 * required. ResponseFactory makes the reply object.
 */
using UnityEngine;

public class GameGetBattleHelperListRequest : ServerWebRequestFunctions
{
		
	private GameGetBattleHelperListRequest(  )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

	}
	
	public static GameGetBattleHelperListRequest Create(   )
	{
		return new GameGetBattleHelperListRequest(  );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/GetBattleHelperList.do";
		
		// The form stays empty because the call carries no parameters, yet it is still passed to
		// ServerWebRequest.
		WWWForm form = new WWWForm();

		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetBattleHelperList", funcs );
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
		return new GameGetBattleHelperListResponse();	
	}
}
