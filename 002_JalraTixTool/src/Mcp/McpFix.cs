/*
 * A read-only pairing of a capability id with the button label, tab and action id that
 * McpActionTable builds as a suggested fix. ToReply projects it into an anonymous object with
 * lower-camel names, and takes actionId through McpActionTable.OfferedActionId rather than from
 * the stored id.
 */
namespace JalraTix.Tool.Mcp;

internal sealed class McpFix
{
    public string CapabilityId => _capabilityId;
    public string Button => _button;
    public string Tab => _tab;
    public string ActionId => _actionId;

    private readonly string _capabilityId, _button, _tab, _actionId;

    public McpFix(string capabilityId, string button, string tab, string actionId)
    {
        _capabilityId = capabilityId;
        _button = button;
        _tab = tab;
        _actionId = actionId;
    }

    public string OfferedActionId => McpActionTable.OfferedActionId(_actionId);

    public object ToReply() => new
    {
        capabilityId = _capabilityId,
        button = _button,
        tab = _tab,
        actionId = OfferedActionId
    };
}
