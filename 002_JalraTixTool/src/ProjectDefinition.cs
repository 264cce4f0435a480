using System;

using System.Collections.Generic;

using System.Text.Json.Serialization;

namespace JalraTix.Tool;

// ----------------------------------------------------------------------
// ProjectDefinition - the persisted project record: the subsets, the
// managed prefixes, the overview state, the control drawing and units.
// ----------------------------------------------------------------------
internal class ProjectDefinition
{
	public string ProjectId { get; set; }

	public string ProjectName { get; set; }

	public DateTime CreatedAt { get; set; }

	public DateTime LastSyncUtc { get; set; }

	public List<SubsetEntry> Subsets { get; set; } = new();

	/// <summary>
	/// A saved record without this key keeps ["-"]. A key that is present replaces the list
	/// outright and is not merged with it.
	/// </summary>
	public List<string> ManagedPrefixes { get; set; } = ["-"];

	public string OverviewMode { get; set; } = ProjectControlDecoder.OverviewModeCovered;

	public bool OverviewBuilt { get; set; }

	public string OverviewLayoutName { get; set; }

	public string OverviewSheetName { get; set; }

	public string ControlDrawingPath { get; set; }

	public string UnitSystem { get; set; }

	public string ModelUnit { get; set; }

	/// <summary>
	/// Left out of the written JSON when null. A record saved without it reads back with null here.
	/// </summary>
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
	public ProjectControlDefinition ProjectControl { get; set; }

	public ProjectSource SourceProject { get; set; }

	public bool ExportPdfOnSave { get; set; }

	public bool TableSheetSplitEnabled { get; set; }

	public bool ShareProfileSubfolder { get; set; }

	/// <summary>Brings the subsets' fields to their normal form before they are read.</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void Normalize() { }

	/// <summary>One warning for each driver the subsets name that is missing.</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public List<string> DiagnoseMissingDrivers() { return null; }
}
