// Stand-in for UnityEngine.JsonUtility (Unity engine API): JSON of an object's public fields.
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static JsonSerializerOptions Options(bool prettyPrint)
		{
			return new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint };
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint));
		}

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, Options(false));
		}
	}
}
