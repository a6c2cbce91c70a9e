/*
 * Dictionary and list types for JSON data that pass string values through
 * JSONEncode.StrEncodeForDeserialize when added. Serialization and parsing are left to
 * JSONConvert.
 */
using System;
using System.Collections.Generic;


namespace TORDEREX.BLL.ShareModule
{
    public class JSONObject : Dictionary<string, object>
    {
        /// <summary>
        /// This Add hides the base one, so calls through a Dictionary-typed reference or the
        /// indexer skip the string encoding. A null value throws on GetType.
        /// </summary>
        public void Add(string key, object value)
        {
            switch (value.GetType().Name)
            {
                case "String":
                    value = JSONEncode.StrEncodeForDeserialize(value.ToString());
                    break;
            }
            base.Add(key, value);
        }

        public override string ToString()
        {
            return JSONConvert.SerializeObject(this);
        }

        public static JSONObject FromObject(string json)
        {
            return JSONConvert.DeserializeObject(json);
        }
    }

    public class JSONArray : List<object>
    {
        public void Add(object item)
        {
            switch (item.GetType().Name)
            {
                case "String":
                    item = JSONEncode.StrEncodeForDeserialize(item.ToString());
                    break;
            }
            base.Add(item);
        }

        public override string ToString()
        {
            return JSONConvert.SerializeArray(this);
        }

        /// <summary>
        /// Returns the parsed array and leaves the instance it is called on unchanged.
        /// </summary>
        public JSONArray FromObject(string json)
        {
            return JSONConvert.DeserializeArray(json);
        }
    }
}
