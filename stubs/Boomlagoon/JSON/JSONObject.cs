// Stand-in for Boomlagoon JSON: JSONObject, keys in insertion order; Parse hands the text to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		private readonly List<string> _keys = new List<string>();
		private readonly Dictionary<string, JSONValue> _values = new Dictionary<string, JSONValue>();

		/// <summary>
		/// Null for empty text, invalid JSON or a text that is not an object.
		/// </summary>
		public static JSONObject Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			try
			{
				using (var document = JsonDocument.Parse(text))
				{
					return document.RootElement.ValueKind == JsonValueKind.Object ? JSONValue.From(document.RootElement).Obj : null;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// A missing key gives null.
		/// </summary>
		public JSONValue this[string key]
		{
			get
			{
				JSONValue value;
				return _values.TryGetValue(key, out value) ? value : null;
			}
		}

		/// <summary>
		/// An existing key keeps its place and takes the new value.
		/// </summary>
		public void Add(string key, JSONValue value)
		{
			if (!_values.ContainsKey(key))
			{
				_keys.Add(key);
			}
			_values[key] = value;
		}

		public void Remove(string key)
		{
			_keys.Remove(key);
			_values.Remove(key);
		}

		public bool ContainsKey(string key)
		{
			return _values.ContainsKey(key);
		}

		public JSONArray GetArray(string key)
		{
			var value = this[key];
			return value != null ? value.Array : null;
		}

		public JSONObject GetObject(string key)
		{
			var value = this[key];
			return value != null ? value.Obj : null;
		}

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
		{
			foreach (var key in _keys)
			{
				yield return new KeyValuePair<string, JSONValue>(key, _values[key]);
			}
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public override string ToString()
		{
			var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				Write(writer);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		internal void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			foreach (var key in _keys)
			{
				writer.WritePropertyName(key);
				_values[key].Write(writer);
			}
			writer.WriteEndObject();
		}
	}
}
