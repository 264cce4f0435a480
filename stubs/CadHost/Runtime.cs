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
}
