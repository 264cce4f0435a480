/*
 * Turns the "server_messages" array of a server JSON reply into at most three sanitized
 * ServerMessage records, then decides which to show by comparing their ids with a locally
 * persisted list of already-surfaced ids. Callers run Read, then ToShow, which gives id-less
 * messages a hash id in place, then WithSeen for each one-time message shown, and SaveSeen to
 * write the list that LoadSeen reads back on the next launch. Parsing, cleaning and file access
 * swallow their own exceptions and fall back to empty results. Plain property bags for license
 * status and a saved identity, plus a byte-unmasking helper, sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Bralelor.SheetAgent.Cloud
{
    /// <summary>
    /// Unmask builds a new array where each byte is the input byte XORed with the same-index byte
    /// of both tables; null input, or input whose length differs from _kA, is returned as the same
    /// reference.
    /// </summary>
    internal static class Deobf
    {
        /// <summary>
        /// Both tables must stay the same length, because the length check uses only _kA while the
        /// loop also indexes _kB.
        /// </summary>
        static readonly byte[] _kA = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                       0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        static readonly byte[] _kB = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                       0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte[] Unmask(byte[] payload)
        {
            if (payload == null || payload.Length != _kA.Length) return payload;
            byte[] output = new byte[payload.Length];
            for (int i = 0; i < payload.Length; i++)
                output[i] = (byte)(payload[i] ^ _kA[i] ^ _kB[i]);
            return output;
        }
    }

    // One server-injected message, already shaped + cleaned by the policy below.
    sealed class ServerMessage
    {
        /// <summary>
        /// Can be empty after parsing; ToShow then overwrites it with a digest id, so the object is
        /// mutated after construction.
        /// </summary>
        public string Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public bool Warning { get; set; }
        public string LinkLabel { get; set; }
        public string LinkUrl { get; set; }
        public bool EveryStart { get; set; }

        /// <summary>
        /// True only for links that passed IsAllowedLink, since ReadOne blanks any other URL.
        /// </summary>
        public bool HasLink => !string.IsNullOrEmpty(LinkUrl);
    }

    // Pure message logic. The client only sanitizes + de-dups, so every caller can
    // Read()/ToShow() unconditionally before rendering.
    internal static class ServerMessagePolicy
    {
        internal const string AnswerKey = "server_messages";
        /// <summary>
        /// Counts accepted messages, not array entries, so skipped malformed entries don't use up a
        /// slot.
        /// </summary>
        internal const int MaxMessages = 3;
        internal const int MaxId = 64;
        internal const int MaxTitle = 80;
        internal const int MaxText = 1200;
        internal const int MaxLinkLabel = 40;
        internal const int MaxSeen = 200;

        // Parse whatever the server gave us; drop anything malformed. An empty list is the
        // normal case and MUST be a no-op for every caller.
        internal static List<ServerMessage> Read(JsonElement root)
        {
            var list = new List<ServerMessage>();
            // Any exception while walking the array ends parsing but keeps the messages already
            // collected.
            try
            {
                JsonElement arr;
                if (!root.TryGetProperty(AnswerKey, out arr) || arr.ValueKind != JsonValueKind.Array)
                    return list;
                foreach (var e in arr.EnumerateArray())
                {
                    var m = ReadOne(e);
                    if (m != null) list.Add(m);
                    if (list.Count >= MaxMessages) break;
                }
            }
            catch { }
            return list;
        }

        static ServerMessage ReadOne(JsonElement el)
        {
            if (el.ValueKind != JsonValueKind.Object) return null;
            string id = Str(el, "id");
            string title = Str(el, "title");
            string text = Str(el, "text");
            // An un-dismissable, un-identifiable message is noise, not a message.
            if (string.IsNullOrEmpty(id) && string.IsNullOrEmpty(text)) return null;
            string url = Str(el, "link_url");
            if (!string.IsNullOrEmpty(url) && !IsAllowedLink(url)) url = "";   // never open an unknown scheme
            var everyStart = false;
            // Only a JSON literal true sets the flag; a string "true" or the number 1 leaves it
            // false.
            try { JsonElement v; if (el.TryGetProperty("every_start", out v) && v.ValueKind == JsonValueKind.True) everyStart = true; }
            catch { }
            // Cleaning may append "...", so an id over 64 characters becomes 67, and two ids
            // sharing their first 64 characters end up identical. The URL is not cleaned or
            // length-capped.
            return new ServerMessage
            {
                Id = Clean(id, MaxId, false),
                Title = Clean(title, MaxTitle, false),
                Text = Clean(text, MaxText, true),
                Warning = string.Equals(Str(el, "level"), "warning", StringComparison.OrdinalIgnoreCase),
                LinkLabel = Clean(Str(el, "link_label"), MaxLinkLabel, false),
                LinkUrl = url,
                EveryStart = everyStart,
            };
        }

        static string Str(JsonElement el, string name)
        {
            try
            {
                JsonElement v;
                // Numbers, booleans and missing properties all come back as "", so callers never
                // see null.
                if (el.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.String) return v.GetString() ?? "";
            }
            catch { }
            return "";
        }

        internal static bool IsAllowedLink(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            Uri u;
            // Relative URLs such as "/help" fail here; absolute ones with any other scheme fail
            // the check below.
            if (!Uri.TryCreate(url, UriKind.Absolute, out u)) return false;
            string s = u.Scheme.ToLowerInvariant();
            return s == "http" || s == "https" || s == "mailto";
        }

        // Strip control chars; keep single-spaced prose; long notices may use
        // short paragraph blocks.
        internal static string Clean(string s, int max, bool keepLines)
        {
            // Newlines are control characters, so in single-line mode they are dropped, not
            // spaced: "a\nb" becomes "ab". Tabs are dropped in both modes.
            if (string.IsNullOrEmpty(s)) return "";
            // Normalizing CRLF first keeps a Windows line break to one '\n'; a lone '\r' is then
            // turned into '\n' below. Example: "a\r\n\r\n\r\nb" becomes "a\n\n\nb", then the regex
            // cuts it to "a\n\nb".
            if (keepLines) s = s.Replace("\r\n", "\n");
            var sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (keepLines && (c == '\n' || c == '\r')) { sb.Append(c == '\r' ? '\n' : c); continue; }
                if (char.IsControl(c)) continue;
                sb.Append(c);
            }
            var t = sb.ToString().Trim();
            if (keepLines)
                t = System.Text.RegularExpressions.Regex.Replace(t, @"\n{3,}", "\n\n");
            else
                t = System.Text.RegularExpressions.Regex.Replace(t, @"\s+", " ").Trim();
            // The result can exceed max by up to three characters: with max 80, a 100-character
            // title becomes its first 80 characters, end-trimmed, plus "...".
            return t.Length <= max ? t : t.Substring(0, max).TrimEnd() + "...";
        }

        // De-dup target when the server omitted an id. A truncated SHA-256 is stable across
        // clients/restarts (GetHashCode() is not), so a one-time message never reshows.
        static string DigestId(string title, string text)
        {
            try
            {
                using (var sha = SHA256.Create())
                {
                    // Hashes the already-cleaned title and text, so the same notice always maps to
                    // the same id. Eight bytes give 16 hex digits, an 18-character id like "m-"
                    // followed by 16 digits.
                    byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes((title ?? "") + "\n" + (text ?? "")));
                    var sb = new StringBuilder("m-");
                    for (int i = 0; i < 8 && i < h.Length; i++) sb.Append(h[i].ToString("x2"));
                    return sb.ToString();
                }
            }
            catch { return "m-" + (title ?? "") + "|" + (text ?? ""); }
        }

        // What to actually show this launch. Purely local memory of surfaced ids.
        internal static List<ServerMessage> ToShow(IReadOnlyList<ServerMessage> messages, ICollection<string> seen)
        {
            var show = new List<ServerMessage>();
            // A null seen list means every message is new.
            seen = seen ?? new string[0];
            foreach (var m in messages)
            {
                if (m == null) continue;
                // Assigning the id on the shared object lets the caller pass m.Id to WithSeen
                // afterwards.
                if (string.IsNullOrEmpty(m.Id)) m.Id = DigestId(m.Title, m.Text);
                if (m.EveryStart || !seen.Contains(m.Id)) show.Add(m);
            }
            return show;
        }

        // Record a one-time message as surfaced. EveryStart messages are never recorded,
        // so they re-show on every launch.
        internal static List<string> WithSeen(IEnumerable<string> seen, string id)
        {
            // Always returns a new list, oldest ids first; an empty or already-present id yields
            // an unchanged copy.
            var set = new List<string>(seen ?? new string[0]);
            if (string.IsNullOrEmpty(id) || set.Contains(id)) return set;
            set.Add(id);
            // Trims from the front, so the oldest ids go first: 200 stored plus one new gives 201,
            // and RemoveRange(0, 1) drops the first.
            if (set.Count > MaxSeen) set.RemoveRange(0, set.Count - MaxSeen);
            return set;
        }

        internal static List<string> LoadSeen(string path)
        {
            try
            {
                if (!System.IO.File.Exists(path)) return new List<string>();
                var opts = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };
                // A missing file, unreadable JSON or a JSON null all yield an empty list, so every
                // message counts as unseen.
                return JsonSerializer.Deserialize<List<string>>(System.IO.File.ReadAllText(path), opts) ?? new List<string>();
            }
            catch { return new List<string>(); }
        }

        internal static bool SaveSeen(string path, IEnumerable<string> seen)
        {
            try
            {
                var dir = System.IO.Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) System.IO.Directory.CreateDirectory(dir);
                var opts = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase, WriteIndented = true };
                // A null id makes WithSeen return a plain copy, so the list is written as given;
                // the MaxSeen cap is applied only when an id is added.
                System.IO.File.WriteAllText(path, JsonSerializer.Serialize(WithSeen(seen, null), opts));
                return true;
            }
            catch { return false; }
        }
    }

    /// <summary>
    /// Plain settable fields with no validation; ExpiresAt is null when no expiry is set.
    /// </summary>
    internal class LicenseStatus
    {
        public bool Authorized { get; set; }
        public string Status { get; set; }
        public string Tier { get; set; }
        public string Company { get; set; }
        public DateTime? ExpiresAt { get; set; }
        public string Message { get; set; }

        public bool NeedsEmail { get; set; }

        public string LatestVersion { get; set; }
        public string MinimumVersion { get; set; }
        public string DownloadUrl { get; set; }

        public string FirstName { get; set; }

        public string LicenseMode { get; set; }
        public bool RequiresLease { get; set; }
        public int IdleMinutes { get; set; }

        public bool NeedsCode { get; set; }
        public string StandardsLocation { get; set; }
    }

    internal class SavedIdentity
    {
        public string AutodeskId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
    }
}
