// Stand-in for the vendored JSONObject library (ExternalUtils.JSON): a thin wrapper over System.Text.Json with the members the game calls.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ExternalUtils.JSON
{
	public class JSONObject
	{
		static readonly JsonSerializerOptions printing = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly JsonNode node;

		public JSONObject()
		{
			node = new JsonObject();
		}

		public JSONObject(string json)
		{
			node = JsonNode.Parse(json);
		}

		JSONObject(JsonNode node)
		{
			this.node = node;
		}

		public static JSONObject Create(string json)
		{
			return new JSONObject(json);
		}

		public string str
		{
			get
			{
				JsonValue value = node as JsonValue;
				string text;
				return value != null && value.TryGetValue(out text) ? text : null;
			}
		}

		public JSONObject this[string name]
		{
			get
			{
				JsonObject jsonObject = node as JsonObject;
				JsonNode field;
				return jsonObject != null && jsonObject.TryGetPropertyValue(name, out field) ? new JSONObject(field) : null;
			}
		}

		public void AddField(string name, string value)
		{
			node.AsObject().Add(name, value);
		}

		public Dictionary<string, string> ToDictionary()
		{
			JsonObject jsonObject = node as JsonObject;
			if (jsonObject == null)
				return null;
			Dictionary<string, string> result = new Dictionary<string, string>();
			foreach (KeyValuePair<string, JsonNode> field in jsonObject)
			{
				string text = new JSONObject(field.Value).str;
				// Non-string values become JSON text here, so nested values stay and booleans read
				// true; the JSONObject library omits nested values and writes True.
				result[field.Key] = text ?? (field.Value == null ? "null" : field.Value.ToJsonString(printing));
			}
			return result;
		}

		public override string ToString()
		{
			return node == null ? "null" : node.ToJsonString(printing);
		}
	}
}
