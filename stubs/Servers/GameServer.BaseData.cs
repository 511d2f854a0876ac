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

	/// <summary>The quests that exist: the rows of questList.</summary>
	public static IEnumerable<JsonNode> QuestRows() => BaseList("questList");

	/// <summary>A quest's row (null: no such quest).</summary>
	static JsonNode QuestRow(int id) => QuestRows().FirstOrDefault(q => (int)q["id"] == id);
}
