/*
 * Builds the server call that opens treasure boxes continuously for a quest. Create stores the
 * quest id and points the inherited delegates at this object's factories. RequestFactory passes
 * the common base URL, and RequestFactory_Common posts the id to the continuous-open endpoint with
 * a session required. ResponseFactory creates the matching reply object.
 */
using UnityEngine;

public class GameContinuousOpenTreasureBoxRequest : ServerWebRequestFunctions
{
	public int	quest_id;
		
	private GameContinuousOpenTreasureBoxRequest( int quest_id )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_id = quest_id;
	}
	
	public static GameContinuousOpenTreasureBoxRequest Create( int quest_id  )
	{
		return new GameContinuousOpenTreasureBoxRequest( quest_id );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/ContinuousOpenTreasureBox.do";
		
		WWWForm form = new WWWForm();
		
		// quest_id is an int in this request, unlike the string id of the quest accept call, so it
		// is sent as text: 42 posts as "42".
		form.AddField("quest_id", this.quest_id.ToString());

		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameContinuousOpenTreasureBox", funcs );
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
		return new GameContinuousOpenTreasureBoxResponse();	
	}
}
