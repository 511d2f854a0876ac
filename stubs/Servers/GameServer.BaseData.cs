// Stand-in for the base data server (base_data_url of common/GetUrl.do): the game's master data,
// BaseData, sent whole. Each list is one JSON array under basedata/ (the file is named after the
// list), built into this program.
using System.Reflection;
using System.Text.Json.Nodes;

namespace Servers;

public sealed partial class StandInServer
{
	/// <summary>The base data server's path below BaseUrl (the base_data_url the game server hands out).</summary>
	public const string BaseDataPath = "/basedata/";

	void AddBaseDataRoutes()
	{
		var lists = new JsonObject();
		Assembly self = typeof(StandInServer).Assembly;
		foreach (string resource in self.GetManifestResourceNames().Where(r => r.StartsWith("Servers.basedata.")))
		{
			string list = resource.Substring("Servers.basedata.".Length).Replace(".json", "");
			lists[list] = BaseList(list);
		}
		string reply = new JsonObject { ["res_code"] = 0, ["res_msg"] = "", ["base_data"] = lists }.ToJsonString();
		routes[BaseDataPath + "GetBaseData.do"] = form => reply;
	}

	/// <summary>A base data list (basedata/LIST.json), read anew.</summary>
	static JsonArray BaseList(string list)
	{
		using var stream = typeof(StandInServer).Assembly.GetManifestResourceStream("Servers.basedata." + list + ".json");
		return JsonNode.Parse(stream).AsArray();
	}

	/// <summary>A hard quest's id and area: its normal quest's + this (BaseDataManager.CreateHardQuest).</summary>
	public const int HardQuest = 1000000;

	/// <summary>The quest types that have a hard twin (BaseDataManager.SetQuestList: cultivate, defeat enemy, item challenge,
	/// PvP, event); an awakening quest's twin is never opened: the client's awakening chains hold the normal quests only
	/// (BaseDataManager.GetHeroPersonalDataFromQuestID), and a hard one open on its chart has no person (MapArea.SetBalloon).</summary>
	static readonly int[] HardTwinTypes = { 1, 2, 3, 5, 7 };

	/// <summary>The quests that exist: the rows of questList and the hard twin of each quest of HardTwinTypes, as the
	/// client's BaseDataManager builds them (a row of the twin's id in questList stands instead).</summary>
	public static IEnumerable<JsonNode> QuestRows()
	{
		var rows = BaseList("questList");
		var twins = rows.Where(q => HardTwinTypes.Contains((int)q["type"]) && !rows.Any(r => (int)r["id"] == (int)q["id"] + HardQuest)).Select(HardTwin).ToList();
		return rows.Concat(twins);
	}

	/// <summary>A quest's hard twin as BaseDataManager.CreateHardQuest builds it: id and area + HardQuest, a wait for a
	/// quest (activate_condition 1) moved to that quest's twin, an area it opens (cultivate_map_id) + HardQuest; no ship,
	/// landmark nor fixed reward (CreateHardQuest leaves them out).</summary>
	static JsonNode HardTwin(JsonNode quest)
	{
		JsonNode twin = quest.DeepClone();
		twin["id"] = (int)quest["id"] + HardQuest;
		twin["area_id"] = (int)quest["area_id"] + HardQuest;
		if ((int)quest["activate_condition"] == 1) twin["activate_parameter"] = (int)quest["activate_parameter"] + HardQuest;
		if (((int?)quest["cultivate_map_id"] ?? 0) != 0) twin["cultivate_map_id"] = (int)quest["cultivate_map_id"] + HardQuest;
		twin["win_ship_list"] = new JsonArray();
		twin["win_landmark"] = 0;
		twin["reward_fixed_list"] = new JsonArray();
		return twin;
	}

	/// <summary>A quest's row (null: no such quest).</summary>
	static JsonNode QuestRow(int id) => QuestRows().FirstOrDefault(q => (int)q["id"] == id);
}
