/*
 * Builds the request to common/GetUrl.do on NetworkContext.rootURL, and the response that collects
 * a function-data object and many URL strings. Among these requests it is the only one that uses
 * the root base URL and the only one marked as not needing a session. The three values given to
 * Create become form fields, with the two ints sent as decimal text. The response sets every
 * string to String.Empty and functions to a new object, so anything the parser leaves unset reads
 * as empty rather than null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Mono.Xml;

public class CommonGetUrlRequest : ServerWebRequestFunctions
{
	// exist params
	public string version;
	/// <summary>
	/// Sent as decimal text with no range check here, so 1 goes out as "1" and 0 as "0".
	/// </summary>
	public int is_android;
	public int platformType;

	private CommonGetUrlRequest(string version, int is_android, int platformType)
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		// exist params
		this.version = version;
		this.is_android = is_android;
		this.platformType = platformType;
	}

	// CommonGetUrl generator
	public static CommonGetUrlRequest Create(string version, int is_android, int platformType)
	{
		return new CommonGetUrlRequest(version, is_android, platformType);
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
		string stURL = stBaseURL + "common/GetUrl.do";
		WWWForm form = new WWWForm();
		
		form.AddField( "version", version );
		form.AddField( "is_android", is_android.ToString() );
		form.AddField( "platformType", platformType.ToString() );
		
		ServerWebRequest rqSys = new ServerWebRequest( 
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"CommonGetUrl",
				funcs);
		// False here, while every other request in these files sets it true.
		rqSys.sessionExist = false;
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
		// Uses rootURL rather than commonURL or chatURL, so building this request reads only the
		// root base.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler,errmsgHandlerFatal, funcs, NetworkContext.rootURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new CommonGetUrlResponse();
	}
};

public class CommonGetUrlResponse : ServerWebResponse
{
	public SvGameFunctionData functions;
	public string asset_bundle_url;
	public string base_data_url;
	public string notice_url;
	public string help_url;
	public string chat_url;
	public string banner_web_url;
	public string banner_asset_url;
	public string tokushou_url;
	public string kiyaku_url;
	public string picture_book_url;
	public string invite_url;
	public string contact_url;
	public string update_url;
	public string credit_url;
	
	public CommonGetUrlResponse()
	: base()
	{
		// Pre-built so the field is non-null even if parsing never assigns it.
		functions = new SvGameFunctionData();
		asset_bundle_url = String.Empty;
		base_data_url = String.Empty;
		notice_url = String.Empty;
		help_url = String.Empty;
		chat_url = String.Empty;
		banner_web_url = String.Empty;
		banner_asset_url = String.Empty;
		tokushou_url = String.Empty;
		kiyaku_url = String.Empty;
		picture_book_url = String.Empty;
		invite_url = String.Empty;
		contact_url = String.Empty;
		update_url = String.Empty;
		credit_url = String.Empty;
		
		__type = "CommonGetUrl";
	}


	// CommonGetUrl server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// A parse exception goes to SetException and stops the loop. Any field not yet assigned
		// keeps the default set in the constructor.
		for( var en = ServerResponseParseHelper.ParseClass_CommonGetUrlResponse(dictionary, this) ; true ;)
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
