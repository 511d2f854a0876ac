/*
 * Builds the server call that receives an item from the inbox. Create stores the message id and
 * wires this object's own factories into the inherited delegates. RequestFactory adds the common
 * base URL, and RequestFactory_Common posts the id to the inbox-receive endpoint with a session
 * required. ResponseFactory makes the reply object.
 */
using UnityEngine;

public class GameReceiveItemInboxRequest : ServerWebRequestFunctions
{
	public long	user_msg_id;
		
	private GameReceiveItemInboxRequest( long user_msg_id )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.user_msg_id = user_msg_id;
	}
	
	public static GameReceiveItemInboxRequest Create( long user_msg_id  )
	{
		return new GameReceiveItemInboxRequest( user_msg_id );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/ReceiveItemInbox.do";
		
		WWWForm form = new WWWForm();
		
		// The long id is sent as its decimal text, so 9000000001, beyond the int range, is posted
		// as "9000000001" without loss.
		form.AddField("user_msg_id", this.user_msg_id.ToString());

		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameReceiveItemInbox", funcs );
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
		return new GameReceiveItemInboxResponse();	
	}
}
