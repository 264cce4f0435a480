using System;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>The agent-host connections the support palette's connect page lists.</summary>
    internal static class McpConnectService
    {
        /// <summary>Raised when a connection is made, changed or dropped.</summary>
        internal static event Action Changed;
    }

    /// <summary>Routes the host's keyboard messages to a palette while it has focus.</summary>
    internal static class MessageFilter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Add(Control palette) { }
    }

    /// <summary>Lets a palette's panels scroll by dragging.</summary>
    internal static class DragScrollFilter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Install(Control root) { }
    }

    /// <summary>The catalogue of questions the help transcript recognises.</summary>
    internal static class QuestionIntentService
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LoadCatalog() { }
    }
}
