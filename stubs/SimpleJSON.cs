// Stand-in for the SimpleJSON library: JSON nodes that parse and write real JSON, with
// System.Text.Json doing the parsing.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        public virtual JSONNode this[string key] { get { return null; } set { } }
        public virtual string Value { get { return ""; } set { } }
        public virtual int AsInt { get { int v; int.TryParse(Value, out v); return v; } }
        public virtual bool AsBool { get { return Value == "true" || Value == "1"; } }
        public virtual void Add(string key, JSONNode item) { }
        public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }
    }

    public class JSONData : JSONNode
    {
        string data;
        public JSONData(string data) { this.data = data; }
        public override string Value { get { return data; } set { data = value; } }
        public override string ToString() { return JsonSerializer.Serialize(data); }
    }

    public class JSONClass : JSONNode
    {
        readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();
        public override JSONNode this[string key]
        {
            // A missing key gives null in this stub, unlike SimpleJSON, which returns a
            // lazy-creator node.
            get { JSONNode n; return items.TryGetValue(key, out n) ? n : null; }
            set { items[key] = value; }
        }
        public override void Add(string key, JSONNode item) { items[key] = item; }
        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var kv in items) parts.Add(JsonSerializer.Serialize(kv.Key) + ":" + kv.Value);
            return "{" + string.Join(",", parts) + "}";
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (var doc = JsonDocument.Parse(text)) return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.Object)
                return new JSONData(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText());
            var c = new JSONClass();
            foreach (var p in e.EnumerateObject()) c.Add(p.Name, From(p.Value));
            return c;
        }
    }
}
