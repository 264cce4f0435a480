namespace JalraTix.Tool;

/// <summary>
/// Pure static policy for the tile-style view label (no document access).
/// </summary>
internal static class MvTileLabelPolicy
{
	/// <summary>
	/// Compose the tile-display view label.
	/// </summary>
	/// <param name="baseLabel">View designation without any "Vn:" wrapping.</param>
	/// <param name="viewDesignation">Optional concrete view letter.</param>
	/// <param name="oneTilePerSheet">True when exactly one tile matched.</param>
	/// <returns>The caption text.</returns>
	public static string Compose(string baseLabel, string viewDesignation, bool oneTilePerSheet) {
		// The body reads no drawing or document state, so it can run from dialog code with no
		// drawing open.
		return null;
	}

}
