using System.Collections.Generic;

namespace JalraTix.Tool;

/// <summary>
/// Pure renumber-existing-sheets policy: cascade parsing, formatting
/// and planning as static helpers (string in, string / tuple out),
/// without drawing database or filesystem access.
/// </summary>
internal static class MvRenumberCascadePolicy
{
	/// <summary>
	/// Parse a view-label base into prefix, number and numeric width.
	/// </summary>
	/// <param name="baseNo">View-label base without the viewport title.</param>
	/// <returns>The parsed parts, or null for non-numeric shapes.</returns>
	public static (string Prefix, int Number, int Width)? Parse(string baseNo)
	{
		return null;
	}

	// ==========================================
	// Format a cascaded label.
	// ==========================================
	public static string Format(string prefix, int number, int width)
	{
		return null;
	}


	/// <summary>
	/// Compute the cascade rewrite targets for a renamed sheet.
	/// </summary>
	/// <param name="sheets">Ordered sheet pairs (Key, No).</param>
	/// <param name="renamedKey">Key of the renamed sheet.</param>
	/// <param name="newBase">New view-label base.</param>
	/// <returns>The planned renames (OldKey, OldNo, NewNo).</returns>
	public static List<(string OldKey, string OldNo, string NewNo)> Plan(
		IReadOnlyList<(string Key, string No)> sheets, string renamedKey, string newBase)
	{
		return null;
	}

	/// <summary>
	/// Like the other helpers here, this takes and returns plain strings and reads no drawing or
	/// file state.
	/// </summary>
	public static string MoveViewNumber(
		string viewSheetNo, string oldBase, string newBase)
	{
		return null;
	}
}
