/*
 * Defines the short error codes exchanged between the connector and the plugin, and turns each
 * code into a sentence a user can act on. Explain supplies the message when BridgeResponse.Fail
 * gets none, and when PipeBridge receives a plugin failure that carries a code but no message.
 * Codes are matched as exact strings, so each constant and its switch arm must stay spelled alike.
 */
namespace SheetAgent.Mcp.Bridge;

internal static class BridgeErrors
{
	/// <summary>
	/// PipeBridge returns this when the locator finds no live session, and also when a session is
	/// advertised but its pipe does not accept a connection in time.
	/// </summary>
	public const string NoSession = "no_session";

	/// <summary>
	/// Used only for read calls that run out of time; a write call that runs out of time gets
	/// AwaitingInput instead.
	/// </summary>
	public const string Timeout = "timeout";

	public const string ConfirmRequired = "confirm_required";

	public const string BadRequest = "bad_request";

	public const string UnknownAction = "unknown_action";

	public const string TransportError = "transport_error";

	public const string Unauthorized = "unauthorized";

	public const string NotLicensed = "not_licensed";

	public const string Busy = "busy";

	public const string NoDocument = "no_document";

	public const string UnsafeNow = "unsafe_now";

	public const string NotBuilt = "not_built";

	public const string NotApplicableLane = "not_applicable_lane";

	public const string NotFound = "not_found";

	public const string Disabled = "disabled";

	public const string RefusedUntitled = "refused_untitled";

	/// <summary>
	/// PipeBridge reports this when a write call exceeds its timeout, since a write may be waiting
	/// on a prompt rather than failing.
	/// </summary>
	public const string AwaitingInput = "awaiting_input_in_civil3d";

	public const string LayerLocked = "layer_locked";

	public const string ModeRecord = "mode_record";

	public const string ProjectDataMissing = "project_data_missing";

	/// <summary>
	/// A null code or any code without its own arm falls to the generic sentence, so a new constant
	/// added without a switch arm gets that text; for example "busy" yields the busy sentence,
	/// while "busy " with a trailing space does not.
	/// </summary>
	public static string Explain(string? code)
	{
		return code switch
		{
			"no_session" => "SheetAgent is not running in an open Civil 3D session on this computer.", 
			"timeout" => "Civil 3D did not answer in time; a dialog or another command is probably open.", 
			"confirm_required" => "This action changes the drawing and needs confirm=true after the user agrees.", 
			"bad_request" => "The request was malformed or too large.", 
			"transport_error" => "The connection to SheetAgent broke before an answer arrived.", 
			"unknown_action" => "That action is not in the SheetAgent action list.", 
			"unauthorized" => "The plugin refused the connection token; restart Civil 3D and try again.", 
			"not_licensed" => "SheetAgent is not licensed in this Civil 3D session. A licensed seat is required.", 
			"busy" => "SheetAgent is busy with another request or a Project Control run.", 
			"no_document" => "No drawing is open in Civil 3D.", 
			"unsafe_now" => "A command is running in Civil 3D; try again when it finishes.", 
			"not_built" => "No SheetAgent sheets have been built in this drawing yet.", 
			"not_applicable_lane" => "That action does not apply to this drawing's workflow.", 
			"not_found" => "No managed sheet matches that number or layout name.", 
			"disabled" => "The SheetAgent MCP host is switched off in this Civil 3D session (JALRATIX_MCP_ON turns it on).", 
			"refused_untitled" => "Save the drawing first; this action needs a saved .dwg.", 
			"awaiting_input_in_civil3d" => "The action started and is waiting for the user to answer a prompt in Civil 3D.", 
			"layer_locked" => "The current layer is locked; unlock it and try again.", 
			"mode_record" => "This drawing still carries the other workflow's record (deleting the tiles does not remove it); only Reset Project clears it.", 
			"project_data_missing" => "SheetAgent's project data file (DO-NOT-DELETE-<name>.sheetagent.json) is missing from the project folder, so Project Control is paused until it is restored.", 
			_ => "SheetAgent could not complete the request.", 
		};
	}
}
