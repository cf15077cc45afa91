// Stand-in for Boomlagoon JSON: JSONValue, one value of a JSON text (parsing by System.Text.Json).
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONValue
	{
		private double _number;

		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public JSONObject Obj { get; private set; }
		public JSONArray Array { get; private set; }
		public bool Boolean { get; private set; }

		public double Number
		{
			get { return _number; }
			set { _number = value; Type = JSONValueType.Number; }
		}

		public static implicit operator JSONValue(string value) { return new JSONValue { Type = JSONValueType.String, Str = value }; }
		public static implicit operator JSONValue(double value) { return new JSONValue { Number = value }; }
		public static implicit operator JSONValue(bool value) { return new JSONValue { Type = JSONValueType.Boolean, Boolean = value }; }
		public static implicit operator JSONValue(JSONObject value) { return new JSONValue { Type = JSONValueType.Object, Obj = value }; }
		public static implicit operator JSONValue(JSONArray value) { return new JSONValue { Type = JSONValueType.Array, Array = value }; }

		internal static JSONValue From(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var obj = new JSONObject();
					foreach (var property in element.EnumerateObject())
					{
						obj.Add(property.Name, From(property.Value));
					}
					return obj;
				case JsonValueKind.Array:
					var array = new JSONArray();
					foreach (var item in element.EnumerateArray())
					{
						array.Add(From(item));
					}
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return new JSONValue { Type = JSONValueType.Null };
			}
		}

		internal void Write(Utf8JsonWriter writer)
		{
			switch (Type)
			{
				case JSONValueType.String: writer.WriteStringValue(Str); break;
				case JSONValueType.Number: writer.WriteNumberValue(Number); break;
				case JSONValueType.Object: Obj.Write(writer); break;
				case JSONValueType.Array: Array.Write(writer); break;
				case JSONValueType.Boolean: writer.WriteBooleanValue(Boolean); break;
				default: writer.WriteNullValue(); break;
			}
		}
	}
}
