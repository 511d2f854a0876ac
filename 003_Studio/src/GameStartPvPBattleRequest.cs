/*
 * Builds the server call that starts a PvP battle. Create stores a revenge log id, the ship id and
 * sortie index strings, a friend id and an optional list of campaign ids, and wires this object's
 * factories into the inherited delegates. RequestFactory adds the common base URL, and
 * RequestFactory_Common posts the single values as form fields and each campaign id as a repeated
 * field, with a session required. ResponseFactory makes the reply object.
 */
using UnityEngine;

public class GameStartPvPBattleRequest : ServerWebRequestFunctions
{
	public long	revenge_log_id;
	public string	user_ship_id;
	public string	sortie_index;
	public int	friend_id;
	/// <summary>
	/// May be null or empty; in either case no campaign_id field is sent.
	/// </summary>
	public int[]	campaign_id;
		
	private GameStartPvPBattleRequest( long revenge_log_id, string user_ship_id, string sortie_index, int friend_id, int[] campaign_id )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.revenge_log_id = revenge_log_id;
		this.user_ship_id = user_ship_id;
		this.sortie_index = sortie_index;
		this.friend_id = friend_id;
		this.campaign_id = campaign_id;
	}
	
	public static GameStartPvPBattleRequest Create( long revenge_log_id, string user_ship_id, string sortie_index, int friend_id, int[] campaign_id  )
	{
		return new GameStartPvPBattleRequest( revenge_log_id, user_ship_id, sortie_index, friend_id, campaign_id );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/StartPvPBattle.do";
		
		WWWForm form = new WWWForm();
		
		// Numbers go out as decimal text, and the two strings go out as given.
		form.AddField("revenge_log_id", this.revenge_log_id.ToString());
		form.AddField("user_ship_id", this.user_ship_id);
		form.AddField("sortie_index", this.sortie_index);
		form.AddField("friend_id", this.friend_id.ToString());
		// Each element adds its own field under the same name, so {3, 7} posts campaign_id=3 and
		// then campaign_id=7, in array order.
		if( campaign_id != null && campaign_id.Length > 0 ){
			foreach (int campaign in campaign_id){
				form.AddField("campaign_id", campaign.ToString());
			}
		}

		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameStartPvPBattle", funcs );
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
		return new GameStartPvPBattleResponse();	
	}
}
