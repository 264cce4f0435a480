/*
 * Dialog exposing the chosen mode, which only the dialog can set.
 */
namespace JalraTix.Tool;

internal sealed class ProjectControlModeDialog : SheetAgentDialogBase
{
    public PcVpMode Chosen { get; private set; }
}
