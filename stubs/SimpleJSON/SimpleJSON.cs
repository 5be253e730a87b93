// Stand-in for the SimpleJSON library that the code names (not served by the package registry):
// a small parser and node tree. A key or index that is not there gives a node that equals null
// and reads as 0, false or null, as does a JSON null.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON {
    /// <summary>
    /// The real library's JSONNode also turns back into JSON text through ToString and has indexer
    /// setters that add or replace children; this stub only reads, and its ToString gives the type
    /// name.
    /// </summary>
    public class JSONNode {
        /// <summary>The node's key in its parent object.</summary>
        public string Key { get; internal set; }

        /// <summary>
        /// The real base node's indexers give null, so indexing into a string or number node there
        /// yields null; here they give an empty node that equals null and can be indexed further.
        /// </summary>
        public virtual JSONNode this[string key] { get { return new JSONNode(); } }

        public virtual JSONNode this[int index] { get { return new JSONNode(); } }

        public virtual int Count { get { return 0; } }

        public virtual string Value { get { return ""; } }

        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

        public int AsInt {
            get {
                double value;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? (int)value : 0;
            }
        }

        public bool AsBool {
            get {
                bool value;
                // A value of "0" reads as false here, while the real library treats any nonempty
                // text other than true or false as true, so "0" is true there.
                return bool.TryParse(Value, out value) ? value : Value.Length > 0 && Value != "0";
            }
        }

        /// <summary>True for a missing node and for a JSON null.</summary>
        protected virtual bool IsNull { get { return true; } }

        public static implicit operator string(JSONNode node) {
            return node == null ? null : node.Value;
        }

        public static bool operator ==(JSONNode a, object b) {
            if (b == null) {
                return (object)a == null || a.IsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b) {
            return !(a == b);
        }

        public override bool Equals(object obj) {
            return this == obj;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }

    /// <summary>A string, number or boolean.</summary>
    public class JSONData : JSONNode {
        private readonly string value;

        public JSONData(string value) {
            this.value = value;
        }

        public override string Value { get { return value; } }

        protected override bool IsNull { get { return false; } }
    }

    public class JSONClass : JSONNode {
        private readonly Dictionary<string, JSONNode> children = new Dictionary<string, JSONNode>();
        private readonly List<JSONNode> order = new List<JSONNode>();

        public override JSONNode this[string key] {
            get {
                JSONNode child;
                return children.TryGetValue(key, out child) ? child : new JSONNode();
            }
        }

        public override JSONNode this[int index] {
            get { return index >= 0 && index < order.Count ? order[index] : new JSONNode(); }
        }

        public override int Count { get { return order.Count; } }

        public override IEnumerable<JSONNode> Childs { get { return order; } }

        protected override bool IsNull { get { return false; } }

        public void Add(string key, JSONNode child) {
            child.Key = key;
            order.Remove(this[key]);
            children[key] = child;
            order.Add(child);
        }
    }

    public class JSONArray : JSONNode {
        private readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index] {
            get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); }
        }

        public override int Count { get { return items.Count; } }

        public override IEnumerable<JSONNode> Childs { get { return items; } }

        protected override bool IsNull { get { return false; } }

        public void Add(JSONNode item) {
            items.Add(item);
        }
    }

    public static class JSON {
        /// <summary>Parses JSON text: objects, arrays, strings with escapes, numbers, true, false, null.</summary>
        public static JSONNode Parse(string text) {
            int position = 0;
            JSONNode node = ParseValue(text, ref position);
            SkipSpace(text, ref position);
            if (position != text.Length) {
                throw new System.FormatException("JSON: unexpected text at " + position);
            }
            return node;
        }

        private static JSONNode ParseValue(string text, ref int position) {
            SkipSpace(text, ref position);
            if (position >= text.Length) {
                throw new System.FormatException("JSON: unexpected end");
            }
            char c = text[position];
            if (c == '{') {
                JSONClass result = new JSONClass();
                position++;
                while (!TryClose(text, ref position, '}')) {
                    SkipSpace(text, ref position);
                    string key = ParseString(text, ref position);
                    SkipSpace(text, ref position);
                    Expect(text, ref position, ':');
                    result.Add(key, ParseValue(text, ref position));
                }
                return result;
            }
            if (c == '[') {
                JSONArray result = new JSONArray();
                position++;
                while (!TryClose(text, ref position, ']')) {
                    result.Add(ParseValue(text, ref position));
                }
                return result;
            }
            if (c == '"') {
                return new JSONData(ParseString(text, ref position));
            }
            int start = position;
            while (position < text.Length && ",}] \t\r\n".IndexOf(text[position]) < 0) {
                position++;
            }
            string word = text.Substring(start, position - start);
            double number;
            if (word == "null") {
                return new JSONNode();
            }
            if (word == "true" || word == "false" || double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
                return new JSONData(word);
            }
            throw new System.FormatException("JSON: unexpected '" + word + "' at " + start);
        }

        /// <summary>Skips a comma between items; true at the closing bracket, which it passes.</summary>
        private static bool TryClose(string text, ref int position, char close) {
            SkipSpace(text, ref position);
            if (position < text.Length && text[position] == close) {
                position++;
                return true;
            }
            if (position < text.Length && text[position] == ',') {
                position++;
            }
            return false;
        }

        private static string ParseString(string text, ref int position) {
            Expect(text, ref position, '"');
            StringBuilder result = new StringBuilder();
            while (position < text.Length && text[position] != '"') {
                char c = text[position++];
                if (c == '\\' && position < text.Length) {
                    char escaped = text[position++];
                    switch (escaped) {
                        case 'n': result.Append('\n'); break;
                        case 't': result.Append('\t'); break;
                        case 'r': result.Append('\r'); break;
                        case 'b': result.Append('\b'); break;
                        case 'f': result.Append('\f'); break;
                        case 'u':
                            result.Append((char)int.Parse(text.Substring(position, 4), NumberStyles.HexNumber));
                            position += 4;
                            break;
                        default: result.Append(escaped); break;
                    }
                } else {
                    result.Append(c);
                }
            }
            Expect(text, ref position, '"');
            return result.ToString();
        }

        private static void Expect(string text, ref int position, char expected) {
            if (position >= text.Length || text[position] != expected) {
                throw new System.FormatException("JSON: expected '" + expected + "' at " + position);
            }
            position++;
        }

        private static void SkipSpace(string text, ref int position) {
            while (position < text.Length && char.IsWhiteSpace(text[position])) {
                position++;
            }
        }
    }
}
