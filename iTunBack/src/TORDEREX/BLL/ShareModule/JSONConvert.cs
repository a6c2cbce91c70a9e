/*
 * Converts between JSON text and JSONObject and JSONArray trees. JavaScriptSerializer parses the
 * text and a hand-written writer emits it. Parsing recurses through the parsed containers and
 * escapes each string value on the way in. Writing recurses the same way and escapes keys as it
 * writes them, but only quotes the string values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.Script.Serialization;

namespace TORDEREX.BLL.ShareModule
{
    /// <summary>
    /// JSON text to JSONObject/JSONArray and back. String values are kept encoded, as
    /// JSONObject.Add stores them, so they are written out as they are.
    /// </summary>
    public static class JSONConvert
    {
        public static string SerializeObject(JSONObject obj)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in obj)
            {
                // The builder is empty only before the first pair, so its length chooses between
                // the opening brace and a comma; keys a and b give {"a":1,"b":2}.
                sb.Append(sb.Length == 0 ? "{\"" : ",\"").Append(JSONEncode.StrEncodeForDeserialize(pair.Key)).Append("\":");
                sb.Append(SerializeValue(pair.Value));
            }
            return sb.Length == 0 ? "{}" : sb.Append('}').ToString();
        }

        public static string SerializeArray(JSONArray array)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object item in array)
            {
                sb.Append(sb.Length == 0 ? "[" : ",").Append(SerializeValue(item));
            }
            return sb.Length == 0 ? "[]" : sb.Append(']').ToString();
        }

        /// <summary>
        /// Returns null for empty text or text that is not a JSON object; nested objects and arrays
        /// come back as JSONObject and JSONArray.
        /// </summary>
        public static JSONObject DeserializeObject(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            // A top-level JSON array parses, but the as-cast turns it into null.
            return ToJSON(new JavaScriptSerializer().DeserializeObject(json)) as JSONObject;
        }

        public static JSONArray DeserializeArray(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            return ToJSON(new JavaScriptSerializer().DeserializeObject(json)) as JSONArray;
        }

        private static object ToJSON(object value)
        {
            // JavaScriptSerializer yields Dictionary<string, object> for objects and object[] for
            // arrays, so these casts find the containers and anything else is a leaf.
            IDictionary<string, object> dict = value as IDictionary<string, object>;
            if (dict != null)
            {
                JSONObject obj = new JSONObject();
                foreach (KeyValuePair<string, object> pair in dict)
                    obj[pair.Key] = ToJSON(pair.Value);
                return obj;
            }
            object[] items = value as object[];
            if (items != null)
            {
                List<object> array = new JSONArray();
                foreach (object item in items)
                    array.Add(ToJSON(item));
                return array;
            }
            string str = value as string;
            // A parsed value a"b is stored as a\"b, so SerializeValue can place it between quotes
            // unchanged; numbers, bools and null pass through as parsed.
            return str != null ? JSONEncode.StrEncodeForDeserialize(str) : value;
        }

        private static string SerializeValue(object value)
        {
            if (value == null)
                return "null";
            if (value is string)
                return "\"" + value + "\"";
            // This comes before the fallback so that booleans are written as lowercase true and
            // false, not as the quoted "True" from ToString.
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is JSONObject)
                return SerializeObject((JSONObject)value);
            if (value is JSONArray)
                return SerializeArray((JSONArray)value);
            // Invariant culture keeps a dot as the decimal point, so 1.5 stays 1.5 under a culture
            // that writes 1,5.
            if (value is IFormattable)
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return "\"" + JSONEncode.StrEncodeForDeserialize(value.ToString()) + "\"";
        }
    }

    public static class JSONEncode
    {
        /// <summary>
        /// Escapes quotes, backslashes and control characters, so the text can stand between the
        /// quotes of a JSON string.
        /// </summary>
        public static string StrEncodeForDeserialize(string str)
        {
            // A null input throws here on str.Length.
            StringBuilder sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
