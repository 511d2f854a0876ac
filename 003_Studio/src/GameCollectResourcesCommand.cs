/*
 * Builds a form request to game/CollectResources.do on NetworkContext.commonURL that carries two
 * strings and one int, and a response type with no data fields. The two strings are sent exactly
 * as passed to Create, so any list format inside them must already be built by the caller.
 * campaign_id is converted to decimal text. The response records only its type name and any parse
 * exception.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class GameCollectResourcesRequest : ServerWebRequestFunctions
{
	// exist params
	public string user_product_ids;
	public string values;
	public int campaign_id;

	private GameCollectResourcesRequest(string user_product_ids, string values, int campaign_id)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.user_product_ids = user_product_ids;
		this.values = values;
		this.campaign_id = campaign_id;
	}

	// GameCollectResources generator
	public static GameCollectResourcesRequest Create(string user_product_ids, string values, int campaign_id)
	{
		return new GameCollectResourcesRequest(user_product_ids, values, campaign_id);
	}
	
	// Common for both chat, game, and elements
	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		// The path carries the game/ prefix, and concatenation adds no separator, so the base URL
		// must already end with one.
		string stURL = stBaseURL + "game/CollectResources.do";
		WWWForm form = new WWWForm();
		
		// Added verbatim, with no joining or escaping by this code; form encoding is left to
		// WWWForm.
		form.AddField( "user_product_ids", user_product_ids );
		form.AddField( "values", values );
		// A campaign_id of 0 is still sent, as "0"; no field is left out.
		form.AddField( "campaign_id", campaign_id.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameCollectResources",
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameCollectResourcesResponse();
	}
};

public class GameCollectResourcesResponse : ServerWebResponse
{
	
	public GameCollectResourcesResponse()
	: base()
	{
		__type = "GameCollectResources";
	}


	// GameCollectResources server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// An exception while parsing goes to SetException and stops the loop. On success the loop
		// ends when MoveNext returns false.
		for( var en = ServerResponseParseHelper.ParseClass_GameCollectResourcesResponse(dictionary, this) ; true ;)
		{
			try {
				if(!en.MoveNext())
				{
					break;
				}
			}
			catch(System.Exception ex)
			{
		       	SetException(ex);
		       	break;
			}
			
			yield return en;
		}
	}
};
