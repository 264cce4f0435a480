// Stand-in for the CAD host's Autodesk.AutoCAD.ApplicationServices API: only what the plug-in calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        private static readonly Dictionary<string, object> SystemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            ["CMDACTIVE"] = 0,
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static Version Version { get; } = new Version(25, 0);

        /// <summary>Raised by the host's command line each time it waits for a command.</summary>
        public static event EventHandler Idle;

        /// <summary>Nothing sets a system variable here, so this is never raised.</summary>
        public static event SystemVariableChangedEventHandler SystemVariableChanged { add { } remove { } }

        public static object GetSystemVariable(string name) => SystemVariables.TryGetValue(name, out object value) ? value : null;

        public static DialogResult ShowModalDialog(Form form) => form.ShowDialog();

        /// <summary>The host's alert box: its text is printed to the console, with nothing to click.</summary>
        public static void ShowAlertDialog(string message) => Console.WriteLine(message);

        internal static void RaiseIdle() => Idle?.Invoke(null, EventArgs.Empty);

        internal static void SetCommandActive(bool active) => SystemVariables["CMDACTIVE"] = active ? 1 : 0;
    }

    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);

    public sealed class SystemVariableChangedEventArgs : EventArgs { }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public sealed class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document) { Document = document; }

        public Document Document { get; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public sealed class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string globalCommandName) { GlobalCommandName = globalCommandName; }

        public string GlobalCommandName { get; }
    }

    public sealed class DocumentCollection
    {
        private readonly List<Document> _documents = new List<Document>();

        public Document MdiActiveDocument { get; private set; }

        public int Count => _documents.Count;

        public event DocumentCollectionEventHandler DocumentCreated;

        public event DocumentCollectionEventHandler DocumentActivated;

        /// <summary>Opens a new empty drawing and makes it the active one.</summary>
        public Document Add(string name)
        {
            var doc = new Document(name);
            _documents.Add(doc);
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(doc));
            MdiActiveDocument = doc;
            DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(doc));
            return doc;
        }
    }

    /// <summary>An open drawing: its database, its editor (the host's console) and its command events.</summary>
    public sealed class Document
    {
        internal Document(string name)
        {
            Name = name;
            Database = new Database(true, false) { Filename = name };
            Editor = new Editor(this);
        }

        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; }
        public bool IsDisposed => false;

        public event CommandEventHandler CommandWillStart;

        public event CommandEventHandler CommandEnded;

        public DocumentLock LockDocument() => new DocumentLock();

        internal void RaiseCommandWillStart(string name) => CommandWillStart?.Invoke(this, new CommandEventArgs(name));

        internal void RaiseCommandEnded(string name) => CommandEnded?.Invoke(this, new CommandEventArgs(name));
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    /// <summary>The host application under its core library's name; the plug-in only names it.</summary>
    public static class Application { }
}
