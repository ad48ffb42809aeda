using System;
using System.Globalization;
using Newtonsoft.Json;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 布尔值的JSON转换：读入 true/false、1/0 或 "1"/"0"，写出整数 1/0
    /// </summary>
    public class BoolConvert : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool) || objectType == typeof(bool?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return objectType == typeof(bool?) ? null : (object)false;
            if (reader.TokenType == JsonToken.Boolean)
                return (bool)reader.Value;
            string text = Convert.ToString(reader.Value, CultureInfo.InvariantCulture);
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue((bool)value ? 1 : 0);
        }
    }

    /// <summary>
    /// 布尔值的JSON转换：读入同 BoolConvert，写出字符串 "1"/"0"
    /// </summary>
    public class BoolConverts : BoolConvert
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue((bool)value ? "1" : "0");
        }
    }
}
