// Stand-in for SimpleJSON (plain stand-in over System.Text.Json): a node reads a parsed value; a key
// that is absent gives an empty node, which reads as "" and 0.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        // Throws on text that is not JSON.
        public static JSONNode Parse(string aJSON) { return new JSONNode(JsonNode.Parse(aJSON)); }
    }

    public class JSONNode
    {
        private readonly JsonNode m_Node;

        internal JSONNode(JsonNode node) { m_Node = node; }

        public virtual JSONNode this[string aKey]
        {
            get
            {
                JsonNode child;
                JsonObject obj = m_Node as JsonObject;
                return new JSONNode(obj != null && obj.TryGetPropertyValue(aKey, out child) ? child : null);
            }
        }

        // A string's text, other values as JSON, "" when empty.
        public string Value
        {
            get
            {
                if (m_Node == null) return "";
                JsonValue v = m_Node as JsonValue;
                return v != null && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : m_Node.ToJsonString();
            }
        }

        public virtual int AsInt { get { return (int)AsDouble; } }
        public virtual float AsFloat { get { return (float)AsDouble; } }

        private double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
        }

        // The node as JSON text (a string keeps its quotes).
        public override string ToString() { return m_Node == null ? "" : m_Node.ToJsonString(); }

        public static implicit operator JSONNode(string s) { return new JSONNode(JsonValue.Create(s)); }

        public static implicit operator string(JSONNode d) { return (object)d == null ? null : d.Value; }

        // Nodes compare by value; an empty node equals "" and null.
        public static bool operator ==(JSONNode a, object b)
        {
            string av = (object)a == null ? "" : a.Value;
            JSONNode bn = b as JSONNode;
            string bv = (object)bn != null ? bn.Value : b == null ? "" : b.ToString();
            return av == bv;
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public override bool Equals(object obj) { return this == obj; }

        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
