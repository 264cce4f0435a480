/*
 * Works out and tracks where the company standards workbook comes from.
 * CompanyStandardsLocationPolicy holds the fixed parts: an answer key, a length limit and a byte
 * limit, the sentences shown to the user, and two enums. One enum names what to do with an answer
 * (Nothing, Remember, Forget), the other what to do with a fetch (KeepManual, SayNotReached,
 * AlreadyCurrent, Load). CompanyStandardsLocation keeps the session state in static fields: a
 * Task<string> fetch, the location being fetched, the flags _idleWired, _saidNotReached and
 * _inForce, and a pending sentence, with _gate as its lock object.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    internal static class CompanyStandardsLocationPolicy
    {
        internal enum AnswerStep
        {
            Nothing = 0,
            Remember = 1,
            Forget = 2,
        }

        internal enum FetchStep
        {
            KeepManual = 0,
            SayNotReached = 1,
            AlreadyCurrent = 2,
            Load = 3,
        }

        internal const string AnswerKey = "standards_location";

        internal const int MaxLength = 400;

        /// <summary>
        /// 26214400 is 25 × 1,048,576, that is 25 MiB.
        /// </summary>
        internal const long MaxWorkbookBytes = 26214400L;

        /// <summary>
        /// This message and NotReachedNoCopyMessage split the same failure by local state: this one
        /// for when a saved copy exists, the other for when none does and the built-in defaults
        /// apply.
        /// </summary>
        internal const string NotReachedMessage = "Company Standards: the company location could not be reached. The copy saved on this computer is in use.";

        internal const string NotReachedNoCopyMessage = "Company Standards: the company location could not be reached and this computer has no saved copy yet. SheetAgent's own defaults are in use.";

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string LoadedMessage(string location)
        {
            return null;
        }

        internal const string ForgottenMessage = "Company Standards: your company no longer sets a location in the portal. The standards stay as loaded; Import Standards picks a workbook.";

        /// <summary>
        /// Unlike ManualImportAtPressMessage, this text also promises that the company's workbook
        /// loads again at the next start.
        /// </summary>
        internal const string ManualImportMessage = "Your company sets the Company Standards location in the portal. This workbook is used until AutoCAD closes; the company's loads again at the next start.";

        internal const string ManualImportAtPressMessage = "Your company sets the Company Standards location in the portal. A workbook you pick here is used until AutoCAD closes.";

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string BadWorkbookMessage(string error)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Clean(string raw)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string FileNameOf(string location)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsAsciiLetter(char c)
        {
            return true;
        }
    }

    internal static class CompanyStandardsLocation
    {
        /// <summary>
        /// InForce takes this lock before reading _inForce, so a reader on another thread sees a
        /// value written under the same lock.
        /// </summary>
        private static readonly object _gate = new object();

        private static Task<string> _fetch;

        private static string _fetching;

        private static bool _idleWired;

        private static bool _saidNotReached;

        private static bool _inForce;

        private static string _pendingSay;

        /// <summary>
        /// Only this class can change the value, through its private setter; the getter as written
        /// returns true.
        /// </summary>
        internal static bool ManualImportThisSession
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get

            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
            }
        }

        internal static bool InForce
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get

            {
                lock (_gate) return _inForce;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NoteManualImport()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AtStart()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AtEnd()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnLicenceAnswer(string told)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StartFetch(string location)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string CopyToLocal(string location, string folder)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SameBytes(string a, string b)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnIdle(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsQuiet()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Apply(string location, string local)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Say(string sentence)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SafeRefreshPalette()
        {
        }
    }
}
