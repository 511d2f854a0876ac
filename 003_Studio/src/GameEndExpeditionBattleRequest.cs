/*
 * Builds the server call that reports the end of an expedition battle. Create takes nine values
 * and stores them: the battle id, a success flag, a point total, and six strings of ship facility
 * HP and hero data for both sides. RequestFactory_Common, reached through RequestFactory with the
 * common base URL, posts each value as a form field under the same name and marks the request as
 * needing a session. ResponseFactory supplies the GameEndExpeditionBattleResponse that receives
 * the reply.
 */
using UnityEngine;

public class GameEndExpeditionBattleRequest : ServerWebRequestFunctions
{
	public long	quest_battle_id;
	/// <summary>
	/// An int rather than a bool, so callers pass a number and it is posted as that number's text.
	/// </summary>
	public int	is_success;
	public int	point;
	/// <summary>
	/// The six HP and hero strings are posted exactly as given. This class does not build or check
	/// them, so their format is set entirely by the caller.
	/// </summary>
	public string	my_ship_basic_facility_hp;
	public string	my_ship_add_facility_hp;
	public string	my_hero_data;
	public string	enemy_ship_basic_facility_hp;
	public string	enemy_ship_add_facility_hp;
	public string	enemy_hero_data;
		
	private GameEndExpeditionBattleRequest( long quest_battle_id, int is_success, int point, string my_ship_basic_facility_hp, string my_ship_add_facility_hp, string my_hero_data, string enemy_ship_basic_facility_hp, string enemy_ship_add_facility_hp, string enemy_hero_data )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_battle_id = quest_battle_id;
		this.is_success = is_success;
		this.point = point;
		this.my_ship_basic_facility_hp = my_ship_basic_facility_hp;
		this.my_ship_add_facility_hp = my_ship_add_facility_hp;
		this.my_hero_data = my_hero_data;
		this.enemy_ship_basic_facility_hp = enemy_ship_basic_facility_hp;
		this.enemy_ship_add_facility_hp = enemy_ship_add_facility_hp;
		this.enemy_hero_data = enemy_hero_data;
	}
	
	/// <summary>
	/// Argument order follows the constructor. The six strings sit next to each other, so swapping
	/// two of them still compiles and sends the values under the wrong names.
	/// </summary>
	public static GameEndExpeditionBattleRequest Create( long quest_battle_id, int is_success, int point, string my_ship_basic_facility_hp, string my_ship_add_facility_hp, string my_hero_data, string enemy_ship_basic_facility_hp, string enemy_ship_add_facility_hp, string enemy_hero_data  )
	{
		return new GameEndExpeditionBattleRequest( quest_battle_id, is_success, point, my_ship_basic_facility_hp, my_ship_add_facility_hp, my_hero_data, enemy_ship_basic_facility_hp, enemy_ship_add_facility_hp, enemy_hero_data );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/EndExpeditionBattle.do";
		
		WWWForm form = new WWWForm();
		
		// Numbers are sent as decimal text, e.g. a battle id of 1234567890123 becomes
		// "1234567890123".
		form.AddField("quest_battle_id", this.quest_battle_id.ToString());
		form.AddField("is_success", this.is_success.ToString());
		form.AddField("point", this.point.ToString());
		form.AddField("my_ship_basic_facility_hp", this.my_ship_basic_facility_hp);
		form.AddField("my_ship_add_facility_hp", this.my_ship_add_facility_hp);
		form.AddField("my_hero_data", this.my_hero_data);
		form.AddField("enemy_ship_basic_facility_hp", this.enemy_ship_basic_facility_hp);
		form.AddField("enemy_ship_add_facility_hp", this.enemy_ship_add_facility_hp);
		form.AddField("enemy_hero_data", this.enemy_hero_data);

		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameEndExpeditionBattle", funcs );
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
		return new GameEndExpeditionBattleResponse();	
	}
}
