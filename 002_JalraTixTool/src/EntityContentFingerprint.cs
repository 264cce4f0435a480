/*
 * Computes a content fingerprint for an entity by having it file itself out into a filer that
 * hashes each written value instead of keeping it. Every write call becomes a tagged text record
 * that is appended to an incremental SHA-256 and counted, and Finish returns "count:HEX". Doubles
 * are rendered in the shortest invariant scientific form that round-trips, and ids go through
 * HandleTextAccess. The read overrides return zero, empty or null values.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Autodesk.AutoCAD.Geometry;
using AC = Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// A fingerprint of an entity's content: every value the entity files out through
    /// DwgOut is folded, as text, into a SHA-256 digest, so the fingerprint only moves
    /// when the object's state actually changes. The result is the count of filed values
    /// followed by the digest in hex.
    /// </summary>
    internal static class EntityContentFingerprint
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string Of(AC.Transaction tr, AC.Entity ent)
        {
            // The filer is disposed when the method ends, which also disposes the hash.
            using var filer = new HashFiler();
            // DwgOut drives the Write overrides below in the entity's own filing order; because
            // hashing is sequential, the same values in another order give another digest.
            ent.DwgOut(filer);
            return filer.Finish();
        }

        // Hashes rather than buffers, so a large entity costs nothing extra.
        private sealed class HashFiler : AC.DwgFiler
        {
            private readonly IncrementalHash _hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);
            /// <summary>
            /// Number of values written so far; it is also reported as Position and is the prefix
            /// of the result.
            /// </summary>
            private long _count;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string Finish()
            {
                // GetHashAndReset also resets the hash, so a further Finish would digest only
                // values written after this call, while the count is not reset.
                byte[] d = _hash.GetHashAndReset();
                var sb = new StringBuilder(17 + d.Length * 2);
                // Example: three written values give "3:" followed by 64 hex digits, two
                // upper-case digits per digest byte.
                sb.Append(_count).Append(':');
                foreach (var b in d) sb.Append(b.ToString("X2"));
                return sb.ToString();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void Add(string tag, string value)
            {
                // Each value is framed with its type tag, so WriteInt16(5) gives "i16=5;" and
                // WriteInt32(5) gives "i32=5;", which hash differently; the text is hashed as
                // UTF-8.
                string r = tag + "=" + value + ";";
                _hash.AppendData(Encoding.UTF8.GetBytes(r));
                _count++;
            }

            // Shortest invariant scientific form that round-trips the value.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static string N(double v)
            {
                // Tries 1 to 17 significant digits and returns the first scientific form that
                // parses back to the same double. Example: for 0.5, one digit gives "5E-001",
                // which parses to 0.5, and dropping one exponent zero yields "5E-01".
                for (int digits = 1; digits <= 17; digits++)
                {
                    string e = v.ToString("E" + (digits - 1), System.Globalization.CultureInfo.InvariantCulture);
                    if (double.Parse(e, System.Globalization.NumberStyles.Float,
                                     System.Globalization.CultureInfo.InvariantCulture) == v)
                        return e.Replace("E+0", "E+").Replace("E-0", "E-");
                }
                // Reached only when no shorter form round-trips (NaN).
                return v.ToString("E17", System.Globalization.CultureInfo.InvariantCulture)
                    .Replace("E+0", "E+").Replace("E-0", "E-");
            }

            // Unprefixed, so an agent's own ListLongEntity handles compare directly.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static string H(AC.ObjectId id) => HandleTextAccess.Of(id);

            /// <summary>
            /// The hash is disposed with the filer, so Finish has to be called before disposal.
            /// </summary>
            protected override void Dispose(bool disposing) { if (disposing) _hash.Dispose(); base.Dispose(disposing); }

            #region IDwgFiler — fold every value through the digest; hand back zeros.
            public override Autodesk.AutoCAD.Runtime.ErrorStatus FilerStatus { get; set; }
            public override AC.FilerType FilerType => AC.FilerType.CopyFiler;
            /// <summary>
            /// Position is the value count, not a byte offset, and Seek does nothing.
            /// </summary>
            public override long Position => _count;
            public override void ResetFilerStatus() { }
            public override void Seek(long offset, int method) { }

            /// <summary>
            /// Only DwgOut is called on this filer here; each read override returns zero, an empty
            /// value or a null id.
            /// </summary>
            public override nint ReadAddress() => 0;
            public override byte[] ReadBinaryChunk() => Array.Empty<byte>();
            public override bool ReadBoolean() => false;
            public override byte ReadByte() => 0;
            public override void ReadBytes(byte[] value) { }
            public override double ReadDouble() => 0;
            public override AC.Handle ReadHandle() => default;
            public override AC.ObjectId ReadHardOwnershipId() => AC.ObjectId.Null;
            public override AC.ObjectId ReadHardPointerId() => AC.ObjectId.Null;
            public override short ReadInt16() => 0;
            public override int ReadInt32() => 0;
            public override long ReadInt64() => 0;
            public override Point2d ReadPoint2d() => new Point2d();
            public override Point3d ReadPoint3d() => new Point3d();
            public override Scale3d ReadScale3d() => new Scale3d();
            public override AC.ObjectId ReadSoftOwnershipId() => AC.ObjectId.Null;
            public override AC.ObjectId ReadSoftPointerId() => AC.ObjectId.Null;
            public override string ReadString() => "";
            public override ushort ReadUInt16() => 0;
            public override uint ReadUInt32() => 0;
            public override ulong ReadUInt64() => 0;
            public override Vector2d ReadVector2d() => new Vector2d();
            public override Vector3d ReadVector3d() => new Vector3d();

            public override void WriteAddress(nint value) => Add("addr", value.ToString());
            /// <summary>
            /// Byte arrays are Base64-encoded so that binary data enters the hash as text.
            /// </summary>
            public override void WriteBinaryChunk(byte[] chunk) => Add("chunk", Convert.ToBase64String(chunk));
            public override void WriteBoolean(bool value) => Add("bool", value ? "1" : "0");
            public override void WriteByte(byte value) => Add("byte", value.ToString());
            public override void WriteBytes(byte[] value) => Add("bytes", Convert.ToBase64String(value));
            public override void WriteDouble(double value) => Add("double", N(value));
            /// <summary>
            /// A handle is recorded as its numeric value in invariant decimal.
            /// </summary>
            public override void WriteHandle(AC.Handle handle) => Add("handle", handle.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            /// <summary>
            /// Ownership and pointer ids hash by their handle text, and the tag keeps the id kind
            /// apart.
            /// </summary>
            public override void WriteHardOwnershipId(AC.ObjectId value) => Add("hardOwn", H(value));
            public override void WriteHardPointerId(AC.ObjectId value) => Add("hardPtr", H(value));
            public override void WriteInt16(short value) => Add("i16", value.ToString());
            public override void WriteInt32(int value) => Add("i32", value.ToString());
            public override void WriteInt64(long value) => Add("i64", value.ToString());
            /// <summary>
            /// Components are joined by commas and each is formatted by N; example: Point2d(1, 2)
            /// gives "p2=1E+00,2E+00;".
            /// </summary>
            public override void WritePoint2d(Point2d value) => Add("p2", N(value.X) + "," + N(value.Y));
            public override void WritePoint3d(Point3d value) => Add("p3", N(value.X) + "," + N(value.Y) + "," + N(value.Z));
            public override void WriteScale3d(Scale3d value) => Add("scale", N(value.X) + "," + N(value.Y) + "," + N(value.Z));
            public override void WriteSoftOwnershipId(AC.ObjectId value) => Add("softOwn", H(value));
            public override void WriteSoftPointerId(AC.ObjectId value) => Add("softPtr", H(value));
            /// <summary>
            /// A null string and an empty string both give "str=;", so they hash the same.
            /// </summary>
            public override void WriteString(string value) => Add("str", value);
            public override void WriteUInt16(ushort value) => Add("u16", value.ToString());
            public override void WriteUInt32(uint value) => Add("u32", value.ToString());
            public override void WriteUInt64(ulong value) => Add("u64", value.ToString());
            public override void WriteVector2d(Vector2d value) => Add("v2", N(value.X) + "," + N(value.Y));
            public override void WriteVector3d(Vector3d value) => Add("v3", N(value.X) + "," + N(value.Y) + "," + N(value.Z));
            #endregion
        }
    }
}
