/*
 * Builds the game/Login.do call. Create takes ten values: account credentials, locale, platform
 * and device details, and a noah_id. RequestFactory_Common posts them as form fields to the
 * https-rewritten common base URL, and the request is flagged as needing no existing session.
 * GameLoginResponse receives tutorial state, a borrowed count, the terms-consent flag, the server
 * time and an item reward list. Numeric fields start at 0 and the list starts null until
 * ServerResponseParseHelper fills them as ParseResponse is stepped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameLoginRequest : ServerWebRequestFunctions
  {
    public string account_id;
    public string uuid;
    public string password;
    public string language;
    public string platform;
    public string device;
    public string carrier;
    public int platform_type;
    public string noah_id;
    public string deviceInfo;
    /// <summary>
    /// The parameter order differs from the field declaration order (platform_type comes after
    /// carrier), so callers of Create must follow this signature.
    /// </summary>
    private GameLoginRequest( string in_account_id, string in_uuid, string in_password, string in_language, string in_platform, string in_device, string in_carrier, int in_platform_type, string in_noah_id, string in_deviceInfo )
    {
      ReqFactoryDelegate = RequestFactory;
      RespFactoryDelegate = ResponseFactory;

      account_id = in_account_id;
      uuid = in_uuid;
      password = in_password;
      language = in_language;
      platform = in_platform;
      device = in_device;
      carrier = in_carrier;
      platform_type = in_platform_type;
      noah_id = in_noah_id;
      deviceInfo = in_deviceInfo;
    }

    public static GameLoginRequest Create( string account_id, string uuid, string password, string language, string platform, string device, string carrier, int platform_type, string noah_id, string deviceInfo )
    {
      return new GameLoginRequest( account_id, uuid, password, language, platform, device, carrier, platform_type, noah_id, deviceInfo );
    }

    public ServerWebRequest RequestFactory_Common(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs,
      string stBaseURL )
    {
      string url = stBaseURL+ "game/Login.do";
      var form = new WWWForm();
      // Each field is added with the same name as its member. platform_type is the only one
      // converted from int.
      form.AddField("account_id", account_id);
      form.AddField("uuid", uuid);
      form.AddField("password", password);
      form.AddField("language", language);
      form.AddField("platform", platform);
      form.AddField("device", device);
      form.AddField("carrier", carrier);
      // The int is sent as decimal text; for example, 1 becomes "1".
      form.AddField("platform_type", platform_type.ToString());
      form.AddField("noah_id", noah_id);
      form.AddField("deviceInfo", deviceInfo);

      var webRequest = new ServerWebRequest( url, form, 
        rspDelegate, 
        rspErrDelegate, 
        errmsgHandler, 
        errmsgHandlerFatal, 
        "GameLogin", 
        funcs );
      // This request needs no existing session, because login is what starts one.
      webRequest.sessionExist = false;
      webRequest.ServerType = SERVER_TYPE.SIM;
      return webRequest;
    }

    public ServerWebRequest RequestFactory(
      ServerResponseDelegate rspDelegate,
      ServerResponseDelegate rspErrDelegate,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
      ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
      ServerWebRequestFunctions funcs )
    {
      // The base URL is rewritten from "http:" to "https:" before the path is appended. A base
      // that already uses https is left unchanged.
      return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler,
          errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:","https:") );
    }

    public static ServerWebResponse ResponseFactory()
    {
      return new GameLoginResponse();
    }
  }

public class GameLoginResponse : ServerWebResponse
	{
  public int	intro_tutorial;
  /// <summary>
  /// ingame_tutorial is a long while intro_tutorial is an int, and both start at 0.
  /// </summary>
  public long	ingame_tutorial;
  public int	borrowed_num;
  public int	kiyaku_consent;	//!< 規約同意したか
  public long	server_time;	//!< サーバー時間
  public SvItemData[]	item_reward_list;	//!< 付与したアイテム情報

	public GameLoginResponse()
	  {
  		// All numeric fields default to 0, so a missing value reads the same as 0.
  		intro_tutorial = 0;
  		ingame_tutorial = 0;
  		borrowed_num = 0;
  		kiyaku_consent = 0;
  		server_time = 0;
  		// The reward list starts null rather than empty.
  		item_reward_list = null;

		__type = "GameLogin";
	  }

  public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
    {
    //! パース実処理
    IEnumerator e=ServerResponseParseHelper.ParseClass_GameLoginResponse( dictionary ,this);
    // The try holds only MoveNext because C# rejects yield inside a try with a catch. An exception
    // is stored via SetException and stops the loop, and the helper enumerator e is yielded after
    // each step.
    while( true ) 
      {
      try 
        {
        if (!e.MoveNext() ) 
          { break; }
        }
      catch (System.Exception excep) 
        {
        SetException( excep);
        break;
        }
      yield return e;
    }
  }
}
