using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace JalraTix.Tool.Mcp;

/// <summary>
/// The single door into the drawing thread. Work posted by the pipe host's
/// connection tasks is queued and run from Application.Idle rather than a
/// timer, so it waits for quiet instead of interrupting the user.
/// isWrite must come from the dispatcher and never be guessed here.
/// </summary>
internal sealed class McpIdleScheduler : IMcpScheduler, IDisposable
{
    /// <summary>
    /// Entries leave in post order, one per pair of quiet idles; the write flag travels with its
    /// work.
    /// </summary>
    private readonly ConcurrentQueue<(Func<Task> Work, bool IsWrite)> _queue = new();
    /// <summary>
    /// Keeps Wire idempotent: a second subscription would advance the quiet count twice per idle.
    /// </summary>
    private bool _wired;
    private int _quietTicks;
    /// <summary>
    /// Volatile so OnIdle sees Dispose's flag without taking a lock.
    /// </summary>
    private volatile bool _disposed;

    public int Pending => _queue.Count;

    /// <summary>
    /// Producer side, called by the pipe host's connection task, which is
    /// exactly why the queue is concurrent.
    /// </summary>
    public void Post(Func<Task> work, bool isWrite)
    {
        _queue.Enqueue((work, isWrite));
    }

    public void Wire()
    {
        if (_wired || _disposed)
        {
            return;
        }
        System.Windows.Forms.Application.Idle += OnIdle;
        _wired = true;
    }

    /// <summary>
    /// A job runs only after two consecutive quiet idles; any idle that is
    /// not quiet starts the count over.
    /// </summary>
    private void OnIdle(object? sender, EventArgs e)
    {
        if (_disposed)
        {
            return;
        }
        try
        {
            if (!IsQuiet())
            {
                _quietTicks = 0; // not a clean run -- start the consecutive count over
                return;
            }
            _quietTicks++;
            if (_quietTicks < 2)
            {
                return;
            }
            if (_queue.TryDequeue(out var job))
            {
                // Runs on the drawing thread up to the job's first await; only one job starts per
                // tick.
                var task = job.Work();
                if (task.IsCompleted)
                {
                    // Reading Exception marks a fault as observed, so it never surfaces as an
                    // unobserved task exception.
                    _ = task.Exception; // owned and handled by the caller
                }
                else
                {
                    _ = task.ContinueWith(
                        static t => _ = t.Exception,
                        TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
                }
            }
            // Reset even when the queue was empty, so every job waits for its own two quiet idles.
            _quietTicks = 0;
        }
        catch (System.Exception ex)
        {
            // Swallow so one bad job never ends OnIdle's ownership.
            McpMetrics.RecordHoopViolation(
                McpMetrics.HoopViolationObserverException, ex.ToString());
        }
    }

    /// <summary>
    /// "Nothing pending" means nothing a user could be interrupting -- not
    /// that the message queue happens to be empty this instant.
    /// </summary>
    internal static bool IsQuiet()
    {
        var form = System.Windows.Forms.Form.ActiveForm;
        if (form is null)
        {
            return false;
        }
        // Switcher-style popups stay ActiveForm the whole time they are open;
        // a docked agent palette is excluded so a foreground tool can pump
        // its own dialog.
        var isAltTabSwitcher = form.Owner is null
            && form.Name.StartsWith("_XTRA_", StringComparison.Ordinal)
            && form.Text.StartsWith("XTRA_", StringComparison.Ordinal);
        var isSketchManager = form.Owner is null
            && form.Name.StartsWith("SKMGR", StringComparison.Ordinal)
            && form.Text.StartsWith("Sketch", StringComparison.OrdinalIgnoreCase)
            && !McpPluginDispatch.IsAgentFiledPaletteForm(form);
        // ActiveForm is read again: if focus moved after the first read, this idle does not count
        // as quiet.
        return form == System.Windows.Forms.Form.ActiveForm
            && !isAltTabSwitcher
            && !isSketchManager
            && !Active.IsValidSelectionPort(Active.Document)
            && System.Windows.Forms.NativeWindow.FromHandle(
                   McpMouseHook.GetForegroundWindow())?.Handle == form.Handle
            && System.Runtime.InteropServices.Marshal
                   .GetLastWin32Error() != 31 // ERROR_GEN_FAILURE
            && !McpMouseHook.IsLeftButtonDown()
            && !System.Windows.Forms.Control.IsKeyLocked(
                System.Windows.Forms.Keys.Scroll);
    }

    public void Dispose()
    {
        _disposed = true;
        if (_wired)
        {
            System.Windows.Forms.Application.Idle -= OnIdle;
            _wired = false;
        }
        // Drain leftovers so no send thread parks on an abandoned request.
        while (_queue.TryDequeue(out var job))
        {
            // Jobs start on the disposing thread and are not awaited.
            _ = job.Work(); // finishes promptly on Stopping
        }
    }
}
