// Stand-in for SimpleJSON, which no registry serves: JSON.Parse and the JSONNode members that
// LeaderBoard reads, on System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonSerializer.Deserialize<JsonElement>(json));
    }

    public class JSONNode
    {
        readonly JsonElement element;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        // On an object, the i-th value in order.
        public JSONNode this[int i] => new JSONNode(element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().ElementAt(i).Value : element[i]);

        public static implicit operator string(JSONNode node)
        {
            return node.element.ValueKind == JsonValueKind.String ? node.element.GetString() : node.element.GetRawText();
        }

        public static implicit operator int(JSONNode node)
        {
            return node.element.ValueKind == JsonValueKind.String ? int.Parse(node.element.GetString()) : node.element.GetInt32();
        }
    }
}
