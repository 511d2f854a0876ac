/*
 * Builds the form POST for the "game/GvgStartBattle.do" battle start. Create stores a location id,
 * an attack id, an optional campaign id array and three list strings, and the constructor binds
 * the inherited delegates to this class's factories. RequestFactory_Common writes the scalar
 * fields once, each campaign id as its own repeated "campaign_id" field, and then the three list
 * strings unchanged. Replies are parsed into GameGvgStartBattleResponse.
 */
using System;
using UnityEngine;

public class GameGvgStartBattleRequest : ServerWebRequestFunctions
{
	public int		location_id;
	public int		attack_id;
	/// <summary>
	/// May be null or empty, in which case no campaign_id field is sent at all.
	/// </summary>
	public int[]		campaign_id;
	/// <summary>
	/// Sent exactly as given, because this class does no joining or splitting of the list strings.
	/// </summary>
	public string		user_ship_id_list;
	public string		user_hero_id_list;
	public string		sortie_index_list;
	private GameGvgStartBattleRequest( int location_id, int attack_id, int[] campaign_id, string user_ship_id_list, string user_hero_id_list, string sortie_index_list )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.location_id = location_id;
		this.attack_id = attack_id;
		this.campaign_id = campaign_id;
		this.user_ship_id_list = user_ship_id_list;
		this.user_hero_id_list = user_hero_id_list;
		this.sortie_index_list = sortie_index_list;
	}
	
	public static GameGvgStartBattleRequest Create( int location_id, int attack_id, int[] campaign_id, string user_ship_id_list, string user_hero_id_list, string sortie_index_list )
	{
		return new GameGvgStartBattleRequest( location_id, attack_id, campaign_id, user_ship_id_list, user_hero_id_list, sortie_index_list );
	}
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs,
		string						stBaseURL )
	{
		string stURL = stBaseURL + "game/GvgStartBattle.do";
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("location_id", location_id.ToString());
		wwwForm.AddField("attack_id", attack_id.ToString());
		// The guard keeps Array.ForEach, which throws on a null array, from running when no ids
		// are given.
		if(campaign_id != null && campaign_id.Length > 0)
		{
			// Each element becomes a separate field under the same name, so { 3, 7 } adds
			// campaign_id=3 and then campaign_id=7 in array order.
			Array.ForEach(campaign_id, a => wwwForm.AddField("campaign_id", a.ToString()));
		}
		wwwForm.AddField("user_ship_id_list", user_ship_id_list);
		wwwForm.AddField("user_hero_id_list", user_hero_id_list);
		wwwForm.AddField("sortie_index_list", sortie_index_list);
		
		ServerWebRequest request = new ServerWebRequest(stURL, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGvgStartBattle", funcs);
		request.sessionExist = true;
		request.ServerType = SERVER_TYPE.SIM;
		return request;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}
	
	public static ServerWebResponse ResponseFactory() { return new GameGvgStartBattleResponse(); }
}
