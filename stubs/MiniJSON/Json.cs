// Stand-in for the MiniJSON library (MiniJSON.Json): JSON text to and from Dictionary<string, object>,
// List<object>, string, long, double, bool and null, handing on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Returns null when the text is not valid JSON.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;

            try
            {
                using (var document = JsonDocument.Parse(json))
                {
                    return ToObject(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream))
                {
                    Write(writer, obj);
                }

                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                    {
                        dict[property.Name] = ToObject(property.Value);
                    }

                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }

                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long number;
                    if (element.TryGetInt64(out number))
                        return number;
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter writer, object obj)
        {
            switch (obj)
            {
                case null:
                    writer.WriteNullValue();
                    break;
                case string text:
                    writer.WriteStringValue(text);
                    break;
                case bool flag:
                    writer.WriteBooleanValue(flag);
                    break;
                case IDictionary dict:
                    writer.WriteStartObject();
                    foreach (DictionaryEntry entry in dict)
                    {
                        writer.WritePropertyName(entry.Key.ToString());
                        Write(writer, entry.Value);
                    }

                    writer.WriteEndObject();
                    break;
                case IEnumerable list:
                    writer.WriteStartArray();
                    foreach (var item in list)
                    {
                        Write(writer, item);
                    }

                    writer.WriteEndArray();
                    break;
                case float or double or decimal:
                    // NaN and infinities make Utf8JsonWriter throw an ArgumentException here,
                    // whereas MiniJSON writes them as text without throwing.
                    writer.WriteNumberValue(Convert.ToDouble(obj));
                    break;
                case sbyte or byte or short or ushort or int or uint or long:
                    writer.WriteNumberValue(Convert.ToInt64(obj));
                    break;
                case ulong unsigned:
                    writer.WriteNumberValue(unsigned);
                    break;
                default:
                    writer.WriteStringValue(obj.ToString());
                    break;
            }
        }
    }
}
