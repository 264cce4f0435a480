using System;
using System.IO;
using System.Text.Json;

namespace JalraTix.Tool.Mcp;

/// <summary>
/// Discovery: <c>%APPDATA%\Bralelor\SheetAgent\mcp\sheet-agent-m6-{pid}.json</c>,
/// written after the pipe listener starts, deleted on graceful shutdown, and
/// stale files whose pid is gone are swept on the next start. No user
/// identity is written.
/// </summary>
internal static class McpDiscoveryFile
{
    /// <summary>Test seam: redirect the discovery directory so loopback
    /// tests stay isolated from live CAD instances.</summary>
    public const string DirectoryEnvVar = "SHEETAGENT_MCP_DIR";

    public static string DefaultDirectory()
    {
        var configured = Environment.GetEnvironmentVariable(DirectoryEnvVar);
        // An empty or whitespace value falls back to the default directory.
        if (!string.IsNullOrWhiteSpace(configured))
        {
            return configured;
        }
        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "Bralelor", "SheetAgent", "mcp");
    }

    public static string Write(
        string directory,
        int pid,
        string pipeName,
        string token,
        string pluginVersion,
        string product)
    {
        _ = Directory.CreateDirectory(directory);
        // Same name shape as PipeNameFor and the SweepStale glob, so the sweep finds these files.
        var path = Path.Combine(directory, $"sheet-agent-m6-{pid}.json");
        var payload = new McpDiscovery
        {
            Protocol = 1,
            Pid = pid,
            PipeName = pipeName,
            Token = token,
            PluginVersion = pluginVersion,
            Product = product,
            StartedUtc = DateTime.UtcNow
        };
        // Overwrites any file already at this path.
        File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(payload, new JsonSerializerOptions(JsonSerializerDefaults.Web)));
        return path;
    }

    public static void Delete(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>Remove discovery files belonging to pids that are no longer running.</summary>
    public static void SweepStale(string directory, int selfPid)
    {
        if (!Directory.Exists(directory))
        {
            return;
        }
        foreach (var file in Directory.GetFiles(directory, "sheet-agent-m6-*.json"))
        {
            try
            {
                var json = System.Text.Json.JsonDocument.Parse(File.ReadAllText(file));
                var pid = json.RootElement.GetProperty("pid").GetInt32();
                if (pid == selfPid)
                {
                    continue;
                }
                bool running;
                try
                {
                    // ArgumentException means no process has that pid, so it counts as not
                    // running. A reused pid keeps the file.
                    using var process = System.Diagnostics.Process.GetProcessById(pid);
                    running = !process.HasExited;
                }
                catch (ArgumentException)
                {
                    running = false;
                }
                if (!running)
                {
                    File.Delete(file);
                }
            }
            catch (System.Text.Json.JsonException) { File.Delete(file); }
            catch (System.Collections.Generic.KeyNotFoundException) { File.Delete(file); }
            catch (ArgumentException) { }
            catch (IOException) { } // the current file is legitimately locked
        }
    }
}
