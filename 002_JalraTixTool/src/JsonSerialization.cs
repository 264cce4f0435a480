/*
 * Wraps System.Text.Json for arrays of flat objects. Parse gives a disposable Document whose Root
 * yields Element values. EnumerateArray walks an array, and GetString reads a string property,
 * returning null for anything else. ArrayWriter writes objects into an in-memory UTF-8 buffer, and
 * End appends the whole array as text to the caller's StringBuilder. Dispose must follow to
 * release the writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace JalraTix.Tool
{
    /// <summary>Small reading and writing helpers over System.Text.Json for arrays of flat objects.</summary>
    internal static class JsonSerialization
    {
        public static Document Parse(string json) => new Document(JsonDocument.Parse(json));

        internal sealed class Document : IDisposable
        {
            /// <summary>
            /// Elements read from Root rely on this JsonDocument's pooled memory, so they must not
            /// be used after Dispose.
            /// </summary>
            private readonly JsonDocument _doc;
            internal Document(JsonDocument doc) { _doc = doc; }
            public Element Root => new Element(_doc.RootElement);
            public void Dispose() => _doc.Dispose();
        }

        internal readonly struct Element
        {
            private readonly JsonElement _e;
            internal Element(JsonElement e) { _e = e; }

            public IEnumerable<Element> EnumerateArray()
            {
                // JsonElement.EnumerateArray throws InvalidOperationException when the element is
                // not an array.
                foreach (JsonElement e in _e.EnumerateArray()) yield return new Element(e);
            }

            /// <summary>The named string property, or null when it is absent or not a string.</summary>
            public string GetString(string name)
                => _e.ValueKind == JsonValueKind.Object && _e.TryGetProperty(name, out JsonElement p)
                   && p.ValueKind == JsonValueKind.String ? p.GetString() : null;
        }

        /// <summary>Writes one JSON array into the builder when <see cref="End"/> is called.</summary>
        internal sealed class ArrayWriter : IDisposable
        {
            private readonly StringBuilder _sb;
            private readonly MemoryStream _stream = new MemoryStream();
            private readonly Utf8JsonWriter _w;

            public ArrayWriter(StringBuilder sb)
            {
                _sb = sb;
                _w = new Utf8JsonWriter(_stream);
                _w.WriteStartArray();
            }

            public void BeginObject() => _w.WriteStartObject();
            public void WriteString(string name, string value) => _w.WriteString(name, value);
            public void EndObject() => _w.WriteEndObject();

            /// <summary>
            /// Call this once, after the last EndObject. Nothing reaches the builder before then,
            /// because the writer's output stays in the stream until Flush.
            /// </summary>
            public void End()
            {
                _w.WriteEndArray();
                _w.Flush();
                _sb.Append(Encoding.UTF8.GetString(_stream.ToArray()));
            }

            public void Dispose() => _w.Dispose();
        }
    }
}
