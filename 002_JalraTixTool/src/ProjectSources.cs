namespace JalraTix.Tool;

using System;
using System.IO;
using System.Text.Json;

/// <summary>The project file a definition was read from.</summary>
internal sealed class ProjectSource
{
    public string JsonPath { get; set; }
}

/// <summary>Which control file a written copy's data came from.</summary>
internal static class DataSourceResolver
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static ProjectSource FindSource(JsonElement copy) => null;
}

internal static class ProjectLocator
{
    /// <summary>The folder a project file's copies are kept in, in the form other computers can read.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static string UsePortablePaths(string jsonPath) => null;
}

internal static class SystemPaths
{
    public static string LocalAppData => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
}

internal static class WdText
{
    /// <summary>Writes the text to path; a write that fails is logged under what and dropped.</summary>
    internal static void WriteOrDiscard(string path, string text, string what)
    {
        try { File.WriteAllText(path, text); }
        catch (Exception ex) { Logger.Warning(nameof(WdText), "could not write " + what + ": " + ex.Message); }
    }
}

/// <summary>Remembers the files a session wrote, for the reminders it shows later.</summary>
internal sealed class Reminders
{
    internal static Reminders Instance { get; } = new Reminders();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal void NoteWrite(string path) { }
}

/// <summary>How a control names the drawing files it builds, before it carried a convention string.</summary>
internal enum PcFileNaming
{
}
