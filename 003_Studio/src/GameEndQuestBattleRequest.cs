/*
 * Builds the server call that reports the end of a quest battle. Create takes eighteen values and
 * stores each in a matching field: the outcome, gold and food, the ships, heroes and attack
 * positions used, item use, battle time, object parameters, damage and fighting power.
 * RequestFactory adds the common base URL, and RequestFactory_Common posts every field under its
 * own name to the quest-battle-end endpoint with a session required. ResponseFactory supplies the
 * reply object.
 */
using UnityEngine;

public class GameEndQuestBattleRequest : ServerWebRequestFunctions
{
	public long	quest_battle_id;
	public int	is_success;
	public int	point;
	public int	gold;
	public int	food;
	/// <summary>
	/// The ten string fields, from user_ship_id to fighting_power, are posted as given. This class
	/// neither builds nor checks their contents, so their format is set entirely by the caller.
	/// </summary>
	public string	user_ship_id;
	public string	atk_pos_x;
	public string	atk_pos_y;
	public string	ship_id;
	public string	ship_level;
	public string	hero_id;
	public string	hero_level;
	public int	item_num;
	public int	sp_item_num;
	public int	battle_time;
	public string	object_param;
	public string	damage;
	public string	fighting_power;
		
	private GameEndQuestBattleRequest( long quest_battle_id, int is_success, int point, int gold, int food, string user_ship_id, string atk_pos_x, string atk_pos_y, string ship_id, string ship_level, string hero_id, string hero_level, int item_num, int sp_item_num, int battle_time, string object_param, string damage, string fighting_power )
	{
		this.ReqFactoryDelegate = RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;

		this.quest_battle_id = quest_battle_id;
		this.is_success = is_success;
		this.point = point;
		this.gold = gold;
		this.food = food;
		this.user_ship_id = user_ship_id;
		this.atk_pos_x = atk_pos_x;
		this.atk_pos_y = atk_pos_y;
		this.ship_id = ship_id;
		this.ship_level = ship_level;
		this.hero_id = hero_id;
		this.hero_level = hero_level;
		this.item_num = item_num;
		this.sp_item_num = sp_item_num;
		this.battle_time = battle_time;
		this.object_param = object_param;
		this.damage = damage;
		this.fighting_power = fighting_power;
	}
	
	/// <summary>
	/// Parameters follow the constructor's order exactly. Several runs of same-typed arguments sit
	/// together, so a swapped pair compiles and sends values under the wrong names.
	/// </summary>
	public static GameEndQuestBattleRequest Create( long quest_battle_id, int is_success, int point, int gold, int food, string user_ship_id, string atk_pos_x, string atk_pos_y, string ship_id, string ship_level, string hero_id, string hero_level, int item_num, int sp_item_num, int battle_time, string object_param, string damage, string fighting_power  )
	{
		return new GameEndQuestBattleRequest( quest_battle_id, is_success, point, gold, food, user_ship_id, atk_pos_x, atk_pos_y, ship_id, ship_level, hero_id, hero_level, item_num, sp_item_num, battle_time, object_param, damage, fighting_power );
	}

	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,string stBaseURL )
	{
		string url = stBaseURL+"game/EndQuestBattle.do";
		
		WWWForm form = new WWWForm();
		
		// The eight numeric fields are turned into decimal text before posting, e.g. a gold of
		// 1500 becomes "1500". The order of the AddField calls follows the order of the field
		// declarations.
		form.AddField("quest_battle_id", this.quest_battle_id.ToString());
		form.AddField("is_success", this.is_success.ToString());
		form.AddField("point", this.point.ToString());
		form.AddField("gold", this.gold.ToString());
		form.AddField("food", this.food.ToString());
		form.AddField("user_ship_id", this.user_ship_id);
		form.AddField("atk_pos_x", this.atk_pos_x);
		form.AddField("atk_pos_y", this.atk_pos_y);
		form.AddField("ship_id", this.ship_id);
		form.AddField("ship_level", this.ship_level);
		form.AddField("hero_id", this.hero_id);
		form.AddField("hero_level", this.hero_level);
		form.AddField("item_num", this.item_num.ToString());
		form.AddField("sp_item_num", this.sp_item_num.ToString());
		form.AddField("battle_time", this.battle_time.ToString());
		form.AddField("object_param", this.object_param);
		form.AddField("damage", this.damage);
		form.AddField("fighting_power", this.fighting_power);

		// The name given here is the same as the __type that GameEndQuestBattleResponse sets.
		ServerWebRequest cRequest = new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameEndQuestBattle", funcs );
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
		return new GameEndQuestBattleResponse();	
	}
}
