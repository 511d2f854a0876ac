/*
 * Sends the debug request dbg/DbgUserShip.do and reads its reply. Create stores six text fields,
 * which RequestFactory_Common adds to the form unchanged, so the number formatting is whatever the
 * caller passed. RequestFactory supplies the common base URL, and the request goes as
 * session-flagged SIM. The reply keeps only the common fields, which ParseResponse reads in one
 * pass.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Debug endpoint under dbg/ that adds a ship of ship_id to the player, every value sent as text as the debug page gives it.
/// </summary>
public class DbgDbgUserShipRequest : ServerWebRequestFunctions
{
	public string ship_id;
	public string captain_hero_index;
	public string is_my_ship;
	public string offset_x;
	public string offset_y;
	public string update;

	private DbgDbgUserShipRequest(string ship_id, string captain_hero_index, string is_my_ship, string offset_x, string offset_y, string update)
	{
		// Both delegates are tied to this class, so whoever calls them builds this request and
		// gets a DbgDbgUserShipResponse.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.ship_id = ship_id;
		this.captain_hero_index = captain_hero_index;
		this.is_my_ship = is_my_ship;
		this.offset_x = offset_x;
		this.offset_y = offset_y;
		this.update = update;
	}

	public static DbgDbgUserShipRequest Create(string ship_id, string captain_hero_index, string is_my_ship, string offset_x, string offset_y, string update)
	{
		return new DbgDbgUserShipRequest(ship_id, captain_hero_index, is_my_ship, offset_x, offset_y, update);
	}

	public ServerWebRequest RequestFactory_Common(
				ServerResponseDelegate rspDelegate,
				ServerResponseDelegate rspErrDelegate,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
				ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
				ServerWebRequestFunctions funcs,
				string stBaseURL)
	{
		string stURL = stBaseURL + "dbg/DbgUserShip.do";
		WWWForm form = new WWWForm();
		// No conversion happens here; for example, offset_x given as "-3" is sent as exactly those
		// characters.
		form.AddField("ship_id", this.ship_id);
		form.AddField("captain_hero_index", this.captain_hero_index);
		form.AddField("is_my_ship", this.is_my_ship);
		form.AddField("offset_x", this.offset_x);
		form.AddField("offset_y", this.offset_y);
		form.AddField("update", this.update);

		ServerWebRequest rqSys = new ServerWebRequest(
				stURL, form,
				rspDelegate,
				rspErrDelegate,
				errmsgHandler,
				errmsgHandlerFatal,
				"DbgDbgUserShip",
				funcs);
		// Debug calls share the session flag, SIM routing and common base URL of the game
		// requests.
		rqSys.sessionExist = true;
		rqSys.ServerType = SERVER_TYPE.SIM;
		return rqSys;
	}

	public ServerWebRequest RequestFactory(
			ServerResponseDelegate rspDelegate,
			ServerResponseDelegate rspErrDelegate,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
			ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
			ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new DbgDbgUserShipResponse();
	}
}

/// <summary>
/// Reply of DbgDbgUserShip: the common fields only.
/// </summary>
public class DbgDbgUserShipResponse : ServerWebResponse
{

	public DbgDbgUserShipResponse()
	{
		__type = "DbgDbgUserShip";
	}

	/// <summary>
	/// Nothing is parsed before the first MoveNext. Then the common fields are read at once and the
	/// iterator ends, with any exception kept through SetException instead of thrown.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder sb = new StringBuilder();
		try
		{
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		yield break;
	}
}
