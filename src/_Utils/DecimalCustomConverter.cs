/*
 * JSON converter for decimals. It writes whole values as integer tokens (12.0m → 12, 12.5m → 12.5)
 * and reads a null token as 0.
 */
using System;
using Newtonsoft.Json;

namespace Classic._Utils
{
    public class DecimalCustomConverter : JsonConverter<decimal>
    {
        public override void WriteJson(JsonWriter writer, decimal value, JsonSerializer serializer)
        {
            // اگر مقدار صحیح بود → int بنویس
            if (value == Math.Floor(value))
            {
                writer.WriteValue((long)value);
            }
            else
            {
                writer.WriteValue(value);
            }
        }

        public override decimal ReadJson(JsonReader reader, Type objectType, decimal existingValue, bool hasValue, JsonSerializer serializer)
        {
            // Any non-null token goes through Convert.ToDecimal, so numeric strings are accepted
            // as well.
            return reader.Value != null ? Convert.ToDecimal(reader.Value) : 0m;
        }
    }
}
