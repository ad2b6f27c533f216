// Stand-in for FullSerializer's fsJsonParser and fsJsonPrinter, written from the game's callers; the text layer is System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace FullSerializer
{
    public static class fsJsonParser
    {
        /// <summary>
        /// Throws on text that is not JSON.
        /// </summary>
        public static fsData Parse(string _input)
        {
            using (var document = JsonDocument.Parse(_input, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                return Convert(document.RootElement);
            }
        }

        static fsData Convert(JsonElement _element)
        {
            switch (_element.ValueKind)
            {
                case JsonValueKind.Object:
                    var members = new Dictionary<string, fsData>();
                    foreach (var property in _element.EnumerateObject())
                    {
                        members[property.Name] = Convert(property.Value);
                    }
                    return new fsData(members);
                case JsonValueKind.Array:
                    var items = new List<fsData>();
                    foreach (var item in _element.EnumerateArray())
                    {
                        items.Add(Convert(item));
                    }
                    return new fsData(items);
                case JsonValueKind.String:
                    return new fsData(_element.GetString());
                case JsonValueKind.Number:
                    long integer;
                    return _element.TryGetInt64(out integer) ? new fsData(integer) : new fsData(_element.GetDouble());
                case JsonValueKind.True:
                    return new fsData(true);
                case JsonValueKind.False:
                    return new fsData(false);
                default:
                    return fsData.Null;
            }
        }
    }

    public static class fsJsonPrinter
    {
        public static string CompressedJson(fsData _data)
        {
            return Print(_data, false);
        }

        public static string PrettyJson(fsData _data)
        {
            return Print(_data, true);
        }

        static string Print(fsData _data, bool _indented)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = _indented, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(writer, _data);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter _writer, fsData _data)
        {
            switch (_data.Value)
            {
                case null:
                    _writer.WriteNullValue();
                    break;
                case bool flag:
                    _writer.WriteBooleanValue(flag);
                    break;
                case long integer:
                    _writer.WriteNumberValue(integer);
                    break;
                case double number:
                    if (double.IsFinite(number))
                    {
                        _writer.WriteNumberValue(number);
                    }
                    else
                    {
                        _writer.WriteStringValue(number.ToString(CultureInfo.InvariantCulture));
                    }
                    break;
                case string text:
                    _writer.WriteStringValue(text);
                    break;
                case List<fsData> items:
                    _writer.WriteStartArray();
                    foreach (var item in items)
                    {
                        Write(_writer, item);
                    }
                    _writer.WriteEndArray();
                    break;
                case Dictionary<string, fsData> members:
                    _writer.WriteStartObject();
                    foreach (var member in members)
                    {
                        _writer.WritePropertyName(member.Key);
                        Write(_writer, member.Value);
                    }
                    _writer.WriteEndObject();
                    break;
                default:
                    throw new InvalidOperationException("Unexpected value in fsData: " + _data.Value.GetType());
            }
        }
    }
}
