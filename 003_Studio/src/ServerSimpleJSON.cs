using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// JSON text read into the shapes that the server parse helpers read: an object is a
/// Dictionary&lt;string, object&gt;, an array a List&lt;object&gt;, a whole number a long (a double when
/// integer_as_long is false), other numbers a double, and strings, true, false and null as they are.
/// </summary>
public class ServerSimpleJSON
{
	string m_text;
	bool m_integer_as_long;

	public ServerSimpleJSON(string text, bool integer_as_long)
	{
		m_text = text;
		m_integer_as_long = integer_as_long;
	}

	public object parse()
	{
		using (JsonDocument document = JsonDocument.Parse(m_text))
		{
			return ToObject(document.RootElement);
		}
	}

	object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject()) dictionary[property.Name] = ToObject(property.Value);
				return dictionary;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray()) list.Add(ToObject(item));
				return list;
			case JsonValueKind.String: return element.GetString();
			case JsonValueKind.Number:
				long l;
				if (m_integer_as_long && element.TryGetInt64(out l)) return l;
				return element.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
