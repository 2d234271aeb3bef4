// A replacement for the SimpleJSON library that hands the work to System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		private static JsonSerializerOptions m_Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private JsonNode m_Node;

		private JSONNode(JsonNode node)
		{
			m_Node = node;
		}

		public static JSONNode Parse(string text)
		{
			return new JSONNode(JsonNode.Parse(text));
		}

		// A missing key gives a node whose ToString() is null.
		public JSONNode this[string key]
		{
			get { return new JSONNode(m_Node == null ? null : m_Node[key]); }
		}

		public override string ToString()
		{
			return m_Node == null ? "null" : m_Node.ToJsonString(m_Options);
		}
	}
}
