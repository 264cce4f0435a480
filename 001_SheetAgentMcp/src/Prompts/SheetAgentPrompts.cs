/*
 * Supplies two prompt templates that guide a model through the connector's tools in a fixed order
 * and end by pointing the user at the button to press. Neither calls the plugin; each only returns
 * text. Both tell the model to stop and say so when a tool reports not_licensed or no_session.
 */
using System.ComponentModel;
using ModelContextProtocol.Server;

namespace SheetAgent.Mcp.Prompts;

[McpServerPromptType]
internal static class SheetAgentPrompts
{
	[McpServerPrompt(Name = "help_me_with_sheetagent"), Description("Answer a SheetAgent how-to or 'I am stuck' question using the live drawing state and the product help.")]
	public static string HelpMeWithSheetAgent([Description("The user's question in their own words.")] string question)
	{
		// The question is placed inside quotes as given, with no escaping.
		return "The user is working in Civil 3D with the SheetAgent plugin and asks: \"" + question + "\"\r\n\r\n1. Call guide_next_step (pass the button or term they mention as `about`) to learn the lane, what has\r\n   been done, what is blocked and why, and the next step.\r\n2. If the question is about how the product works rather than this drawing, call get_capabilities\r\n   (section or id) so the answer follows SheetAgent's real model: preconditions, effects and rules.\r\n3. Call explain_situation and search_help for the catalogued diagnosis and the written topic.\r\n4. Answer in the user's words: what is going on, and the exact SheetAgent button or step to take next.\r\nIf a tool returns not_licensed or no_session, say so plainly and stop.";
	}

	[McpServerPrompt(Name = "diagnose_sheets"), Description("Find out what is wrong with the sheets in the open drawing and which SheetAgent button fixes it.")]
	public static string DiagnoseSheets()
	{
		// Takes no input; the text states the server runs none of the fixes, leaving the button
		// presses to the user.
		return "Diagnose the SheetAgent sheets in the user's open Civil 3D drawing.\r\n\r\n1. Call get_project_state, then get_health, then get_sheet_impacts.\r\n2. List the sheets that need an edit, grouped by reason, and name the SheetAgent button that fixes each\r\n   group, with the tab it is on.\r\n3. The user presses those buttons in SheetAgent; this server runs none of them. Offer to check the\r\n   sheets again once they have pressed.\r\nIf a tool returns not_licensed or no_session, say so plainly and stop.";
	}
}
