// Stand-in for the CAD host's Autodesk.AutoCAD.EditorInput API: only what the plug-in calls. The editor
// is the host's console: messages are printed to it, and each prompt prints its message and reads one
// line from it (an empty line answers None, the end of input answers Cancel).
using System;
using System.Globalization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Keyword = -5005, OK = 5100, Error = -5001, Cancel = -5002 }

    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status) { Status = status; }

        public PromptStatus Status { get; }
    }

    public sealed class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value) : base(status) { Value = value; }

        public Point3d Value { get; }
    }

    public sealed class PromptNestedEntityResult : PromptResult
    {
        internal PromptNestedEntityResult(PromptStatus status, ObjectId id) : base(status) { ObjectId = id; }

        public ObjectId ObjectId { get; }
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }

        public string Message { get; set; }
    }

    /// <summary>Asks for an entity, answered at the console by its handle in hex.</summary>
    public sealed class PromptNestedEntityOptions : PromptOptions
    {
        public PromptNestedEntityOptions(string message) : base(message) { }
    }

    /// <summary>Asks for a file to open, answered at the console by its path (the host's command-line form of the file dialog).</summary>
    public sealed class PromptOpenFileOptions : PromptOptions
    {
        public PromptOpenFileOptions(string message) : base(message) { }

        public string Filter { get; set; }
        public string InitialDirectory { get; set; }
        public bool PreferCommandLine { get; set; }
    }

    public sealed class PromptFileNameResult : PromptResult
    {
        internal PromptFileNameResult(PromptStatus status, string value) : base(status) { StringResult = value; }

        public string StringResult { get; }
    }

    public sealed class JigPromptPointOptions : PromptOptions
    {
        public JigPromptPointOptions(string message) : base(message) { }

        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public sealed class Editor
    {
        private readonly Document _document;

        internal Editor(Document document) { _document = document; }

        public void WriteMessage(string message) => Console.Write(message);

        public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions options)
        {
            string line = Ask(options.Message, out PromptStatus status);
            if (status != PromptStatus.OK) return new PromptNestedEntityResult(status, ObjectId.Null);
            ObjectId id = ObjectId.Null;
            if (!long.TryParse(line, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long handle)
                || !_document.Database.TryGetObjectId(new Handle(handle), out id))
            {
                WriteMessage("\n*Invalid selection*\n");
                return new PromptNestedEntityResult(PromptStatus.Error, ObjectId.Null);
            }
            return new PromptNestedEntityResult(PromptStatus.OK, id);
        }

        public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options)
        {
            string line = Ask(options.Message, out PromptStatus status);
            return new PromptFileNameResult(status, status == PromptStatus.OK ? line : null);
        }

        /// <summary>Prints the prompt and reads one answer line: empty is None, end of input is Cancel.</summary>
        internal static string Ask(string message, out PromptStatus status)
        {
            Console.Write(message);
            string line = CadHost.HostConsole.ReadLine();
            status = line == null ? PromptStatus.Cancel : line.Trim().Length == 0 ? PromptStatus.None : PromptStatus.OK;
            return line?.Trim();
        }

        /// <summary>Reads "x,y" or "x,y,z".</summary>
        internal static bool TryParsePoint(string text, out Point3d point)
        {
            point = new Point3d();
            string[] parts = text.Split(',');
            var v = new double[3];
            if (parts.Length < 2 || parts.Length > 3) return false;
            for (int i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
            }
            point = new Point3d(v[0], v[1], v[2]);
            return true;
        }
    }

    /// <summary>What a jig's Sampler asks through: each acquire is one console prompt.</summary>
    public sealed class JigPrompts
    {
        internal JigPrompts() { }

        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            string line = Editor.Ask(options.Message, out PromptStatus status);
            if (status != PromptStatus.OK) return new PromptPointResult(status, new Point3d());
            return Editor.TryParsePoint(line, out Point3d point)
                ? new PromptPointResult(PromptStatus.OK, point)
                : new PromptPointResult(PromptStatus.Keyword, new Point3d());
        }
    }

    public abstract class Jig
    {
    }

    public abstract class DrawJig : Jig
    {
        protected DrawJig() { }

        protected abstract SamplerStatus Sampler(JigPrompts prompts);

        protected abstract bool WorldDraw(GraphicsInterface.WorldDraw draw);
    }
}
