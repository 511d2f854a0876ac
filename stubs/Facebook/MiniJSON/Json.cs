// Stand-in for Facebook.MiniJSON.Json (the small JSON writer bundled with the Facebook SDK for Unity):
// writes dictionaries, lists, strings, numbers, booleans and null as JSON text.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			var builder = new StringBuilder();
			SerializeValue(obj, builder);
			return builder.ToString();
		}

		private static void SerializeValue(object value, StringBuilder builder)
		{
			if (value == null)
			{
				builder.Append("null");
			}
			else if (value is string || value is char)
			{
				SerializeString(value.ToString(), builder);
			}
			else if (value is bool)
			{
				builder.Append((bool)value ? "true" : "false");
			}
			else if (value is IDictionary)
			{
				var dictionary = (IDictionary)value;
				bool first = true;
				builder.Append('{');
				foreach (DictionaryEntry entry in dictionary)
				{
					if (!first)
					{
						builder.Append(',');
					}
					SerializeString(entry.Key.ToString(), builder);
					builder.Append(':');
					SerializeValue(entry.Value, builder);
					first = false;
				}
				builder.Append('}');
			}
			else if (value is IList)
			{
				bool first = true;
				builder.Append('[');
				foreach (object item in (IList)value)
				{
					if (!first)
					{
						builder.Append(',');
					}
					SerializeValue(item, builder);
					first = false;
				}
				builder.Append(']');
			}
			else if (value is float || value is double || value is decimal)
			{
				// A float is widened to double first, so 0.1f comes out as 0.10000000149011612
				// rather than MiniJSON's 0.1.
				builder.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is IConvertible && value.GetType().IsPrimitive)
			{
				builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			else
			{
				SerializeString(value.ToString(), builder);
			}
		}

		private static void SerializeString(string str, StringBuilder builder)
		{
			builder.Append('"');
			foreach (char c in str)
			{
				switch (c)
				{
				case '"': builder.Append("\\\""); break;
				case '\\': builder.Append("\\\\"); break;
				case '\b': builder.Append("\\b"); break;
				case '\f': builder.Append("\\f"); break;
				case '\n': builder.Append("\\n"); break;
				case '\r': builder.Append("\\r"); break;
				case '\t': builder.Append("\\t"); break;
				default:
					if (c < ' ')
					{
						builder.Append("\\u").Append(((int)c).ToString("x4"));
					}
					else
					{
						builder.Append(c);
					}
					break;
				}
			}
			builder.Append('"');
		}
	}
}
