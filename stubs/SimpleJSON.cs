// A small working replacement of SimpleJSON (JSONNode): the parsing is handed to System.Text.Json.
// Only what the project uses: Parse, the string indexer, Value and == against null/objects.
// A missing key gives a "missing" node that equals null and whose Value is "" (SimpleJSON's lazy creator);
// text that is no JSON gives null.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement e; // ValueKind Undefined = a missing key

        JSONNode(JsonElement e) { this.e = e; }

        public static JSONNode Parse(string aJSON)
        {
            try { using (var d = JsonDocument.Parse(aJSON)) return new JSONNode(d.RootElement.Clone()); }
            catch (JsonException) { return null; }
        }

        // a key of an object; null on a node that is no object (as SimpleJSON)
        public JSONNode this[string aKey]
        {
            get
            {
                if (e.ValueKind != JsonValueKind.Object && e.ValueKind != JsonValueKind.Undefined) return null;
                return new JSONNode(e.ValueKind == JsonValueKind.Object && e.TryGetProperty(aKey, out var v) ? v : default);
            }
        }

        public string Value
        {
            get
            {
                switch (e.ValueKind)
                {
                    case JsonValueKind.String: return e.GetString();
                    case JsonValueKind.Number: case JsonValueKind.True: case JsonValueKind.False: case JsonValueKind.Null: return e.GetRawText();
                    default: return "";
                }
            }
        }

        static bool IsNull(object o) { return o == null || o is JSONNode n && (n.e.ValueKind == JsonValueKind.Undefined || n.e.ValueKind == JsonValueKind.Null); }
        public static bool operator ==(JSONNode a, object b) { return ReferenceEquals(a, b) || IsNull(a) && IsNull(b); }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return e.ValueKind == JsonValueKind.Undefined ? "" : e.GetRawText(); }
    }
}
