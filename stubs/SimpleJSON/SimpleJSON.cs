// Stand-in for the SimpleJSON parser: JSON.Parse and the node members the scripts use, handing
// on to System.Text.Json.
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;
        internal JSONNode(JsonNode node) { this.node = node; }

        /// <summary>A missing member reads as an empty node.</summary>
        public JSONNode this[string key] { get { return new JSONNode(node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? v : null); } }
        public JSONNode this[int index] { get { return new JSONNode(node is JsonArray a && index >= 0 && index < a.Count ? a[index] : null); } }

        public int Count { get { return node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0; } }

        public string Value
        {
            get
            {
                if (node is JsonValue v) return v.TryGetValue(out string s) ? s : v.ToJsonString();
                // An object or array gives its JSON text here, whereas in SimpleJSON such a node's
                // Value is an empty string.
                return node == null ? "" : node.ToJsonString();
            }
        }

        public int AsInt { get { return (int)AsDouble; } }
        public float AsFloat { get { return (float)AsDouble; } }
        double AsDouble { get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0; } }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text) { return new JSONNode(JsonNode.Parse(text)); }
    }
}
