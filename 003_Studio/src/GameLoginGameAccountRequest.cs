/*
 * Builds the login call to game/LoginGameAccount.do from twelve values that Create stores.
 * RequestFactory rewrites the scheme of NetworkContext.commonURL to https before
 * RequestFactory_Common appends the path, adds every field to a WWWForm and creates the
 * ServerWebRequest. ResponseFactory supplies GameLoginGameAccountResponse.
 */
using UnityEngine;
using System;

/// <summary>
/// ゲームサーバー my機アカウントログイン
/// </summary>
public class GameLoginGameAccountRequest : ServerWebRequestFunctions
{
	public string game_account;
	public string uuid;
	/// <summary>
	/// The string fields are added to the form exactly as passed to Create; this class applies no
	/// checks to them.
	/// </summary>
	public string password;
	public string language;
	public string platform;
	public string device;
	public string carrier;
	/// <summary>
	/// platform_type is an int sent as text, while platform is a separate string sent unchanged;
	/// both go into the form.
	/// </summary>
	public int platform_type;
	public string noah_id;
	public string user_account;
	/// <summary>
	/// time is a long and is sent through long.ToString, so 12345 becomes "12345".
	/// </summary>
	public long time;
	public string token;

	private GameLoginGameAccountRequest(
		string game_account,
		string uuid,
		string password,
		string language,
		string platform,
		string device,
		string carrier,
		int platform_type,
		string noah_id,
		string user_account,
		long time,
		string token)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.game_account = game_account;
		this.uuid = uuid;
		this.password = password;
		this.language = language;
		this.platform = platform;
		this.device = device;
		this.carrier = carrier;
		this.platform_type = platform_type;
		this.noah_id = noah_id;
		this.user_account = user_account;
		this.time = time;
		this.token = token;
	}
	public static GameLoginGameAccountRequest Create(
		string game_account,
		string uuid,
		string password,
		string language,
		string platform,
		string device,
		string carrier,
		int platform_type,
		string noah_id,
		string user_account,
		long time,
		string token)
	{
		return new GameLoginGameAccountRequest(
			game_account,
			uuid,
			password,
			language,
			platform,
			device,
			carrier,
			platform_type,
			noah_id,
			user_account,
			time,
			token);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/LoginGameAccount.do";
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("game_account", game_account);
		wwwForm.AddField("uuid", uuid);
		wwwForm.AddField("password", password);
		wwwForm.AddField("language", language);
		wwwForm.AddField("platform", platform);
		wwwForm.AddField("device", device);
		wwwForm.AddField("carrier", carrier);
		wwwForm.AddField("platform_type", platform_type.ToString());
		wwwForm.AddField("noah_id", noah_id);
		wwwForm.AddField("user_account", user_account);
		wwwForm.AddField("time", time.ToString());
		wwwForm.AddField("token", token);
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameLoginGameAccount", funcs);
		// False here, unlike every other request in this document, which sets it true.
		result.sessionExist = false;
		result.ServerType = SERVER_TYPE.SIM;
		return result;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL.Replace("http:", "https:"));
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameLoginGameAccountResponse ();
	}
}
