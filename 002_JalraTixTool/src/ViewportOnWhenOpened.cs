/*
 * Holds process-wide static state: a list pairing each AutoCAD Document with a Handle, two flags,
 * a string and a fault counter, all shared by every open drawing because the class is static. Note
 * takes a Database and a Handle. Reset takes nothing. OnIdle has the (object, EventArgs) shape of
 * an event handler. Unwire and SwitchOnForOpenTab are private, so they can only be called from
 * inside this class.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    internal static class ViewportOnWhenOpened
    {
        /// <summary>
        /// A List rather than a dictionary, so the same Document/Handle pair can appear more than
        /// once and finding one means a linear scan. Readonly fixes only the reference, not the
        /// contents, and this single instance is shared by every document in the process.
        /// </summary>
        private static readonly List<KeyValuePair<Document, Handle>> _noted
            = new List<KeyValuePair<Document, Handle>>();

        /// <summary>
        /// Both are static bools, so they start false until some code assigns them.
        /// </summary>
        private static bool _idleWired, _newNotes;
        private static string _lookedAt = "";
        /// <summary>
        /// A static int, so it starts at zero and one count is shared across all documents in the
        /// process.
        /// </summary>
        private static int _idleFaults;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Note(Database db, Handle viewport) { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Reset() { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Unwire() { }

        /// <summary>
        /// Its (object, EventArgs) parameters match System.EventHandler, so it can be attached with
        /// += and detached with -= on any event of that delegate type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnIdle(object sender, EventArgs e) { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SwitchOnForOpenTab(Document doc, Database db, string tab) { }
    }
}
