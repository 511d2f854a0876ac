/*
 * Sends a battle's outcome to game/GuildChainEndQuestBattle.do. Create copies its eleven arguments
 * into public fields through the private constructor, which also sets both factory delegates.
 * RequestFactory_Common reads those fields into a WWWForm only when it runs, so any change made to
 * the fields after Create is what gets sent. Ints go out as decimal text and strings as given.
 * RequestFactory fixes the base URL, and ResponseFactory supplies
 * GameGuildChainEndQuestBattleResponse.
 */
using UnityEngine;



/// <summary>
/// [重要] Star GameGuildChainEndQuestBattle
/// </summary>
public class GameGuildChainEndQuestBattleRequest : ServerWebRequestFunctions
{
	public int quest_id;
	public int guild_id;
	public int attack_id;
	/// <summary>
	/// is_success is an int, not a bool, and is sent as its decimal text, so 1 becomes "1".
	/// </summary>
	public int is_success;
	/// <summary>
	/// The string fields are added to the form unchanged, so their content and format are set
	/// entirely by whoever calls Create.
	/// </summary>
	public string enemy_ship_basic_facility_hp;
	public string enemy_ship_add_facility_hp;
	public string enemy_hero_data;
	public int battle_time;
	public string object_param;
	public string damage;
	public string fighting_power;

	/// <summary>
	/// Private; the fields get their values only here, from Create.
	/// </summary>
	private GameGuildChainEndQuestBattleRequest(
		int quest_id,
		int guild_id,
		int attack_id,
		int is_success,
		string enemy_ship_basic_facility_hp,
		string enemy_ship_add_facility_hp,
		string enemy_hero_data,
		int battle_time,
		string object_param,
		string damage,
		string fighting_power)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.quest_id = quest_id;
		this.guild_id = guild_id;
		this.attack_id = attack_id;
		this.is_success = is_success;
		this.enemy_ship_basic_facility_hp = enemy_ship_basic_facility_hp;
		this.enemy_ship_add_facility_hp = enemy_ship_add_facility_hp;
		this.enemy_hero_data = enemy_hero_data;
		this.battle_time = battle_time;
		this.object_param = object_param;
		this.damage = damage;
		this.fighting_power = fighting_power;
	}
	public static GameGuildChainEndQuestBattleRequest Create(
		int quest_id,
		int guild_id,
		int attack_id,
		int is_success,
		string enemy_ship_basic_facility_hp,
		string enemy_ship_add_facility_hp,
		string enemy_hero_data,
		int battle_time,
		string object_param,
		string damage,
		string fighting_power)
	{
		return new GameGuildChainEndQuestBattleRequest(
			quest_id,
			guild_id,
			attack_id,
			is_success,
			enemy_ship_basic_facility_hp,
			enemy_ship_add_facility_hp,
			enemy_hero_data,
			battle_time,
			object_param,
			damage,
			fighting_power);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/GuildChainEndQuestBattle.do";
		WWWForm wwwForm = new WWWForm();
		// Each int is converted with ToString, so quest_id 305 is sent as "305". The key strings
		// in AddField are the form keys that are sent, independent of the C# field names, so
		// renaming a field does not change them but editing a key does.
		wwwForm.AddField("quest_id", quest_id.ToString());
		wwwForm.AddField("guild_id", guild_id.ToString());
		wwwForm.AddField("attack_id", attack_id.ToString());
		wwwForm.AddField("is_success", is_success.ToString());
		wwwForm.AddField("enemy_ship_basic_facility_hp", enemy_ship_basic_facility_hp);
		wwwForm.AddField("enemy_ship_add_facility_hp", enemy_ship_add_facility_hp);
		wwwForm.AddField("enemy_hero_data", enemy_hero_data);
		wwwForm.AddField("battle_time", battle_time.ToString());
		wwwForm.AddField("object_param", object_param);
		wwwForm.AddField("damage", damage);
		wwwForm.AddField("fighting_power", fighting_power);
		ServerWebRequest result = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildChainEndQuestBattle", funcs);
		// sessionExist is true here, as for every request in this document except the login one.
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
		// The base URL is NetworkContext.commonURL unchanged; the login and purchase-completion
		// requests instead switch its scheme to https.
		return RequestFactory_Common( rspDelegate,
			rspErrDelegate,
			errmsgHandler,
			errmsgHandlerFatal,
			funcs,
			NetworkContext.commonURL);
	}
	public static ServerWebResponse ResponseFactory ()
	{
		return new GameGuildChainEndQuestBattleResponse ();
	}
}
