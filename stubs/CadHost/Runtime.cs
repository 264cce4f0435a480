// Stand-in for the CAD host's Autodesk.AutoCAD.Runtime API: only what the plug-in calls.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>Marks a static or instance method as a command typed at the host's Command: prompt.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }

        public string GlobalName { get; }
    }

    /// <summary>The class the host creates when it loads a plug-in assembly.</summary>
    public interface IExtensionApplication
    {
        void Initialize();

        void Terminate();
    }

    public enum ErrorStatus
    {
        OK = 0,
        KeyNotFound = 3,
        NullObjectId = 5,
        WasErased = 10,
        NoDatabase = 21,
        InvalidInput = 22,
    }

    /// <summary>The error the host's API throws, with its status.</summary>
    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base(errorStatus.ToString()) { ErrorStatus = errorStatus; }

        public Exception(ErrorStatus errorStatus, string message) : base(message) { ErrorStatus = errorStatus; }

        public ErrorStatus ErrorStatus { get; }
    }

    /// <summary>Root of the host's runtime classes.</summary>
    public abstract class RXObject : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose() { IsDisposed = true; }
    }
}
