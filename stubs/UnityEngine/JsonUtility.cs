// Stand-in for UnityEngine.JsonUtility (Unity engine API): public fields (and [SerializeField] ones) to and from JSON.
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static JsonSerializerOptions Options(bool pretty)
		{
			return new JsonSerializerOptions { IncludeFields = true, WriteIndented = pretty };
		}

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, Options(false));
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint));
		}
	}
}
