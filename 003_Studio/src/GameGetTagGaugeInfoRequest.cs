/*
 * Builds the server call that fetches tag gauge information. Create stores a single is_rush_bonus
 * flag and points the inherited delegates at this object's factories. RequestFactory adds the
 * common base URL, and RequestFactory_Common posts the flag to the tag-gauge endpoint with a
 * session required. ResponseFactory makes the matching reply object.
 */
using UnityEngine;

public class GameGetTagGaugeInfoRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// An int, not a bool, so the flag is posted as the number's text, e.g. 1 becomes "1"; no range
	/// is enforced here.
	/// </summary>
	public int	is_rush_bonus;
		
	private GameGetTagGaugeInfoRequest( int is_rush_bonus )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.is_rush_bonus = is_rush_bonus;
	}
	
	public static GameGetTagGaugeInfoRequest Create( int is_rush_bonus  )
	{
		return new GameGetTagGaugeInfoRequest( is_rush_bonus );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/GetTagGaugeInfo.do";
		
		WWWForm form = new WWWForm();
		
		form.AddField("is_rush_bonus", this.is_rush_bonus.ToString());

		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetTagGaugeInfo", funcs );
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
		return new GameGetTagGaugeInfoResponse();	
	}
}
