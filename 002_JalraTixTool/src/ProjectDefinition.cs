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
	/// <summary>The drawing file naming conventions offered by the build: stored value and caption.</summary>
	public static readonly (string Value, string Label)[] FileNamingConventions =
	{
		(PcBuildSetPolicy.NamingTitleIndex, "Title + index"),
		(PcBuildSetPolicy.NamingTitleRange, "Title + range"),
		(PcBuildSetPolicy.NamingTitleRangeHyphen, "Title - range"),
		(PcBuildSetPolicy.NamingRangeOnly, "Range only"),
		(PcBuildSetPolicy.NamingCustom, "Custom pattern"),
		(FileNamingNaming.NoneValue, "Naming off"),
	};

	public const string DefaultFileNamingConvention = PcBuildSetPolicy.NamingDefault;

	public const string DefaultBackupConvention = nameof(DrawingBackupWriter.BackupNaming.DatedRunFolder);

	public static string DefaultBackupRevision { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return null; } }

	/// <summary>The stored text of a backup naming mode (DrawingBackupWriter.ParseNaming reads it back).</summary>
	public static string FormatBackupNaming(DrawingBackupWriter.BackupNaming naming) => naming.ToString();

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static string NormaliseMasterPath(string path)
	{
		return null;
	}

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
