// Stands in for the SimpleJson library (namespace SimpleJson), written over Newtonsoft.Json:
// JSON objects become JsonObject, arrays JsonArray, whole numbers long, other numbers double.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
    }

    public class JsonArray : List<object>
    {
    }

    public static class SimpleJson
    {
        public static object DeserializeObject(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                if (!reader.Read())
                {
                    return null;
                }
                // Malformed text comes out of the reader as Newtonsoft's JsonReaderException here,
                // where the SimpleJson library throws SerializationException.
                object ret = ReadValue(reader);
                if (reader.Read())
                {
                    throw new JsonReaderException("Unexpected content after the JSON value");
                }
                return ret;
            }
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeObject(object json)
        {
            return JsonConvert.SerializeObject(json);
        }

        static object ReadValue(JsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    JsonObject obj = new JsonObject();
                    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                    {
                        string key = (string)reader.Value;
                        reader.Read();
                        obj[key] = ReadValue(reader);
                    }
                    return obj;
                case JsonToken.StartArray:
                    JsonArray arr = new JsonArray();
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    {
                        arr.Add(ReadValue(reader));
                    }
                    return arr;
                case JsonToken.Integer:
                    return reader.Value is long ? reader.Value : double.Parse(reader.Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return reader.Value;
            }
        }
    }
}
