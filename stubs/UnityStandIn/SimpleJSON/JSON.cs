// Stand-in for the SimpleJSON library: a JSON node tree read with System.Text.Json. A missing key reads as an
// empty node that equals null, gives "" as Value and 0/false from the As* getters; numbers sent as strings still read as numbers.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text) => JSONNode.Parse(text);
    }

    public class JSONNode
    {
        private enum Kind { Missing, Null, Object, Array, String, Number, Bool }

        private Kind kind;
        private string value = "";
        private readonly Dictionary<string, JSONNode> fields = new Dictionary<string, JSONNode>();
        private readonly List<JSONNode> items = new List<JSONNode>();

        private JSONNode(Kind kind, string value = "") { this.kind = kind; this.value = value; }

        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
                return From(doc.RootElement);
        }

        private static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONNode obj = new JSONNode(Kind.Object);
                    foreach (JsonProperty p in e.EnumerateObject()) obj.fields[p.Name] = From(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    JSONNode arr = new JSONNode(Kind.Array);
                    foreach (JsonElement item in e.EnumerateArray()) arr.items.Add(From(item));
                    return arr;
                case JsonValueKind.String: return new JSONNode(Kind.String, e.GetString());
                case JsonValueKind.Number: return new JSONNode(Kind.Number, e.GetRawText());
                case JsonValueKind.True: return new JSONNode(Kind.Bool, "true");
                case JsonValueKind.False: return new JSONNode(Kind.Bool, "false");
                default: return new JSONNode(Kind.Null);
            }
        }

        public JSONNode this[string key]
        {
            // A missing key gives a detached node. Setting a value on it does not add the key to
            // this object, unlike SimpleJSON, whose lazy node adds the key on assignment.
            get => fields.TryGetValue(key, out JSONNode n) ? n : new JSONNode(Kind.Missing);
            set { kind = Kind.Object; fields[key] = value; }
        }

        public JSONNode this[int index] => index >= 0 && index < items.Count ? items[index] : new JSONNode(Kind.Missing);

        public void Add(string key, JSONNode node) => this[key] = node;

        public int Count => kind == Kind.Object ? fields.Count : kind == Kind.Array ? items.Count : 0;

        public string Value => kind == Kind.Object || kind == Kind.Array ? "" : value;

        public double AsDouble
        {
            get => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
            set { kind = Kind.Number; this.value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        public int AsInt { get => (int)AsDouble; set => AsDouble = value; }
        public float AsFloat => (float)AsDouble;

        public bool AsBool
        {
            get => bool.TryParse(Value, out bool b) ? b : double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d != 0 : Value != "";
            set { kind = Kind.Bool; this.value = value ? "true" : "false"; }
        }

        public static implicit operator JSONNode(string s) => s == null ? new JSONNode(Kind.Null) : new JSONNode(Kind.String, s);
        public static implicit operator JSONNode(int n) => new JSONNode(Kind.Number) { AsInt = n };
        public static implicit operator JSONNode(double n) => new JSONNode(Kind.Number) { AsDouble = n };

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (b == null) return a is null || a.kind == Kind.Missing || a.kind == Kind.Null;
            if (b is string s) return !(a is null) && a.kind != Kind.Missing && a.Value == s;
            return false;
        }

        public static bool operator !=(JSONNode a, object b) => !(a == b);

        public override bool Equals(object obj) => this == obj;
        public override int GetHashCode() => base.GetHashCode();

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        private void Write(StringBuilder sb)
        {
            switch (kind)
            {
                case Kind.Object:
                    sb.Append('{');
                    int i = 0;
                    foreach (KeyValuePair<string, JSONNode> f in fields)
                    {
                        if (i++ > 0) sb.Append(',');
                        sb.Append(JsonSerializer.Serialize(f.Key)).Append(':');
                        f.Value.Write(sb);
                    }
                    sb.Append('}');
                    break;
                case Kind.Array:
                    sb.Append('[');
                    for (int j = 0; j < items.Count; j++)
                    {
                        if (j > 0) sb.Append(',');
                        items[j].Write(sb);
                    }
                    sb.Append(']');
                    break;
                case Kind.String: sb.Append(JsonSerializer.Serialize(value)); break;
                case Kind.Number:
                case Kind.Bool: sb.Append(value); break;
                case Kind.Null: sb.Append("null"); break;
            }
        }
    }
}
