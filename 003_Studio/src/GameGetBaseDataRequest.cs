/*
 * Fetches BaseData with an empty form from NetworkContext.baseURL plus GetBaseData.do, with no
 * game/ segment in the path. The reply goes into GameGetBaseDataResponse, which parses the common
 * fields and then base_data in a single step.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads the master data (BaseData) from the base data server (NetworkContext.baseURL, handed out
/// by common/GetUrl.do); it needs no session.
/// </summary>
public class GameGetBaseDataRequest : ServerWebRequestFunctions
{
	private GameGetBaseDataRequest()
	: base()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	// GameGetBaseData generator
	public static GameGetBaseDataRequest Create()
	{
		return new GameGetBaseDataRequest();
	}

	public ServerWebRequest RequestFactory(
			ServerResponseDelegate rspDelegate,
			ServerResponseDelegate rspErrDelegate,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
			ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
			ServerWebRequestFunctions funcs)
	{
		ServerWebRequest rqSys = new ServerWebRequest( 
				NetworkContext.baseURL + "GetBaseData.do", new WWWForm(),
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"GameGetBaseData",
				funcs);
		// This is the one request in these files with sessionExist false; every other one sets it
		// true.
		rqSys.sessionExist = false;
		rqSys.ServerType  = SERVER_TYPE.SIM;
		return rqSys;
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGetBaseDataResponse();
	}
};

/// <summary>
/// Reply that holds the BaseData read from the base_data key.
/// </summary>
public class GameGetBaseDataResponse : ServerWebResponse
{
	public BaseData base_data;

	public GameGetBaseDataResponse()
	: base()
	{
		__type = "GameGetBaseData";
	}

	// GameGetBaseData server response
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// The StringBuilder is made outside the try and is shared by ref by both helper calls.
		StringBuilder sb = new StringBuilder();
		try {
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
			// This runs only if the common fields parsed without an exception.
			ServerResponseParseHelper.ParseStruct_BaseData(dictionary, "base_data", ref base_data, ref sb);
		}
		catch(System.Exception ex) {
			SetException(ex);
		}
		// Parsing is finished before this break, so the caller's first step reads the whole reply.
		yield break;
	}
};
