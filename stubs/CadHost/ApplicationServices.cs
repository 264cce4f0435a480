// Stand-in for the CAD host's Autodesk.AutoCAD.ApplicationServices API: only what the plug-in calls.
using System.Collections.Generic;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    public sealed class DocumentCollection
    {
        private readonly List<Document> _documents = new List<Document>();

        public Document MdiActiveDocument { get; private set; }

        public int Count => _documents.Count;

        /// <summary>Opens a new empty drawing and makes it the active one.</summary>
        public Document Add(string name)
        {
            var doc = new Document(name);
            _documents.Add(doc);
            MdiActiveDocument = doc;
            return doc;
        }
    }

    public sealed class Document
    {
        internal Document(string name) { Name = name; }

        public string Name { get; }
    }
}
