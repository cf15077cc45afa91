// Stand-in for Boomlagoon JSON: JSONArray, an ordered list of values.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONArray : IEnumerable<JSONValue>
	{
		private readonly List<JSONValue> _values = new List<JSONValue>();

		public int Length { get { return _values.Count; } }

		public JSONValue this[int index] { get { return _values[index]; } }

		public void Add(JSONValue value)
		{
			_values.Add(value);
		}

		public IEnumerator<JSONValue> GetEnumerator() { return _values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		internal void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (var value in _values)
			{
				value.Write(writer);
			}
			writer.WriteEndArray();
		}
	}
}
