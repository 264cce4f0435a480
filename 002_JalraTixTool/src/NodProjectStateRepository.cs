/*
 * Stores project and per-drawing settings as keyed values in the drawing's named object
 * dictionary, and exposes them as typed read/save pairs. Almost every method gets a
 * NodDocumentState for the database and calls TryGet or Set on one key; the title-block and
 * free-array methods use a NodBlockState scoped to a named dictionary instead. When a key is
 * absent, a read returns a caller-supplied default, the type's default or null. Enums, scales and
 * flags are converted to and from a stored form here or in helper codecs: text, "1:n" scales, 0/1
 * integers. Most methods take a Transaction but hand only the database to the state objects; the
 * raw title-block read also passes it to the active-block lookup.
 */
using System;
using System.Collections.Generic;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    /// <summary>
    /// NOD-backed <see cref="IProjectStateRepository"/>: reads and writes the project and
    /// document state kept in the drawing's named object dictionary.
    /// </summary>
    internal sealed class NodProjectStateRepository : IProjectStateRepository
    {
        // Key registries for the support-viewport collections.
        private static readonly NodKeyedCollection SupportVpDefsCollection =
            new NodKeyedCollection("JALRATIX", "SUPPORT_VP_", new string[] { "SUPPORT_VP_SCALE" });
        /// <summary>
        /// Registry for the applied support-viewport entries; its key suffixes are what
        /// EnumerateSupportVpAppliedNames returns, and the matching values are stored under
        /// NodKeys.SupportVpApplied plus that suffix.
        /// </summary>
        private static readonly NodKeyedCollection SupportVpAppliedCollection =
            new NodKeyedCollection("JALRATIX", "SUP_VP_APPLIED_", Array.Empty<string>());
        private static readonly NodKeyedCollection SupportVpScaleForCollection =
            new NodKeyedCollection("JALRATIX", "SUP_VP_SCALE_", Array.Empty<string>());

        // ---------------- Title block ----------------

        public TitleBlockState? ReadTitleBlockState(Database db, Transaction tr, WorkflowMode mode)
        {
            // Decoding goes through the codec, which receives both the document-level state and
            // the block-scope state of the source that the workflow mode selects.
            // ReadTitleBlockStateRaw below instead looks the values up by block name through the
            // routing helpers.
            NodDocumentState ds = NodDocumentState.For(db);
            NodBlockState source = NodBlockState.For(db, NodTitleBlockRouting.TitleBlockSource(mode));
            return TitleBlockNodCodec.Read(ds, source);
        }

        /// <summary>
        /// Reads the four title-block values of the active source block and the same four
        /// values of its mirror partner block. Never throws — any failure returns null.
        /// </summary>
        public TitleBlockState? ReadTitleBlockStateRaw(Database db, Transaction tr, WorkflowMode mode)
        {
            try
            {
                // The workflow mode picks which block-scope dictionary names the source.
                // FindActive then locates its block reference using the caller's transaction. When
                // there is no reference there is nothing to read, so the method returns null.
                NodBlockState srcNod = NodBlockState.For(db, NodTitleBlockRouting.TitleBlockSource(mode));
                BlockReference? source = srcNod.FindActive(db, tr);
                if (source == null) return null;

                // The alphanumeric name check applies only to references that are not dynamic and
                // whose name is not null. A dynamic reference, or one with a null name, goes
                // straight on to the partner lookup.
                if (!source.IsDynamicBlock && source.Name != null
                    && !source.Name.IsAlphanumeric()) return null;

                // The partner lookup depends on the active block's family. For a control or
                // structural source, activeIsArchitectural is false and treatUnknownAsControl is
                // passed as true; for an architectural source the flag is false. If no partner
                // name resolves, the whole read returns null, even when the source values exist.
                bool activeIsArchitectural =
                    !ControlStructuralDetector.IsControlOrStructural(source.Name);
                string? partnerName = NodTitleBlockRouting.ResolveTitleBlockMirrorPartner(
                    db, source.Name, treatUnknownAsControl: !activeIsArchitectural);
                if (string.IsNullOrEmpty(partnerName)) return null;

                string? sn, name, ver, date;
                // Source values come from one of two lookup families. If the block has a
                // sheet-number tag, the four values are read by block name. Otherwise, if it has a
                // metadata host tag, the metadata variants are used. A block with neither returns
                // null.
                if (NodTitleBlockRouting.FindSheetNumberTag(db, source.Name) is { })
                {
                    sn = NodTitleBlockRouting.FindSheetNameValueByBlockName(db, source.Name);
                    name = NodTitleBlockRouting.FindProjectNameValueByBlockName(db, source.Name);
                    ver = NodTitleBlockRouting.FindVersionValueByBlockName(db, source.Name);
                    date = NodTitleBlockRouting.FindDateValueByBlockName(db, source.Name);
                }
                else if (NodTitleBlockRouting.FindMetadataHostTag(db, source.Name) is { })
                {
                    sn = NodTitleBlockRouting.FindSheetNameByMetadataBlockName(db, source.Name);
                    name = NodTitleBlockRouting.FindProjectNameByMetadataBlockName(db, source.Name);
                    ver = NodTitleBlockRouting.FindVersionByMetadataBlockName(db, source.Name);
                    date = NodTitleBlockRouting.FindDateByMetadataBlockName(db, source.Name);
                }
                else return null;

                // The partner is tested the other way round and has no null branch. A blank result
                // for the project sheet-number tag candidates selects the metadata lookups;
                // anything else selects the by-name lookups. So a resolved partner always yields
                // four values, any of which may be null.
                string? p_sn, p_name, p_ver, p_date;
                if (string.IsNullOrWhiteSpace(
                        TitleBlockNodCodec.FindTag(db, partnerName, TitleBlockKeys.ProjectSheetNumberTagCandidates)))
                {
                    p_sn = NodTitleBlockRouting.FindSheetNameByMetadataBlockName(db, partnerName);
                    p_name = NodTitleBlockRouting.FindProjectNameByMetadataBlockName(db, partnerName);
                    p_ver = NodTitleBlockRouting.FindVersionByMetadataBlockName(db, partnerName);
                    p_date = NodTitleBlockRouting.FindDateByMetadataBlockName(db, partnerName);
                }
                else
                {
                    p_sn = NodTitleBlockRouting.FindSheetNameValueByBlockName(db, partnerName);
                    p_name = NodTitleBlockRouting.FindProjectNameValueByBlockName(db, partnerName);
                    p_ver = NodTitleBlockRouting.FindVersionValueByBlockName(db, partnerName);
                    p_date = NodTitleBlockRouting.FindDateValueByBlockName(db, partnerName);
                }

                // The first four arguments are the source values and the last four the partner's.
                // For example, a source whose sheet-name lookup gives "A-101", paired with a
                // partner whose lookups all return null, yields a state holding "A-101" and four
                // nulls.
                return new TitleBlockState(sn, name, ver, date, p_sn, p_name, p_ver, p_date);
            }
            catch
            {
                // Every exception from the lookups is caught and turned into null, so callers
                // cannot tell a failed read from a missing block or partner.
                return null;
            }
        }

        /// <summary>
        /// The configured calibrated, gateway and partner block names.
        /// </summary>
        public (string calibrated, string gateway, string partner) ReadConfiguredBlockNames(
            Database db, Transaction tr)
        {
            // Each name is resolved from its default block name through the routing helper, so the
            // tuple holds whatever the drawing configures. The order is calibrated, gateway, then
            // the mirror block, which fills the partner slot.
            return (NodTitleBlockRouting.ResolveBlockName(db, BlockType.CalibratedBlockDefaultName),
                    NodTitleBlockRouting.ResolveBlockName(db, BlockType.GatewayBlockDefaultName),
                    NodTitleBlockRouting.ResolveBlockName(db, BlockType.MirrorBlockDefaultName));
        }

        public void SaveTitleBlockState(Database db, Transaction tr, WorkflowMode mode, TitleBlockState value)
        {
            NodDocumentState ds = NodDocumentState.For(db);
            NodBlockState source = NodBlockState.For(db, NodTitleBlockRouting.TitleBlockSource(mode));
            // Null fields are written as empty strings. Only the four primary values reach the
            // codec; the state's partner values are not written by this method.
            TitleBlockNodCodec.Write(ds, source, value.SheetNumber ?? "", value.ProjectName ?? "",
                value.Version ?? "", value.Date ?? "");
        }

        // ---------------- Viewport limits ----------------

        public ViewportLimits ReadViewportLimits(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            ViewportLimits d = ViewportLimits.Default;
            // Each of the four limits falls back to the default on its own. A drawing that stores
            // only a maximum width of 420 gets 420 plus the default height, scale reference and
            // per-sheet grid size.
            return new ViewportLimits(
                nd.TryGet(NodKeys.MaxVpWidth, out int w) ? w : d.MaxWidthMm,
                nd.TryGet(NodKeys.MaxVpHeight, out int h) ? h : d.MaxHeightMm,
                nd.TryGet(NodKeys.ScaleReference, out int s) ? s : d.ScaleReference,
                nd.TryGet(NodKeys.MvNbMaxLv, out int n) ? n : d.MvGridMaxSizePerSheet);
        }

        public void SaveViewportLimits(Database db, Transaction tr, ViewportLimits value)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            // All four keys are written on every save, so a later read returns this exact set
            // rather than a mix of stored values and defaults.
            nd.Set(NodKeys.MaxVpWidth, value.MaxWidthMm);
            nd.Set(NodKeys.MaxVpHeight, value.MaxHeightMm);
            nd.Set(NodKeys.ScaleReference, value.ScaleReference);
            nd.Set(NodKeys.MvNbMaxLv, value.MvGridMaxSizePerSheet);
        }

        /// <summary>
        /// The handle is kept as text. An absent key reads as null, and the save passes a null
        /// handle straight to Set.
        /// </summary>
        public string? ReadVpMaxHandle(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.VpMaxHandle, out string? v) ? v : null; }
        public void SaveVpMaxHandle(Database db, Transaction tr, string? handle) { NodDocumentState.For(db).Set(NodKeys.VpMaxHandle, handle); }

        public (double w, double h) ReadPreviewVpMax(Database db, Transaction tr, WorkflowMode mode)
        {
            NodDocumentState ds = NodDocumentState.For(db);
            // Width and height come from the preview resolver applied to the document state; the
            // workflow mode and transaction do not enter into the result.
            var (w, h) = NodPreviewVpMaxResolver.Resolve(ds);
            return (w, h);
        }
        public void SavePreviewVpMax(Database db, Transaction tr, WorkflowMode mode, double w, double h)
        {
            NodDocumentState ds = NodDocumentState.For(db);
            // Both sizes are stored as whole numbers. Math.Round rounds halves to even by default,
            // so 297.5 becomes 298 while 296.5 becomes 296.
            ds.Set(NodKeys.PrevW, (int)Math.Round(w));
            ds.Set(NodKeys.PrevH, (int)Math.Round(h));
        }
        public void SavePrevOverlap(Database db, Transaction tr, double overlap) { NodDocumentState.For(db).Set(NodKeys.PrevOverlap, overlap); }
        /// <summary>
        /// The stored overlap counts only while a positive preview size is stored too. PrevW and
        /// PrevH must both read as integers above zero, and then the overlap must read as a double.
        /// With PrevW 420, PrevH 297 and overlap 5 the result is 5. With PrevW 0, or either size
        /// missing, dflt is returned even when an overlap is stored.
        /// </summary>
        public double ReadPrevOverlap(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.PrevW, out int w) && nd.TryGet(NodKeys.PrevH, out int h) && w > 0 && h > 0 && nd.TryGet(NodKeys.PrevOverlap, out double v) ? v : dflt; }

        // ---------------- Sheet naming / tiling / MV ----------------

        public SheetNamingSettings ReadSheetNamingSettings(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            SheetNamingSettings d = SheetNamingSettings.Default;
            // Unlike the limits above, a key that is present but holds null reads as an empty
            // string, not the default. The counter is stored as an int, and any non-zero value
            // means enabled. An absent sheet name gives an empty string instead of a default
            // field.
            return new SheetNamingSettings(
                nd.TryGet(NodKeys.SheetPrefix, out string? prefix) ? (prefix ?? "") : d.Prefix,
                nd.TryGet(NodKeys.SheetSeparator, out string? separator) ? (separator ?? "") : d.Separator,
                nd.TryGet(NodKeys.SheetStartNumber, out string? startNumber) ? (startNumber ?? "") : d.StartNumber,
                nd.TryGet(NodKeys.SheetCounter, out int n) ? n != 0 : d.Counter,
                nd.TryGet(NodKeys.SheetName, out string? sheetName) ? (sheetName ?? "") : "");
        }

        public void SaveSheetPrefix(Database db, Transaction tr, string? prefix) { NodDocumentState.For(db).Set(NodKeys.SheetPrefix, prefix); }
        public void SaveSheetSeparator(Database db, Transaction tr, string? separator) { NodDocumentState.For(db).Set(NodKeys.SheetSeparator, separator); }
        public void SaveSheetStartNumber(Database db, Transaction tr, string? startNumber) { NodDocumentState.For(db).Set(NodKeys.SheetStartNumber, startNumber); }
        /// <summary>
        /// Flags here and in the next lines are stored as 1 or 0, which is the integer form the
        /// read methods decode with their int TryGet calls.
        /// </summary>
        public void SaveSheetCounter(Database db, Transaction tr, bool enabled) { NodDocumentState.For(db).Set(NodKeys.SheetCounter, enabled ? 1 : 0); }
        public void SaveSheetName(Database db, Transaction tr, string? sheetName) { NodDocumentState.For(db).Set(NodKeys.SheetName, sheetName); }
        public void SaveIncludeStations(Database db, Transaction tr, bool on) { NodDocumentState.For(db).Set(NodKeys.IncludeStations, on ? 1 : 0); }
        public void SaveStationReplace(Database db, Transaction tr, bool on) { NodDocumentState.For(db).Set(NodKeys.StationReplace, on ? 1 : 0); }
        public void SaveReverse(Database db, Transaction tr, bool on) { NodDocumentState.For(db).Set(NodKeys.Reverse, on ? 1 : 0); }

        public string? ReadNumberDigits(Database db, Transaction tr, WorkflowMode mode)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            // The digit setting comes back as stored text, or null when absent. The workflow mode
            // does not select a different key.
            return nd.TryGet(NodKeys.SheetNumberDigits, out string? d) ? d : null;
        }

        public PdfNamingSettings ReadPdfNamingSettings(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            PdfNamingSettings d = PdfNamingSettings.Default;
            // Same rules as the sheet naming above: absent keys take the PDF defaults, and present
            // null values become empty strings.
            return new PdfNamingSettings(
                nd.TryGet(NodKeys.PdfPrefix, out string? prefix) ? (prefix ?? "") : d.Prefix,
                nd.TryGet(NodKeys.PdfSeparator, out string? separator) ? (separator ?? "") : d.Separator,
                nd.TryGet(NodKeys.PdfStartNumber, out string? startNumber) ? (startNumber ?? "") : d.StartNumber);
        }

        public void SavePdfPrefix(Database db, Transaction tr, string? prefix) { NodDocumentState.For(db).Set(NodKeys.PdfPrefix, prefix); }
        public void SavePdfSeparator(Database db, Transaction tr, string? separator) { NodDocumentState.For(db).Set(NodKeys.PdfSeparator, separator); }
        public void SavePdfStartNumber(Database db, Transaction tr, string? startNumber) { NodDocumentState.For(db).Set(NodKeys.PdfStartNumber, startNumber); }

        // Per-prefix add-tile naming keys.
        private static string AddTilePrefix(string p) => NodKeys.Doc + "MV_" + p + "_";
        /// <summary>
        /// Keys are built as NodKeys.Doc + "MV_" + prefix + "_" + field. Prefix "B" with field
        /// SHEET_NAME gives Doc + "MV_B_SHEET_NAME". A null prefix concatenates as empty, giving
        /// Doc + "MV__SHEET_NAME". Of these per-prefix keys, only the sheet name has a read method
        /// in this class.
        /// </summary>
        public string? ReadAddTileSheetName(Database db, Transaction tr, string? prefix) { return NodDocumentState.For(db).TryGet(AddTilePrefix(prefix) + "SHEET_NAME", out string? v) ? v : null; }
        public void SaveAddTileSheetName(Database db, Transaction tr, string? prefix, string? sheetName) { NodDocumentState.For(db).Set(AddTilePrefix(prefix) + "SHEET_NAME", sheetName); }
        public void SaveAddTileSeparator(Database db, Transaction tr, string? prefix, string? separator) { NodDocumentState.For(db).Set(AddTilePrefix(prefix) + "SEPARATOR", separator); }
        public void SaveAddTileStartNum(Database db, Transaction tr, string? prefix, string? startNum) { NodDocumentState.For(db).Set(AddTilePrefix(prefix) + "START_NUM", startNum); }
        public void SaveAddTileScale(Database db, Transaction tr, string? prefix, string? scale) { NodDocumentState.For(db).Set(AddTilePrefix(prefix) + "SCALE", scale); }

        public string? ReadFreeArrayOrientationRaw(Database db, Transaction tr)
        {
            // This overload always targets the block-scope dictionary named FreeArrayWithLabels.
            // The dictName overloads below accept only the two reserved dictionary names.
            NodBlockState nd = NodBlockState.For(db, "FreeArrayWithLabels");
            return nd.TryGet(NodKeys.FreeArrayOrientation, out string? o) ? o : null;
        }
        public void SaveFreeArrayOrientation(Database db, Transaction tr, string value)
        {
            // Null or blank input is stored as the text "None", and other values are trimmed, so "
            // Portrait " is saved as "Portrait".
            NodBlockState.For(db, "FreeArrayWithLabels")
                .Set(NodKeys.FreeArrayOrientation, (string.IsNullOrWhiteSpace(value) ? "None" : value).Trim());
        }
        /// <summary>
        /// Reads the orientation from the block-scope dictionary <paramref name="dictName"/>;
        /// only the two free-array dictionaries are accepted, any other name returns null.
        /// </summary>
        public string? ReadFreeArrayOrientationRaw(Database db, Transaction tr, string dictName)
        {
            // A name outside the two reserved free-array dictionaries returns null without opening
            // any dictionary state.
            if (dictName != GatewayBlockReservedNames.FreeArrayWithLabelsDict
                && dictName != GatewayBlockReservedNames.FreeArrayWithLabelsPartnerDict) return null;
            NodBlockState nd = NodBlockState.For(db, dictName);
            return nd.TryGet(NodKeys.FreeArrayOrientation, out string? o) ? o : null;
        }
        public void SaveFreeArrayOrientation(Database db, Transaction tr, string value, string dictName)
        {
            // An unrecognised dictionary name turns the save into a silent no-op, matching the
            // read guard above. The value is normalised the same way as in the single-argument
            // overload.
            if (dictName != GatewayBlockReservedNames.FreeArrayWithLabelsDict
                && dictName != GatewayBlockReservedNames.FreeArrayWithLabelsPartnerDict) return;
            NodBlockState.For(db, dictName)
                .Set(NodKeys.FreeArrayOrientation, (string.IsNullOrWhiteSpace(value) ? "None" : value).Trim());
        }

        /// <summary>
        /// The direction is stored in radians. An absent value reads as 0.0, the same as a stored
        /// zero direction.
        /// </summary>
        public double ReadArrayGridDirection(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.ArrayGridDirection, out double v) ? v : 0.0; }
        public void SaveArrayGridDirection(Database db, Transaction tr, double radians) { NodDocumentState.For(db).Set(NodKeys.ArrayGridDirection, radians); }

        public string? ReadCoverOrientationRaw(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.CoverOrientation, out string? v) ? v : null; }
        public void SaveCoverOrientation(Database db, Transaction tr, string value)
        {
            // A blank value becomes "None" and other values are trimmed before storing, following
            // the same rule as the free-array orientation.
            NodDocumentState.For(db).Set(NodKeys.CoverOrientation, (string.IsNullOrWhiteSpace(value) ? "None" : value).Trim());
        }

        /// <summary>
        /// The twist is stored in radians; an absent value reads as 0.0.
        /// </summary>
        public double ReadCoverViewTwist(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.CoverViewTwist, out double v) ? v : 0.0; }
        public void SaveCoverViewTwist(Database db, Transaction tr, double radians) { NodDocumentState.For(db).Set(NodKeys.CoverViewTwist, radians); }

        public string? ReadWorkflowMode(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.WorkflowMode, out string? v) ? v : null; }
        public void SaveWorkflowMode(Database db, Transaction tr, string mode) { NodDocumentState.For(db).Set(NodKeys.WorkflowMode, mode); }

        /// <summary>
        /// ReadWorkflowMode above returns the raw stored text, while this returns NodWorkflowEnum's
        /// interpretation of the document state as an enum.
        /// </summary>
        public WorkflowMode ReadWorkflow(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return NodWorkflowEnum.EffectiveWorkflowMode(nd); }

        public void SaveWorkflow(Database db, Transaction tr, WorkflowMode mode)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            // The mode text and the control flag are written together so the two keys agree.
            // SaveWorkflowMode and SaveIsControlDrawing each write only their own key.
            nd.Set(NodKeys.WorkflowMode, NodWorkflowEnum.ToString(mode));
            nd.Set(NodKeys.IsControlDrawing, NodWorkflowEnum.IsControl(mode) ? 1 : 0);
        }

        /// <summary>
        /// An absent flag reads as true, so a drawing that was never marked counts as a control
        /// drawing; only a stored 0 gives false. ReadIsProjectControl and ReadSubsetKeymapOnly
        /// below follow the same absent-means-true rule.
        /// </summary>
        public bool ReadIsControlDrawing(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return !nd.TryGet(NodKeys.IsControlDrawing, out int v) || v != 0; }
        public void SaveIsControlDrawing(Database db, Transaction tr, bool isControl) { NodDocumentState.For(db).Set(NodKeys.IsControlDrawing, isControl ? 1 : 0); }
        public bool ReadIsProjectControl(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return !nd.TryGet(NodKeys.IsProjectControl, out int v) || v != 0; }
        public void SaveIsProjectControl(Database db, Transaction tr, bool value) { NodDocumentState.For(db).Set(NodKeys.IsProjectControl, value ? 1 : 0); }

        public string? ReadProjectControlVpMode(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.ProjectControlVpMode, out string? v) ? v : null; }
        public void SaveProjectControlVpMode(Database db, Transaction tr, string? mode) { NodDocumentState.For(db).Set(NodKeys.ProjectControlVpMode, mode); }

        /// <summary>
        /// Returns the enum that NodProjectControlVpMode derives from the document state;
        /// ReadProjectControlVpMode above returns the raw text instead.
        /// </summary>
        public PcVpMode ReadPcVpMode(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return NodProjectControlVpMode.Effective(nd); }

        public void SavePcVpMode(Database db, Transaction tr, PcVpMode mode)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            // As with SaveWorkflow, the mode text and the IsProjectControl flag are written in one
            // call so the two keys stay consistent.
            nd.Set(NodKeys.ProjectControlVpMode, NodProjectControlVpMode.ToString(mode));
            nd.Set(NodKeys.IsProjectControl, NodProjectControlVpMode.IsProjectControl(mode) ? 1 : 0);
        }
        public bool ReadSubsetKeymapOnly(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return !nd.TryGet(NodKeys.SubsetKeymapOnly, out int v) || v != 0; }
        public void SaveSubsetKeymapOnly(Database db, Transaction tr, bool value) { NodDocumentState.For(db).Set(NodKeys.SubsetKeymapOnly, value ? 1 : 0); }

        /// <summary>
        /// An absent unit system returns default(UnitSystem), the enum's zero value. Present text
        /// is normalised by UnitsAndScale, whereas the Raw variant returns the text untouched.
        /// </summary>
        public UnitSystem ReadUnitSystem(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.UnitSystem, out string? s) ? UnitsAndScale.NormalizeUnitSystem(s) : default; }
        public string? ReadUnitSystemRaw(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.UnitSystem, out string? v) ? v : null; }
        /// <summary>
        /// The enum is stored in its wire form from UnitsAndScale, which is the text that the
        /// normalising read above decodes.
        /// </summary>
        public void SaveUnitSystem(Database db, Transaction tr, UnitSystem value) { NodDocumentState.For(db).Set(NodKeys.UnitSystem, UnitsAndScale.UnitSystemToWire(value)); }

        /// <summary>
        /// Same scheme as the unit system: normalised on read, zero enum value when absent, and a
        /// wire form on save.
        /// </summary>
        public ModelUnit ReadModelUnit(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.ModelUnit, out string? s) ? UnitsAndScale.NormalizeModelUnit(s) : default; }
        public string? ReadModelUnitRaw(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.ModelUnit, out string? v) ? v : null; }
        public void SaveModelUnit(Database db, Transaction tr, ModelUnit value) { NodDocumentState.For(db).Set(NodKeys.ModelUnit, UnitsAndScale.ModelUnitToWire(value)); }

        /// <summary>
        /// Each viewport-stack read takes a caller default for an absent key. SaveMvViewportStack
        /// writes all four keys. The size and origin savers write two keys each and leave the other
        /// pair as stored.
        /// </summary>
        public double ReadMvVpW(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvVpW, out double v) ? v : dflt; }
        public double ReadMvVpH(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvVpH, out double v) ? v : dflt; }
        public double ReadMvVpMinX(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvMinX, out double v) ? v : dflt; }
        public double ReadMvVpMinY(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvMinY, out double v) ? v : dflt; }
        public void SaveMvViewportStack(Database db, Transaction tr, double minX, double minY, double w, double h)
        { NodDocumentState nd = NodDocumentState.For(db); nd.Set(NodKeys.MvVpW, w); nd.Set(NodKeys.MvVpH, h); nd.Set(NodKeys.MvMinX, minX); nd.Set(NodKeys.MvMinY, minY); }
        public void SaveMvViewportSize(Database db, Transaction tr, double w, double h) { NodDocumentState nd = NodDocumentState.For(db); nd.Set(NodKeys.MvVpW, w); nd.Set(NodKeys.MvVpH, h); }
        public void SaveMvViewportOrigin(Database db, Transaction tr, double minX, double minY) { NodDocumentState nd = NodDocumentState.For(db); nd.Set(NodKeys.MvMinX, minX); nd.Set(NodKeys.MvMinY, minY); }
        /// <summary>
        /// The stacked and side-by-side gaps and bottoms are independent double keys, each with a
        /// caller-supplied default on read.
        /// </summary>
        public double ReadMvStackedGap(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvStackedGap, out double v) ? v : dflt; }
        public void SaveMvStackedGap(Database db, Transaction tr, double value) { NodDocumentState.For(db).Set(NodKeys.MvStackedGap, value); }

        public double ReadMvStackedBottom(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvStackedBot, out double v) ? v : dflt; }
        public void SaveMvStackedBottom(Database db, Transaction tr, double value) { NodDocumentState.For(db).Set(NodKeys.MvStackedBot, value); }

        public double ReadMvSbsGap(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvSbsGap, out double v) ? v : dflt; }
        public void SaveMvSbsGap(Database db, Transaction tr, double value) { NodDocumentState.For(db).Set(NodKeys.MvSbsGap, value); }

        public double ReadMvSbsBottom(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvSbsBot, out double v) ? v : dflt; }
        public void SaveMvSbsBottom(Database db, Transaction tr, double value) { NodDocumentState.For(db).Set(NodKeys.MvSbsBot, value); }

        /// <summary>
        /// An absent or blank value gives dflt; otherwise a leading "1:" is stripped before parsing
        /// as an integer. "1:250" becomes 250, "250" also becomes 250, and "1:abc" gives dflt
        /// because the parse fails.
        /// </summary>
        public int ReadMvScale(Database db, Transaction tr, int dflt)
        { NodDocumentState nd = NodDocumentState.For(db); if (!nd.TryGet(NodKeys.MvScale, out string? s) || string.IsNullOrWhiteSpace(s)) return dflt; return int.TryParse(s!.StartsWith("1:", StringComparison.Ordinal) ? s.Substring(2) : s, out int v) ? v : dflt; }
        public string? ReadMvScaleRaw(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvScale, out string? s) ? s : null; }
        /// <summary>
        /// The scale is saved in the "1:n" form that ReadMvScale strips, so 250 is stored as
        /// "1:250" and reads back as 250.
        /// </summary>
        public void SaveMvScale(Database db, Transaction tr, int value) { NodDocumentState.For(db).Set(NodKeys.MvScale, "1:" + value); }
        public void SaveMvScaleAnchor(Database db, Transaction tr, double value) { NodDocumentState.For(db).Set(NodKeys.MvScaleAnchor, value); }

        /// <summary>
        /// Returns the raw text of the same key that ReadMvMode decodes into an MvTileMode.
        /// </summary>
        public string? ReadMvTileMode(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvMode, out string? v) ? v : null; }

        /// <summary>
        /// Reads the stored index label offset (along / across) of a sheet.
        /// </summary>
        public bool TryReadIndexLabelOffset(Database db, Transaction tr, string sheetId, out double along, out double across)
            => NodIndexLabelOffset.TryRead(NodDocumentState.For(db), sheetId, out along, out across);

        /// <summary>
        /// Stores the index label offset (along / across) of a sheet.
        /// </summary>
        public void SaveIndexLabelOffset(Database db, Transaction tr, string sheetId, double along, double across)
            => NodIndexLabelOffset.Save(NodDocumentState.For(db), sheetId, along, across);

        public string? ReadMvDupBasePattern(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvDupBase, out string? v) ? v : null; }
        /// <summary>
        /// An absent mode or base pattern gives the enum default. Present text is decoded by
        /// NodMvEnums, and the save methods encode with the matching ToWire helpers.
        /// </summary>
        public MvTileMode ReadMvMode(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvMode, out string? v) ? NodMvEnums.ModeFromWire(v) : default; }
        public MvDupBasePattern ReadMvDupBase(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvDupBase, out string? v) ? NodMvEnums.DupBaseFromWire(v) : default; }
        public void SaveMvMode(Database db, Transaction tr, MvTileMode mode) { NodDocumentState.For(db).Set(NodKeys.MvMode, NodMvEnums.ModeToWire(mode)); }
        public void SaveMvDupBase(Database db, Transaction tr, MvDupBasePattern pattern) { NodDocumentState.For(db).Set(NodKeys.MvDupBase, NodMvEnums.DupBaseToWire(pattern)); }
        public string? ReadMvPathHandle(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvPath, out string? v) ? v : null; }
        public double ReadMvTileLength(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvLen, out double v) ? v : dflt; }
        /// <summary>
        /// Each of the four label settings is resolved from the document state by NodMvVpLabel;
        /// this method only gathers them into one tuple.
        /// </summary>
        public (string idLabel, string scaleLabel, string namesLabel, string nameMap) ReadMvVpLabelModes(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return (NodMvVpLabel.IdLabel(nd), NodMvVpLabel.ScaleLabel(nd), NodMvVpLabel.NamesLabel(nd), NodMvVpLabel.NameMap(nd)); }
        public double ReadMvOverlap(Database db, Transaction tr, double dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvOv, out double v) ? v : dflt; }

        public int ReadMvVpCount(Database db, Transaction tr, int dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvNbVps, out int v) ? v : dflt; }
        /// <summary>
        /// The count is tried first as an integer and formatted, so a stored 4 gives "4". Only when
        /// that read fails is the same key tried as text.
        /// </summary>
        public string? ReadMvVpCountRaw(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); if (nd.TryGet(NodKeys.MvNbVps, out int n)) return n.ToString(); return nd.TryGet(NodKeys.MvNbVps, out string? s) ? s : null; }
        public void SaveMvVpCount(Database db, Transaction tr, int value) { NodDocumentState.For(db).Set(NodKeys.MvNbVps, value); }

        /// <summary>
        /// An absent arrangement gives the enum default; stored text is decoded with
        /// NodMvEnums.ArrangementFromWire.
        /// </summary>
        public MvArrangement ReadMvArrangement(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvArrangement, out string? s) ? NodMvEnums.ArrangementFromWire(s) : default; }
        public string? ReadMvArrangementRaw(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvArrangement, out string? v) ? v : null; }
        public void SaveMvArrangement(Database db, Transaction tr, MvArrangement value) { NodDocumentState.For(db).Set(NodKeys.MvArrangement, NodMvEnums.ArrangementToWire(value)); }

        // Grid rows are accepted from 1, grid columns from 2.

        public int ReadMvGridRows(Database db, Transaction tr, int dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvGridRows, out int v) && v >= 1 ? v : dflt; }
        /// <summary>
        /// Saving does not enforce the minimum. A stored 0 is kept, and the read method replaces it
        /// with its default.
        /// </summary>
        public void SaveMvGridRows(Database db, Transaction tr, int value) { NodDocumentState.For(db).Set(NodKeys.MvGridRows, value); }

        /// <summary>
        /// A stored column count below 2 falls back to dflt. For example, 1 gives dflt and 3 gives
        /// 3.
        /// </summary>
        public int ReadMvGridCols(Database db, Transaction tr, int dflt) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MvGridCols, out int v) && v >= 2 ? v : dflt; }
        public void SaveMvGridCols(Database db, Transaction tr, int value) { NodDocumentState.For(db).Set(NodKeys.MvGridCols, value); }

        // ---------------- Support viewports ----------------

        public string? ReadSupportVpScale(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.SupportVpScale, out string? v) ? v : null; }
        /// <summary>
        /// The global support-viewport scale key also begins with SUPPORT_VP_, which is why it is
        /// passed to the definitions registry next to that prefix.
        /// </summary>
        public void SaveSupportVpScale(Database db, Transaction tr, string? scale) { NodDocumentState.For(db).Set(NodKeys.SupportVpScale, scale); }

        /// <summary>
        /// Definition rows are addressed by NodKeys.SupportVpDefKey(name), the same helper
        /// ReadSupportVpDefs uses for each registry suffix.
        /// </summary>
        public string? ReadSupportVpDef(Database db, Transaction tr, string name)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.SupportVpDefKey(name), out string? v) ? v : null; }
        public void SaveSupportVpDef(Database db, Transaction tr, string name, string? csv)
        { NodDocumentState.For(db).Set(NodKeys.SupportVpDefKey(name), csv); }

        // Definitions: numeric key suffix as id, at least two comma fields, missing
        // fields fall back to 0, sorted by id.
        public int CountSupportVps(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return SupportVpDefsCollection.Keys(nd).Length; }

        /// <summary>
        /// Each registry suffix must parse as an integer id, and its row is a comma list laid out
        /// as scale, width, height, an unread fourth field, x, y. For example, "1:50, 120, 80, -,
        /// 10.5, 20" under suffix "3" gives (3, "1:50", 120, 80, 10.5, 20).
        /// </summary>
        public List<(int id, string scale, double wMm, double hMm, double x, double y)> ReadSupportVpDefs(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            var list = new List<(int id, string scale, double wMm, double hMm, double x, double y)>();
            foreach (string suffix in SupportVpDefsCollection.Keys(nd))
            {
                // A suffix that is not a number is skipped here, although
                // EnumerateSupportVpDefNames still lists it.
                if (!int.TryParse(suffix, out int idx)) continue;
                string rowKey = NodKeys.SupportVpDefKey(suffix);
                // A missing row reads as an empty string. Splitting that gives one field, so the
                // row is dropped by the length check that follows.
                string csv = nd.TryGet(rowKey, out string? v) ? v! : "";
                string[] parts = csv.Split(',');
                if (parts.Length < 2) continue;
                // Parsing uses the invariant culture, so decimals always use a dot. A field that
                // fails to parse leaves its out value at 0, so "1:50,abc" yields width 0 instead
                // of an error.
                double.TryParse(parts[1].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double w);
                double.TryParse(parts.Length >= 3 ? parts[2].Trim() : "0", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double h);
                double.TryParse(parts.Length >= 5 ? parts[4].Trim() : "0", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double x);
                double.TryParse(parts.Length >= 6 ? parts[5].Trim() : "0", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double y);
                list.Add((idx, parts[0].Trim(), w, h, x, y));
            }
            // The sort is numeric on the parsed id, so suffixes "10" and "2" come out in the order
            // 2, 10, not in string order.
            list.Sort(static (a, b) => a.id.CompareTo(b.id));
            return list;
        }

        /// <summary>
        /// The per-name scale key is NodKeys.SupportVpScaleFor with the name appended directly,
        /// with no separator.
        /// </summary>
        public string? ReadSupportVpScaleFor(Database db, Transaction tr, string name)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.SupportVpScaleFor + name, out string? v) ? v : null; }
        public void SaveSupportVpScaleFor(Database db, Transaction tr, string name, string? scale)
        { NodDocumentState.For(db).Set(NodKeys.SupportVpScaleFor + name, scale); }

        public void RemoveSupportVpScaleFor(Database db, Transaction tr, string name)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            string key = NodKeys.SupportVpScaleFor + name;
            // If the key exists, it is first overwritten with the key text followed by ":OLD". A
            // second write then sets it to null. An absent key gets only the null write. The same
            // two-step pattern is used for definitions and applied entries.
            if (nd.TryGet(key, out string? _)) nd.Set(key, key + ":OLD");
            NodDocumentState.For(db).Set(key, null);
        }

        public void RemoveSupportVpDef(Database db, Transaction tr, string name)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            string key = NodKeys.SupportVpDefKey(name);
            if (nd.TryGet(key, out string? _)) nd.Set(key, key + ":OLD");
            NodDocumentState.For(db).Set(key, null);
        }

        public List<string> EnumerateSupportVpDefNames(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            var names = new List<string>();
            // The suffixes are returned as the registry gives them, without the numeric filter or
            // the sort that ReadSupportVpDefs applies.
            foreach (string suffix in SupportVpDefsCollection.Keys(nd))
                names.Add(suffix);
            return names;
        }

        /// <summary>
        /// Applied entries use NodKeys.SupportVpApplied plus the name as key and hold the caller's
        /// text unchanged.
        /// </summary>
        public string? ReadSupportVpApplied(Database db, Transaction tr, string name)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.SupportVpApplied + name, out string? v) ? v : null; }
        public void SaveSupportVpApplied(Database db, Transaction tr, string name, string? csv)
        { NodDocumentState.For(db).Set(NodKeys.SupportVpApplied + name, csv); }

        public void RemoveSupportVpApplied(Database db, Transaction tr, string name)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            string key = NodKeys.SupportVpApplied + name;
            if (nd.TryGet(key, out string? _)) nd.Set(key, key + ":OLD");
            NodDocumentState.For(db).Set(key, null);
        }

        public List<string> EnumerateSupportVpAppliedNames(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            var names = new List<string>();
            // The names come from the applied registry, not the definitions registry, so the two
            // lists can differ.
            foreach (string suffix in SupportVpAppliedCollection.Keys(nd))
                names.Add(suffix);
            return names;
        }

        // ---------------- Project identity ----------------
        public ProjectIdentity? ReadProjectIdentity(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            // G treats a blank or whitespace value as absent, so every identity field is either
            // real text or null.
            string? G(string key) => nd.TryGet(key, out string? v) && !string.IsNullOrWhiteSpace(v) ? v : null;
            string? guid = G(NodKeys.FormatGuid);
            string? def = G(NodKeys.DefPath);
            // The label prefers the stored source name and falls back to the full source path.
            string? label = G(NodKeys.SourceName) ?? G(NodKeys.SourcePath);
            string? createdAt = G(NodKeys.CreatedAt);
            string? createdBy = G(NodKeys.CreatedBy);
            // The property-repository fallback runs only when one of the four fields is still
            // null. Each ??= fills only what the NOD keys did not supply, so a stored definition
            // path is never replaced. The GUID has no fallback.
            if (def == null || label == null || createdAt == null || createdBy == null)
            {
                NodDocumentState ds = NodDocumentState.For(db);
                def ??= DocumentPropertiesRepository.Get(ds, PropertyKeys.FormatDefPath);
                label ??= DocumentPropertiesRepository.Get(ds, PropertyKeys.FormatSourceName)
                          ?? DocumentPropertiesRepository.Get(ds, PropertyKeys.FormatSourcePath);
                createdAt ??= DocumentPropertiesRepository.Get(ds, PropertyKeys.FormatCreatedAt);
                createdBy ??= DocumentPropertiesRepository.Get(ds, PropertyKeys.FormatCreatedBy);
            }
            return new ProjectIdentity(guid, def, label, createdAt, createdBy);
        }

        public void SaveProjectGuid(Database db, Transaction tr, string? guid)
        {
            NodDocumentState
                .For(db).Set(NodKeys.FormatGuid, guid);
        }

        public void SaveProjectDefPath(Database db, Transaction tr, string? defPath)
        {
            NodDocumentState
                .For(db).Set(NodKeys.DefPath, defPath);
        }

        public void SaveProjectSourcePath(Database db, Transaction tr, string? sourcePath)
        {
            NodDocumentState ds = NodDocumentState
                .For(db);
            // The file name is derived from the path, so a path ending in "plans\site.dwg" also
            // stores "site.dwg" as the source name. A null path clears the path key but leaves the
            // existing name as it was.
            ds.Set(NodKeys.SourcePath, sourcePath);
            if (sourcePath != null)
                ds.Set(NodKeys.SourceName, System.IO.Path.GetFileName(sourcePath));
        }

        public void SaveProjectSourceName(Database db, Transaction tr, string? sourceName)
            => NodDocumentState.For(db).Set(NodKeys.SourceName, sourceName);

        /// <summary>
        /// The fingerprint is write-only in this class; there is no read method for it here.
        /// </summary>
        public void SaveProjectSourceFingerprint(Database db, Transaction tr, string? fingerprint)
            => NodDocumentState.For(db).Set(NodKeys.SourceFingerprint, fingerprint);

        public void SaveProjectCreatedAt(Database db, Transaction tr, string? createdAt)
            => NodDocumentState.For(db).Set(NodKeys.CreatedAt, createdAt);

        public void SaveProjectCreatedBy(Database db, Transaction tr, string? createdBy)
            => NodDocumentState.For(db).Set(NodKeys.CreatedBy, createdBy);

        /// <summary>
        /// The clone marker is stored as text exactly as given, including null.
        /// </summary>
        public void SaveProjectIsClone(Database db, Transaction tr, string? isClone)
        {
            NodDocumentState
                .For(db).Set(NodKeys.IsClone, isClone);
        }

        /// <summary>
        /// The metadata version, checksum and last-modified values are plain text keys that read as
        /// null when absent.
        /// </summary>
        public string? ReadMetadataVersion(Database db, Transaction tr)
        {
            return NodDocumentState
                .For(db).TryGet(NodKeys.MetadataVersion, out string? v) ? v : null;
        }

        public string? ReadMetadataChecksum(Database db, Transaction tr)
        {
            return NodDocumentState
                .For(db).TryGet(NodKeys.MetadataChecksum, out string? v) ? v : null;
        }

        public string? ReadLastModified(Database db, Transaction tr)
        {
            return NodDocumentState
                .For(db).TryGet(NodKeys.LastModified, out string? v) ? v : null;
        }

        public void SaveMetadataVersion(Database db, Transaction tr, string? version)
            => NodDocumentState.For(db).Set(NodKeys.MetadataVersion, version);

        public void SaveMetadataChecksum(Database db, Transaction tr, string? checksum)
            => NodDocumentState.For(db).Set(NodKeys.MetadataChecksum, checksum);

        public void SaveLastModified(Database db, Transaction tr, string? timestamp)
        {
            NodDocumentState
                .For(db).Set(NodKeys.LastModified, timestamp);
        }

        public void SaveLastComputed(Database db, Transaction tr, string at, string by)
        {
            // The timestamp and the user are written as two separate keys in successive calls.
            NodDocumentState
                .For(db).Set(NodKeys.LastComputed, at);
            NodDocumentState
                .For(db).Set(NodKeys.LastComputedBy, by);
        }

        /// <summary>
        /// Same pair pattern as SaveLastComputed, for the last sheet update.
        /// </summary>
        public void SaveLastUpdateSheets(Database db, Transaction tr, string at, string by)
        { var nod = NodDocumentState.For(db); nod.Set(NodKeys.LastUpdateSheets, at); nod.Set(NodKeys.LastUpdateSheetsBy, by); }

        /// <summary>
        /// The tolerance counts as present if the primary key reads as a double, or if the "IVL"
        /// variant reads as text.
        /// </summary>
        public bool ExistsHashTolerancePrecision(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.HashTolPrecision, out double _) || nd.TryGet(NodKeys.HashTolPrecision + "IVL", out string? _); }

        /// <summary>
        /// Each tolerance is read from its primary key first, then from the key plus "IVL", and
        /// only then falls back to dflt. With only precision + "IVL" set to 0.01, the result is
        /// 0.01.
        /// </summary>
        public double ReadHashTolerancePrecision(Database db, Transaction tr, double dflt)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.HashTolPrecision, out double v1) ? v1 : (nd.TryGet(NodKeys.HashTolPrecision + "IVL", out double v2) ? v2 : dflt); }

        public double ReadHashToleranceMinor(Database db, Transaction tr, double dflt)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.HashTolMinor, out double v1) ? v1 : (nd.TryGet(NodKeys.HashTolMinor + "IVL", out double v2) ? v2 : dflt); }

        public double ReadHashToleranceMajor(Database db, Transaction tr, double dflt)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.HashTolMajor, out double v1) ? v1 : (nd.TryGet(NodKeys.HashTolMajor + "IVL", out double v2) ? v2 : dflt); }

        /// <summary>
        /// Only the primary keys are written, so once saved they take precedence over any "IVL"
        /// values on later reads.
        /// </summary>
        public void SaveHashTolerances(Database db, Transaction tr, double precision, double minor, double major) { NodDocumentState ds = NodDocumentState.For(db); ds.Set(NodKeys.HashTolPrecision, precision); ds.Set(NodKeys.HashTolMinor, minor); ds.Set(NodKeys.HashTolMajor, major); }

        /// <summary>
        /// A blank master xref name reads as null, while the confidence text is returned even when
        /// blank.
        /// </summary>
        public string? ReadMasterXref(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MasterXref, out string? v) && !string.IsNullOrWhiteSpace(v) ? v : null; }
        public string? ReadMasterXrefConfidence(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.MasterXrefConfidence, out string? v) ? v : null; }
        public void SaveMasterXref(Database db, Transaction tr, string? name, string? confidence) { NodDocumentState ds = NodDocumentState.For(db); ds.Set(NodKeys.MasterXref, name); ds.Set(NodKeys.MasterXrefConfidence, confidence); }

        // Absent means standardization is due.
        public bool ReadStandardizationDirty(Database db, Transaction tr)
            => !NodDocumentState.For(db).TryGet(NodKeys.StandardizationDirty, out int v) || v != 0;

        /// <summary>
        /// Absent means standardization is due, so writing 0 is the only way to make the read
        /// return false.
        /// </summary>
        public void SaveStandardizationDirty(Database db, Transaction tr, bool on)
        { NodDocumentState.For(db).Set(NodKeys.StandardizationDirty, on ? 1 : 0); }

        public string? ReadStandardizeApplied(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            // A blank stored marker reads as null, the same as an absent one.
            if (nd.TryGet(NodKeys.StandardizeApplied, out string? m) && !string.IsNullOrWhiteSpace(m)) return m;
            return null;
        }

        public void SaveStandardizeApplied(Database db, Transaction tr, bool applied)
        {
            NodDocumentState ds = NodDocumentState.For(db);
            // A successful application stores the text "SUCCESS", and false stores null, so
            // ReadStandardizeApplied returns null afterwards.
            ds.Set(NodKeys.StandardizeApplied, applied ? "SUCCESS" : null);
        }

        public string? ReadStandardsProfile(Database db, Transaction tr)
        { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.StandardProfile, out string? v) && !string.IsNullOrWhiteSpace(v) ? v : null; }
        /// <summary>
        /// A blank profile name is stored as null, which matches the read method's treatment of
        /// blank values as absent.
        /// </summary>
        public void SaveStandardsProfile(Database db, Transaction tr, string profileName) { NodDocumentState.For(db).Set(NodKeys.StandardProfile, string.IsNullOrWhiteSpace(profileName) ? null : profileName); }

        public string? ReadStandardizationDismissed(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.StandardizeDismissed, out string? v) && !string.IsNullOrWhiteSpace(v) ? v : null; }
        /// <summary>
        /// The dismissal signature is stored as given; on read, a blank value is reported as null.
        /// </summary>
        public void SaveStandardizationDismissed(Database db, Transaction tr, string? signature) { NodDocumentState.For(db).Set(NodKeys.StandardizeDismissed, signature); }

        /// <summary>
        /// The manifest is returned as raw stored text; this class neither parses it nor writes it.
        /// </summary>
        public string? ReadPdfManifestRaw(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.PdfManifest, out string? v) ? v : null; }

        public List<AuditEntry> ReadAuditLog(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            var list = new List<AuditEntry>();
            // An absent or empty audit value gives an empty list without trying to parse anything.
            if (!nd.TryGet(NodKeys.AuditJson, out string? json) || string.IsNullOrEmpty(json)) return list;
            try
            {
                using JsonSerialization.Document doc = JsonSerialization.Parse(json!);
                // The root is expected to be a JSON array of objects with four short property
                // names. A missing property reads as an empty string.
                foreach (JsonSerialization.Element el in doc.Root.EnumerateArray())
                {
                    string at = el.GetString(PropertyKeys.A) ?? "";
                    string op = el.GetString(PropertyKeys.OP) ?? "";
                    string detail = el.GetString(PropertyKeys.D) ?? "";
                    string ticket = el.GetString(PropertyKeys.T) ?? "";
                    // An entry is kept when it has a timestamp or an action. Rows with both empty
                    // are dropped even if they carry a detail.
                    if (!string.IsNullOrEmpty(at) || !string.IsNullOrEmpty(op)) list.Add(new AuditEntry { Timestamp = at, Action = op, Detail = detail, SheetGuid = ticket });
                }
            }
            catch (Exception ex) { Logger.Warning("NOD", "ReadAuditLog failed: " + ex.Message); }
            // Entries are added inside the try block, so a parse or enumeration failure part way
            // through logs a warning and still returns the entries read before it.
            return list;
        }

        public void SaveAuditLog(Database db, Transaction tr, List<AuditEntry> entries)
        {
            var sb = new System.Text.StringBuilder(); using var w = new JsonSerialization.ArrayWriter(sb);
            // A null list is written as an empty array. Null fields become empty strings, and the
            // sheet GUID is stored under the T property that ReadAuditLog maps back.
            foreach (AuditEntry e in entries ?? new List<AuditEntry>()) { w.BeginObject(); w.WriteString(PropertyKeys.A, e.Timestamp ?? ""); w.WriteString(PropertyKeys.OP, e.Action ?? ""); w.WriteString(PropertyKeys.D, e.Detail ?? ""); w.WriteString(PropertyKeys.T, e.SheetGuid ?? ""); w.EndObject(); }
            // End closes the array before the builder is read; the writer itself is disposed only
            // when the method returns.
            w.End();
            NodDocumentState.For(db).Set(NodKeys.AuditJson, sb.ToString());
        }

        /// <summary>
        /// A present modern key wins even when its value is null. Only a missing modern key leads
        /// to the legacy key, and then to defaultValue.
        /// </summary>
        private static string? ReadWithLegacyFallback(Database db, Transaction tr, string modernKey, string legacyKey, string defaultValue)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            if (nd.TryGet(modernKey, out string? modern)) return modern;
            return nd.TryGet(legacyKey, out string? legacy) ? legacy : defaultValue;
        }

        /// <summary>
        /// Both label mode and tile pattern are returned as raw stored text, or null when absent.
        /// </summary>
        public string? ReadVpLabelMode(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.VpLabelMode, out string? v) ? v : null; }
        public string? ReadTilePattern(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.TilePattern, out string? v) ? v : null; }

        /// <summary>
        /// The pattern is stored under the ArrangementMode key and decoded by
        /// SingleVpTilePatternWire; an absent key gives the enum default.
        /// </summary>
        public SingleVpTilePattern ReadSingleVpPattern(Database db, Transaction tr) { NodDocumentState nd = NodDocumentState.For(db); return nd.TryGet(NodKeys.ArrangementMode, out string? v) ? SingleVpTilePatternWire.From(v) : default; }
        public void SaveSingleVpPattern(Database db, Transaction tr, SingleVpTilePattern pattern) { NodDocumentState.For(db).Set(NodKeys.ArrangementMode, SingleVpTilePatternWire.ToWire(pattern)); }

        public int ReadPrevScale(Database db, Transaction tr, int dflt)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            // Only a stored positive integer is used; an absent value, 0 or a negative value gives
            // dflt.
            return nd.TryGet(NodKeys.PrevScale, out int n) && n > 0 ? n : dflt;
        }

        // Support viewport label: an absent or empty mode returns all five values as null.

        public (string? mode, string? block, string? titleTag, string? scaleTag, string? callout) ReadSupportVpLabel(Database db, Transaction tr)
        {
            NodDocumentState nd = NodDocumentState.For(db);
            // When the mode is present and not blank, the other four keys are read and their
            // TryGet results ignored. Each of them takes whatever TryGet leaves in its out
            // variable.
            if (!nd.TryGet(NodKeys.SupLabelMode, out string? mode) || string.IsNullOrWhiteSpace(mode)) return (null, null, null, null, null);
            nd.TryGet(NodKeys.SupLabelBlock, out string? block); nd.TryGet(NodKeys.SupLabelTitleTag, out string? titleTag);
            nd.TryGet(NodKeys.SupLabelScaleTag, out string? scaleTag); nd.TryGet(NodKeys.SupLabelCallout, out string? callout);
            return (mode, block, titleTag, scaleTag, callout);
        }

        /// <summary>
        /// Writes the mode, block and two tag keys; the callout is left untouched and has its own
        /// save method below.
        /// </summary>
        public void SaveSupportVpLabel(Database db, Transaction tr, string? mode, string? block, string? titleTag, string? scaleTag)
        { NodDocumentState nd = NodDocumentState.For(db); nd.Set(NodKeys.SupLabelMode, mode); nd.Set(NodKeys.SupLabelBlock, block); nd.Set(NodKeys.SupLabelTitleTag, titleTag); nd.Set(NodKeys.SupLabelScaleTag, scaleTag); }
        /// <summary>
        /// The callout is saved separately so updating it does not rewrite the other four label
        /// keys.
        /// </summary>
        public void SaveSupportVpLabelCallout(Database db, Transaction tr, string? callout) { NodDocumentState.For(db).Set(NodKeys.SupLabelCallout, callout); }
    }
}
