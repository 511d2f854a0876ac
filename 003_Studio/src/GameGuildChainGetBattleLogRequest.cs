/*
 * Asks game/GuildChainGetBattleLog.do for a battle log, sending one integer, sort_type, which
 * Create stores on the instance. RequestFactory passes NetworkContext.commonURL to
 * RequestFactory_Common, which builds the form and the ServerWebRequest. ResponseFactory supplies
 * GameGuildChainGetBattleLogResponse.
 */
using UnityEngine;



/// <summary>
/// [重要] Star GameGuildChainGetBattleLog
/// </summary>
public class GameGuildChainGetBattleLogRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Sent as decimal text; nothing in this class limits its range.
	/// </summary>
	public int sort_type;

	private GameGuildChainGetBattleLogRequest(
		int sort_type)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.sort_type = sort_type;
	}
	public static GameGuildChainGetBattleLogRequest Create(
		int sort_type)
	{
		return new GameGuildChainGetBattleLogRequest(
			sort_type);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildChainGetBattleLog.do";
		WWWForm wwwForm = new WWWForm();
		// The field is read only when the factory runs, so a sort_type of 2 is sent as "2".
		wwwForm.AddField("sort_type", sort_type.ToString());
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildChainGetBattleLog", funcs);
		result.sessionExist = true;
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
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameGuildChainGetBattleLogResponse ();
	}
}
