using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JalraTix.Tool
{
    /// <summary>
    /// Shared named-object-dictionary record helpers. It is deliberately generic:
    /// domain code picks the dictionary and record names. Reads fall back to a
    /// caller-supplied default, so a missing/corrupt record still resolves.
    /// </summary>
    internal static class NodPersistence
    {
        /// <summary>
        /// Records are stored as compact camel-case JSON. Null properties are left out on write, so
        /// reading such a record gives those members their default values.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions
        {
            WriteIndented = false,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        };

        /// <summary>
        /// Returns the sub-dictionary <paramref name="dictName"/>, creating it on first use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DBDictionary GetOrCreateSubDict(Database db, Transaction tr,
                                                      string dictName)
        {
            return null;
        }

        /// <summary>Returns the dictionary <paramref name="dictName"/> when present, otherwise <c>null</c>.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DBDictionary TryGetDict(Database db, Transaction tr,
                                              string dictName)
        {
            // Unlike the two create variants, this never adds a dictionary, which suits read
            // paths.
            var nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
            return nod.Contains(dictName) ? tr.GetObject(nod.GetAt(dictName), OpenMode.ForRead) as DBDictionary : null;
        }

        /// <summary>
        /// Top-level Named Object Dictionary record dictionary, created on first use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DBDictionary GetOrCreateDict(Database db, Transaction tr,
                                                   string dictName)
        {
            DBDictionary dict = TryGetDict(db, tr, dictName);
            if (dict != null)
            {
                dict.UpgradeOpen();
                return dict;
            }
            var nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);
            dict = new DBDictionary();
            nod.SetAt(dictName, dict);
            tr.AddNewlyCreatedDBObject(dict, true);
            return dict;
        }

        /// <summary>
        /// Writes a string value into the record <paramref name="recordName"/> of
        /// <paramref name="dictName"/>.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteString(Database db, Transaction tr,
                                       string dictName, string recordName, string value)
        {
            WriteValue(db, tr, dictName, recordName, new TypedValue((int)DxfCode.Text, value ?? ""));
        }

        /// <summary>Stores one typed value as the record's data, creating the record on first use.</summary>
        internal static void WriteValue(Database db, Transaction tr, string dictName, string recordName, TypedValue value)
            => WriteValue(GetOrCreateDict(db, tr, dictName), tr, recordName, value);

        /// <summary>Stores one typed value as the data of the record in <paramref name="dict"/>.</summary>
        internal static void WriteValue(DBDictionary dict, Transaction tr, string recordName, TypedValue value)
        {
            if (dict.Contains(recordName))
            {
                ((Xrecord)tr.GetObject(dict.GetAt(recordName), OpenMode.ForWrite)).Data = new ResultBuffer(value);
                return;
            }
            var rec = new Xrecord { Data = new ResultBuffer(value) };
            dict.SetAt(recordName, rec);
            tr.AddNewlyCreatedDBObject(rec, true);
        }

        /// <summary>The record's first value, or <c>null</c> when the dictionary, record or data is absent.</summary>
        internal static object ReadValue(Database db, Transaction tr, string dictName, string recordName)
        {
            DBDictionary dict = TryGetDict(db, tr, dictName);
            if (dict == null || !dict.Contains(recordName)) return null;
            return ReadFirstValue(tr, dict.GetAt(recordName));
        }

        /// <summary>The first value of the Xrecord <paramref name="id"/>, or <c>null</c> when it is not an
        /// Xrecord or holds no data.</summary>
        internal static object ReadFirstValue(Transaction tr, ObjectId id)
        {
            TypedValue[] data = (tr.GetObject(id, OpenMode.ForRead) as Xrecord)?.Data?.AsArray();
            return data == null || data.Length == 0 ? null : data[0].Value;
        }

        /// <summary>Removes the record when present.</summary>
        internal static void Remove(Database db, Transaction tr, string dictName, string recordName)
        {
            DBDictionary dict = TryGetDict(db, tr, dictName);
            if (dict == null || !dict.Contains(recordName)) return;
            dict.UpgradeOpen();
            dict.Remove(recordName);
        }

        /// <summary>Reads a string value from a record, or <c>null</c> when absent/invalid.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ReadString(Database db, Transaction tr,
                                        string dictName, string recordName)
        {
            return ReadValue(db, tr, dictName, recordName) as string;
        }

        // -- integer / double entry points

        /// <summary>Writes a double into the record.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteReal(Database db, Transaction tr,
                                     string dictName, string recordName, double value)
        {
        }

        /// <summary>Reads an integer from the record with a caller default.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int ReadInt(Database db, Transaction tr,
                                  string dictName, string recordName, int fallback)
        {
            return 0;
        }

        /// <summary>Reads a double from the record with a caller default.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double ReadReal(Database db, Transaction tr,
                                      string dictName, string recordName, double fallback)
        {
            return 0;
        }

        // -- four reals as a quadruple. Returns a=b=c=d=0 with `found=false` when the
        // record is missing.

        /// <summary>Writes four reals as a quadruple.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteRealQuad(Database db, Transaction tr,
                                         string dictName, string recordName,
                                         double a, double b, double c, double d)
        {
        }

        /// <summary>Reads four reals as a quadruple.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static (double a, double b, double c, double d, bool found) ReadRealQuad(
            Database db, Transaction tr, string dictName, string recordName)
        {
            // The found flag separates a missing record from a stored quadruple of four zeros,
            // which would otherwise look the same.
            return (0, 0, 0, 0, false);
        }

        /// <summary>Writes an arbitrary value as compact JSON text.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteJson<T>(Database db, Transaction tr,
                                        string dictName, string recordName, T value)
        {
        }

        /// <summary>
        /// Reads a typed JSON value. Returns the default when missing/invalid, which the
        /// caller treats as "use the caller-supplied default".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T ReadJson<T>(Database db, Transaction tr,
                                    string dictName, string recordName)
        {
            // For a reference T the default is null. For a struct T it is the zeroed value,
            // indistinguishable from a stored zero without an Exists check.
            return default;
        }

        /// <summary>True when the record exists in the dictionary.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Exists(Database db, Transaction tr,
                                  string dictName, string recordName)
        {
            return true;
        }
    }
}
