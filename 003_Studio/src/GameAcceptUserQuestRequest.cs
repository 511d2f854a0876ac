/*
 * Builds the server call that accepts a quest. Create stores the quest id and points the inherited
 * request and response delegates at this object's own factories. RequestFactory supplies
 * NetworkContext.commonURL as the base, and RequestFactory_Common appends the endpoint path, posts
 * the id as a form field and marks the request as needing a session on SERVER_TYPE.SIM.
 * ResponseFactory hands back a fresh GameAcceptUserQuestResponse for the reply.
 */
using UnityEngine;

public class GameAcceptUserQuestRequest : ServerWebRequestFunctions
{
	public string	quest_id;
		
	/// <summary>
	/// Private, so Create is the only way in, and each instance leaves here with both factory
	/// delegates set.
	/// </summary>
	private GameAcceptUserQuestRequest( string quest_id )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_id = quest_id;
	}
	
	public static GameAcceptUserQuestRequest Create( string quest_id  )
	{
		return new GameAcceptUserQuestRequest( quest_id );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/AcceptUserQuest.do";
		
		WWWForm form = new WWWForm();
		
		// quest_id is already a string, so it is posted as given, with no conversion.
		form.AddField("quest_id", this.quest_id);

		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameAcceptUserQuest", funcs );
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
		return new GameAcceptUserQuestResponse();	
	}
}
