using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraTix.Tool.Mcp
{
    /// <summary>
    /// The plugin's decision-relevant knowledge as data: what every toolbar
    /// button means, the lanes the commands are organised by, the concepts
    /// the ontology defines, and the rules the plugin lives under. The MCP
    /// server hands these records to the language models, so the words on the
    /// screen and the words the AI answers with cannot drift apart. The
    /// records carry no behaviour.
    ///
    /// ReviewedAgainst names the plugin commit the content was last checked
    /// against; /mcp-sync re-reviews it.
    /// </summary>
    internal static class McpCapabilities
    {
        public const string OntologyVersion = "4";

        public const string ReviewedAgainst = "plugin commit 7d5a55d (2026-11-12, after the Apply Layers and VISRETAIN commit): every palette and Health binding, labels and tabs (the 14 palette partials); the three guards added since a12e0b2 re-read and described: the mode guard (0d46af6, the two workflow records, Reset Project), the project data guard (970f972, the DO-NOT-DELETE project file), the split guard (38b987d, the splitpv.json file and the Sync Profile View rebuild); Secondary VP Label described; Paper Space Elements, the Support VP choice of sheets (Redefine or Sheets), Across the discipline (drawings open in the same AutoCAD, the save box) and VISRETAIN described; the preconditions of other commands changed since 4eee07c are not yet re-read (/mcp-sync step 3)";

        public static readonly IReadOnlyList<McpCommandInfo> Commands = new McpCommandInfo[]
        {
            new McpCommandInfo
            {
                Id = "build_sheets",
                CommandId = "JALRATIX_BUILD_SHEETS",
                Button = "Build Sheets",
                Tab = "Single VP",
                Does = "Turns the previewed tiles into layouts: one sheet per tile, with the viewport aimed at the tile, the title block, key maps and matchlines.",
                Needs = { "a title block set", "a saved viewport size", "tiles previewed in model space", "no Multi VP record in this drawing (a drawing that started as a Multi VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "creates one layout per tile", "writes the manifest that ties each sheet to its tile", "numbers the sheets" },
                Never = { "runs twice over the same tiles (use Update afterwards)", "renumbers sheets a user renamed" }
            },
            new McpCommandInfo
            {
                Id = "update_sheets",
                CommandId = "JALRATIX_UPDATE_SHEETS",
                Button = "Update Sheets",
                Tab = "Single VP",
                Does = "Re-syncs every built sheet with its tile: viewport aim and size, labels, key maps, matchlines, title-block fields.",
                Needs = { "sheets already built", "not a Project Control master", "the current layer unlocked", "no Multi VP record in this drawing (a drawing that started as a Multi VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "moves viewports to match moved or resized tiles", "adds sheets for new tiles", "removes sheets whose tile is gone", "keeps existing sheet numbers", "keeps the Paper Space Elements on the sheets in step with _TEMPLATE_TB" },
                Never = { "changes a number the user set", "rebuilds from scratch", "touches manual layouts it does not manage" },
                ActionId = "update_sheets"
            },
            new McpCommandInfo
            {
                Id = "mv_build_sheets",
                CommandId = "JALRATIX_MV_BUILD_SHEETS",
                Button = "Build Sheets",
                Tab = "Multi VP",
                Does = "Builds multi-viewport sheets (plan-plan, plan-dup, or plan and profile) from the tiling, drawing matchlines and key maps inline. Its overview question offers the cover's orientation, Follow model space or North up, as Single VP's does.",
                Needs = { "a tile mode chosen", "a title block and viewport sizes saved", "for plan and profile: profile views in view", "no Single VP record in this drawing (a drawing that started as a Single VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "creates one layout per tile with every viewport placed", "writes the MV manifest", "draws matchlines at the seams" },
                Never = { "mixes with the single-viewport manifest" }
            },
            new McpCommandInfo
            {
                Id = "mv_update_sheets",
                CommandId = "JALRATIX_MV_UPDATE_SHEETS",
                Button = "Update Sheets",
                Tab = "Multi VP",
                Does = "Re-syncs multi-viewport sheets with their tiles, including profile coverage and seam matchlines.",
                Needs = { "MV sheets already built", "not a Project Control master", "no Single VP record in this drawing (a drawing that started as a Single VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "re-aims every viewport", "heals profile records", "redraws seam matchlines", "keeps the Paper Space Elements on the sheets in step with _TEMPLATE_TB" },
                Never = { "changes numbers", "touches the single-viewport lane" },
                ActionId = "update_sheets"
            },
            new McpCommandInfo
            {
                Id = "add_tile",
                CommandId = "JALRATIX_MV_ADD_TILE",
                Button = "Add Tile",
                Tab = "Multi VP",
                Does = "Adds one more tile where coverage is missing, filling a gap in the tiling.",
                Needs = { "an existing tiling", "a place picked on screen", "not a Multi VP discipline drawing of a Project Control: there the sheet is added in the control drawing, then Build Set", "no Single VP record in this drawing (a drawing that started as a Single VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "adds a tile and, after Update, a sheet", "when the linked source's split data file is missing: the new tiles are kept, the split request stays saved, and the source is named" },
                Never = { "reflows the whole tiling" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "retile",
                CommandId = "JALRATIX_RETILE",
                Button = "Retile",
                Tab = "Health",
                Does = "Re-cuts the single-viewport tiling to the current viewport size after the title block's window changed, from the stations the user elected to cover. The Health panel offers it when a Retile row shows; it asks whether to apply the new viewport size and whether to keep the overlap, then waits for Accept.",
                Needs = { "sheets built", "a viewport size that differs from the one the tiling was cut for, or an elected coverage that changed", "no Multi VP record in this drawing (a drawing that started as a Multi VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "recomputes tile widths", "numbers per alignment", "marks sheets for Update" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "sync_vpmax",
                CommandId = "JALRATIX_SYNC_VPMAX",
                Button = "Primary VP",
                Tab = "Single VP",
                Does = "Re-reads the drawable window (VPMAX) from the title block and saves it as the primary viewport size. The Key Plans tab runs the same command from its Set VP Size button.",
                Needs = { "a title block layout set" },
                Effects = { "updates the saved viewport size", "usually followed by Retile then Update" },
                Never = { "changes existing sheets on its own" },
                ActionId = "sync_vpmax"
            },
            new McpCommandInfo
            {
                Id = "update_keymaps",
                CommandId = "JALRATIX_UPDATE_KEYMAPS",
                Button = "Refresh Keymaps",
                Tab = "Single VP",
                Does = "Redraws the key map on every sheet from the current tiling, with this sheet's area highlighted.",
                Needs = { "sheets built", "the key map source set to a Key Plan drawing: the button is hidden otherwise" },
                Effects = { "replaces the key map block on each sheet" },
                Never = { "changes the tiling" },
                NeedsPicks = false,
                ActionId = "update_keymaps"
            },
            new McpCommandInfo
            {
                Id = "update_matchlines",
                CommandId = "JALRATIX_UPDATE_MATCHLINES",
                Button = "Update Match Lines",
                Tab = "Single VP",
                Does = "Redraws the matchlines where neighbouring tiles meet, with their labels.",
                Needs = { "sheets built" },
                Effects = { "replaces matchline geometry and labels" },
                Never = { "moves a matchline the user placed by hand unless asked" },
                ActionId = "update_matchlines"
            },
            new McpCommandInfo
            {
                Id = "trim_matchlines",
                CommandId = "JALRATIX_TRIM_MATCHLINES",
                Button = "VP Trim at Matchline",
                Tab = "Multi VP",
                Does = "Clips each sheet's viewport at its match lines so the view stops at the seam; pressed again (the button then reads VP Untrim Matchline) it removes the clip. Only the Multi VP tab shows this button.",
                Needs = { "sheets built", "match lines drawn" },
                Effects = { "adds a clip boundary to each viewport at its match lines, or removes it" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_retile",
                CommandId = "JALRATIX_MV_RETILE",
                Button = "Retile",
                Tab = "Health",
                Does = "Re-cuts the multi-viewport tiling after the viewport size or the elected station coverage changed. The Health panel offers it when an MV Retile row shows; it asks whether to apply the new viewport size and whether to keep the overlap, then waits for Accept.",
                Needs = { "MV sheets built", "a viewport size that differs from the one the tiling was cut for, or coverage that changed", "no Single VP record in this drawing (a drawing that started as a Single VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "recomputes tile widths along each alignment", "marks sheets for Update" },
                Never = { "mixes alignments" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_ssm_update",
                CommandId = "JALRATIX_MV_SSM_UPDATE",
                Button = "Sync SSM",
                Tab = "Multi VP",
                Does = "Brings the sheet set (.dst) in line with the multi-viewport sheets: their manifest numbers and titles.",
                Needs = { "MV sheets built", "the drawing saved to disk", "a sheet set created with Sheet Set Manager" },
                Effects = { "adds or updates sheet set entries", "stamps the link on the drawing" },
                Never = { "renumbers sheets to match the sheet set (the manifest wins)" },
                ActionId = "ssm_update"
            },
            new McpCommandInfo
            {
                Id = "mv_refresh_keymaps",
                CommandId = "JALRATIX_MV_UPDATE_KEYMAPS",
                Button = "Refresh Keymaps",
                Tab = "Multi VP",
                Does = "Forwards to the single-viewport key map command. Multi VP draws its key maps inline during Build and Update, so on an MV drawing this button has nothing of its own to do; the way to refresh an MV key map is Update Sheets.",
                Needs = { "single-viewport sheets, which an MV drawing does not have" },
                Effects = { "nothing on an MV drawing: the classic command reads the classic manifest and reports no sheets found" },
                Never = { "redraws MV key maps" },
                NeedsPicks = false
            },
            new McpCommandInfo
            {
                Id = "mv_update_matchlines",
                CommandId = "JALRATIX_MV_UPDATE_MATCHLINES",
                Button = "Update Match Lines",
                Tab = "Multi VP",
                Does = "Redraws the match lines (plan and profile) on every Multi VP sheet by running Multi VP Update Sheets for match lines only.",
                Needs = { "MV sheets built", "the current layer not locked" },
                Effects = { "match lines redrawn on every sheet" },
                Never = { "re-aims viewports or re-creates labels" }
            },
            new McpCommandInfo
            {
                Id = "mv_view_label",
                CommandId = "JALRATIX_MV_VIEW_LABEL",
                Button = "View Label",
                Tab = "Multi VP",
                Does = "Sets how views are named: letter or number, repeated or incremental.",
                Effects = { "saves the format", "re-labels the preview tiles and the key map", "refreshes the labels on built sheets" },
                Never = { "runs a full Update" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pdf_update_sheets",
                CommandId = "JALRATIX_PDF_UPDATE_SHEETS",
                Button = "Update Sheets",
                Tab = "PDF/Detail",
                Does = "Re-syncs the detail sheets with the imported PDF pages and the grid they sit on.",
                Needs = { "PDF sheets built", "the PDF still reachable" },
                Effects = { "re-aims the detail viewports", "adds or removes sheets when the page set changed", "keeps existing sheet numbers" },
                Never = { "changes a number the user set", "re-imports the PDF" },
                ActionId = "update_sheets"
            },
            new McpCommandInfo
            {
                Id = "pdf_ssm_update",
                CommandId = "JALRATIX_PDF_SSM_UPDATE",
                Button = "Sync SSM",
                Tab = "PDF/Detail",
                Does = "Brings the sheet set (.dst) in line with the detail sheets: their manifest numbers and titles.",
                Needs = { "PDF sheets built", "the drawing saved to disk", "a sheet set created with Sheet Set Manager" },
                Effects = { "adds or updates sheet set entries" },
                Never = { "renumbers sheets to match the sheet set" },
                ActionId = "ssm_update"
            },
            new McpCommandInfo
            {
                Id = "update_sheet_attributes",
                CommandId = "JALRATIX_UPDATE_SHEET_ATTRIBUTES",
                Button = "(no button)",
                Tab = "Command line",
                Does = "Typed command only, no palette button: rewrites the title-block attributes on every managed sheet from the configured mapping. The Config Attributes button is a different command: it picks the attribute block.",
                Needs = { "sheets built", "an attribute mapping configured" },
                Effects = { "sets sheet number, title, scale and any mapped fields" },
                Never = { "changes a value the user typed into a sheet by hand, unless the mapping says so" },
                ActionId = null
            },
            new McpCommandInfo
            {
                Id = "ssm_update",
                CommandId = "JALRATIX_SSM_UPDATE",
                Button = "Sync SSM",
                Tab = "Single VP",
                Does = "Brings the sheet set (.dst) in line with the managed sheets: their manifest numbers and titles. The Key Plans tab has the same button.",
                Needs = { "sheets built", "the drawing saved to disk", "a sheet set created with Sheet Set Manager" },
                Effects = { "adds or updates sheet set entries", "stamps the link on the drawing" },
                Never = { "renumbers sheets to match the sheet set (the manifest wins)" },
                ActionId = "ssm_update"
            },
            new McpCommandInfo
            {
                Id = "update_overview",
                CommandId = "JALRATIX_PROJECT_UPDATE_OVERVIEW",
                Button = "Update Overview",
                Tab = "Key Plans",
                Does = "Rebuilds the overview or key plan sheet so its areas match the current tiling.",
                Needs = { "a tiling", "an overview layout" },
                Effects = { "redraws the sheet areas and labels on the overview", "fits the overview scale unless the user pinned one" },
                Never = { "overrides a scale the user set" },
                ActionId = "update_overview"
            },
            new McpCommandInfo
            {
                Id = "assign_sector",
                CommandId = "JALRATIX_ASSIGN_SECTOR",
                Button = "Assign Sector",
                Tab = "Single VP",
                Does = "Groups tiles into areas or sectors so sheets can be numbered and titled by area.",
                Needs = { "tiles previewed or built", "an area picked on screen" },
                Effects = { "tags tiles with an area", "feeds sheet titles and numbering" },
                Never = { "changes coverage" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "edit_sheet_names",
                CommandId = "JALRATIX_EDIT_SHEET_NAMES",
                Button = "Edit TB Fields",
                Tab = "Single VP",
                Does = "Opens the table where sheet numbers, titles and title-block fields are edited by hand or imported. The same button sits on the PDF/Detail, Multi VP and Key Plans tabs.",
                Needs = { "sheets previewed or built" },
                Effects = { "sets numbers and titles the user chose; those become the numbers Update keeps" },
                Never = { "recomposes a number the user typed" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "adopt_layouts",
                CommandId = "JALRATIX_ADOPT_LAYOUTS",
                Button = "Adopt Existing Layouts",
                Tab = "Welcome",
                Does = "Takes over sheets that already exist in a drawing so SheetAgent can maintain them.",
                Needs = { "layouts with viewports that show the model", "no Multi VP record in this drawing (a drawing that started as a Multi VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "writes a manifest for the adopted layouts", "keeps their existing numbers and titles" },
                Never = { "renumbers adopted sheets", "rebuilds them from our template" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "import_standards",
                CommandId = "JALRATIX_IMPORT_STANDARDS",
                Button = "Import Standards",
                Tab = "Welcome",
                Does = "Loads the firm's company standards workbook: layer names, styles, defaults. When the company has set a Company Standards location in the Manager Portal, SheetAgent loads that workbook by itself at every AutoCAD start and this button is only for trying another workbook: a box says so first (Continue or Cancel), and the picked workbook is used until AutoCAD closes.",
                Needs = { "a standards file" },
                Effects = { "every later build uses the firm's layer names and styles instead of the bundled ones", "with a company location set: nothing is saved, and the company's workbook loads again at the next start", "a drawing that differs from the loaded workbook is flagged in Health (the Company Standards row); Standardize lists and applies the changes" },
                Never = { "changes drawings already built, until they are standardized" }
            },
            new McpCommandInfo
            {
                Id = "publish_project_control",
                CommandId = "JALRATIX_PROJECTCTRL_PUBLISH",
                Button = "(no button)",
                Tab = "Command line",
                Does = "Typed command only, no palette button: writes the Project Control master (tiling, regions, subsets) to the project file so discipline files can read it. Users do not need it: Assign Disciplines publishes automatically, and so do Refresh Preview and Retile on an assigned control, and Assign to Project Ctrl.",
                Needs = { "a Project Control master drawing", "the drawing saved as a .dwg", "the project file DO-NOT-DELETE-{name}.sheetagent.json present in the project folder (missing = Project Control is paused and this stops: restore it from a backup, or from Forma's Deleted items if the project is on Forma; nothing re-creates it)" },
                Effects = { "writes or refreshes the project file DO-NOT-DELETE-{name}.sheetagent.json (never re-creates one that went missing)", "discipline files can now sync from it" },
                Never = { "builds sheets in the master", "publishes while two sheets in the drawing would publish as one sheet or carry the same number: it names them and stops" },
                ActionId = "publish_project_control"
            },
            new McpCommandInfo
            {
                Id = "build_set",
                CommandId = "JALRATIX_PROJECTCTRL_BUILDSET",
                Button = "Build Set or Update",
                Tab = "Project Control section",
                Does = "Runs the whole project: copies the control to each discipline file, builds or updates its sheets, enrols them in the sheet set and publishes.",
                Needs = { "disciplines assigned (Assign Disciplines publishes the master)", "the project file present: a missing DO-NOT-DELETE-{name}.sheetagent.json pauses Build Set, Assign Disciplines, Refresh Preview, Retile and the previews until it is restored from a backup or Forma's Deleted items" },
                Effects = { "creates or refreshes every discipline file's sheets", "keeps numbering consistent across disciplines", "carries the control's Paper Space Elements (a legend set on the control's _TEMPLATE_TB) to every discipline file and, when chosen, to the index pages; a discipline drawing that holds its discipline's own legend keeps it, and a new drawing of that discipline takes it", "carries the control's support viewports the same way: the window on the sheet and the place it looks at in model space (never the linework drawn there), placed on the sheets of every file it builds or updates and on the index pages when their sheets include them; one moved, rescaled or given other sheets on the control follows, one taken off the control comes off the files; a support viewport that is a discipline's own (set in a drawing of the discipline) is left alone, name by name" },
                Never = { "runs while another project run is in progress", "starts while a sheet added by hand in a discipline drawing carries a number the project also assigns: it names the drawings and stops before anything is built" }
            },
            new McpCommandInfo
            {
                Id = "assign_disciplines",
                CommandId = "JALRATIX_PROJECTCTRL_TABLE",
                Button = "Assign Disciplines",
                Tab = "Project Control section",
                Does = "Defines the disciplines and sheet numbering, publishes the master tiling to the project file and colours the tiles by output file.",
                Needs = { "a saved Project Control drawing with tiles", "every sheet inside a region, when regions are used", "sheet numbers that do not clash with another control in the same sheet set", "the project file present (a missing DO-NOT-DELETE-{name}.sheetagent.json pauses it; it never re-creates the file)" },
                Effects = { "writes disciplines and numbering to the project file (this is the publish)", "recolours the master tiles", "when more than one discipline is set and the control holds a legend (Paper Space Elements or a support viewport), it asks once whether every discipline should get the same legend; No writes nothing" },
                Never = { "writes anything before Accept" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "define_regions",
                CommandId = "JALRATIX_PROJECTCTRL_REGION",
                Button = "Define Regions",
                Tab = "Project Control section",
                Does = "Adds or removes named regions over the tiling; output files break by region first.",
                Needs = { "a saved Project Control drawing" },
                Effects = { "draws a non-plotting outline and a name label per region", "the Alignment option makes one region per alignment" },
                Never = { "changes the polyline the user picked: it is copied", "removes anything but SheetAgent's region shapes and labels" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pc_refresh_preview",
                CommandId = "JALRATIX_PROJECTCTRL_REFRESH",
                Button = "Refresh Preview",
                Tab = "Project Control section",
                Does = "Re-links profile tiles to their plan tiles, updates moved tiles and redraws the match line preview; on a control already assigned it re-runs the assignment with the stored settings.",
                Needs = { "a Project Control drawing", "on an assigned control: the project file present (the republish stops without it)" },
                Effects = { "the preview is redrawn", "an assigned, healthy tiling is republished and recoloured" },
                Never = { "opens the Assign Disciplines dialog", "republishes a broken tiling or a control never assigned" }
            },
            new McpCommandInfo
            {
                Id = "pc_show_hide_matchlines",
                CommandId = "JALRATIX_PROJECTCTRL_MLSHOW",
                Button = "Show/Hide Match Lines",
                Tab = "Project Control section",
                Does = "Shows or hides the match line preview.",
                Needs = { "a preview drawn by Refresh Preview" },
                Effects = { "turns the preview layer off or on; saved with the drawing" }
            },
            new McpCommandInfo
            {
                Id = "discipline_xrefs",
                CommandId = "JALRATIX_PROJECTCTRL_XREFS",
                Button = "Discipline Xrefs",
                Tab = "Project Control section",
                Does = "Authors each discipline's xref list (attach or overlay) and pushes those xrefs into its built files.",
                Needs = { "disciplines assigned", "discipline files built and closed" },
                Effects = { "saves the lists to the project file", "attaches the xrefs to the discipline files and saves them" },
                Never = { "removes or changes references it did not place" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "index_cover_title",
                CommandId = "JALRATIX_PROJECTCTRL_INDEXTITLE",
                Button = "Index/Cover Title",
                Tab = "Project Control section",
                Does = "Sets how each tile's sheet number is written on the index (cover) drawings: where it sits in the tile (centre or a corner, always inside the tile), its text height, its text style and an optional background mask.",
                Needs = { "a Project Control drawing with its project file" },
                Effects = { "saves the label setting to the project", "the index drawings are redrawn with it at the next Build Set" },
                Never = { "changes the discipline sheets or the tiles: the index drawings only" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pc_apply_layer_model_space",
                CommandId = "JALRATIX_PROJECTCTRL_LAYERS",
                Button = "Apply Layer Model Space",
                Tab = "Single VP",
                Does = "Copies this discipline drawing's model-space layer settings to the same-named layers in the discipline's other built drawings. Shown under ADD-ONS on Single VP and Multi VP only in a discipline drawing managed by a Project Control.",
                Needs = { "a discipline drawing managed by a Project Control", "the discipline's other drawings built; one that is open on another computer must be closed first" },
                Effects = { "sets on/off, freeze, lock, plot, colour, linetype, lineweight and transparency on matching layers", "a closed drawing is saved; a drawing open in the same AutoCAD is updated and left unsaved, and one box at the end offers to save it (see the concept Across the discipline)", "a drawing with VISRETAIN at 0 in which an xref layer changed is named in one box (see the concept VISRETAIN)" },
                Never = { "creates or deletes layers", "touches SheetAgent's layers or the index drawing", "changes VISRETAIN: that setting is the user's own" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pc_retile",
                CommandId = "JALRATIX_PROJECTCTRL_RETILE",
                Button = "Retile",
                Tab = "Health",
                Does = "In a Project Control drawing the Health panel's Retile runs this: re-cuts the control's tiles to the current viewport size, then re-runs the discipline assignment and publishes. It asks whether to apply the new viewport size and whether to keep the overlap, then waits for Accept.",
                Needs = { "a Project Control drawing with preview tiles", "a viewport size that changed", "the project file present (the republish stops without it)" },
                Effects = { "tiles re-cut after Accept", "the project file republished and the tiles recoloured" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pc_new",
                CommandId = "JALRATIX_PROJECTCTRL_NEW",
                Button = "Project Control",
                Tab = "Welcome",
                Does = "Makes this saved drawing the Project Control master that owns the tiling for the whole project, in Single VP or Multi VP mode.",
                Needs = { "the drawing saved to disk" },
                Effects = { "marks the drawing as a preview-only Project Control: Build Sheets is disabled here", "opens the control's tab with its PROJECT CONTROL section" },
                Never = { "builds sheets: the master holds the tiling, the discipline files hold the sheets" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "health_check",
                CommandId = "JALRATIX_HEALTH_CHECK",
                Button = "Full Health",
                Tab = "Health",
                Does = "Runs every health check on the drawing and prints the report.",
                Effects = { "reports only; changes nothing" },
                Never = { "edits the drawing" },
                ActionId = "health_check"
            },
            new McpCommandInfo
            {
                Id = "profile_split",
                CommandId = "JALRATIX_PROFILE_SPLIT",
                Button = "Profile Split",
                Tab = "Profile Split",
                Does = "Cuts the long profile view into per-sheet pieces for the linked layout drawing.",
                Needs = { "this drawing is the profile source, saved and not read-only", "an alignment with a profile view", "the picked profile view is the long source view, not one of its own split views", "not a Project Control drawing", "the split data file DO-NOT-DELETE-{source}.splitpv.json beside this source drawing, or no split views yet (missing or unreadable while split profile views exist = this button stops; Sync Profile View rebuilds the file from the views)" },
                Effects = { "creates split profile views", "records the split so Update can heal it" },
                Never = { "edits the source profile" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "sync_profile_view",
                CommandId = "JALRATIX_PROFILE_SPLIT_SYNC",
                Button = "Sync Profile View",
                Tab = "Profile Split",
                Does = "Re-creates the split profile views to match the linked layout's current tile coverage, with the stored anchor and source view. When the split data file is missing it asks whether to rebuild it from the split profile views in this drawing (Rebuild / Cancel); otherwise no prompts. The Health panel's Sync to Layout runs the same command.",
                Needs = { "a split already made in this source drawing" },
                Effects = { "re-creates the split profile views", "rebuilds a missing DO-NOT-DELETE-{source}.splitpv.json from the split profile views on Rebuild", "save the source afterwards so the layout can read them" },
                NeedsPicks = false
            },
            new McpCommandInfo
            {
                Id = "vertical_split_finetuning",
                CommandId = "JALRATIX_DATUM_SPLIT_FINETUNE",
                Button = "Vertical Split Finetuning",
                Tab = "Profile Split",
                Does = "Slides a seam of this drawing's vertical split, or slides a segment's window up or down when a line sits too close to the top or bottom; Accept re-creates the split views.",
                Needs = { "a vertical split in this drawing (the button is enabled only then)", "the drawing not open read-only", "the split data file present and readable (see Profile Split)" },
                Effects = { "re-creates the split views on Accept" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "sync_profile_labels",
                CommandId = "JALRATIX_SYNC_LABELS",
                Button = "Sync Profile Labels",
                Tab = "Profile Split",
                Does = "Copies labels from each main profile view onto its split profile views, across all alignments and splits in the drawing, keeping the user's drag positions and leaders.",
                Needs = { "split profile views in this drawing", "the split data file present and readable (see Profile Split)" },
                Effects = { "labels on the split views match the main views", "split groups from an older version are boxed in cyan so the user picks which to sync" },
                Never = { "moves a label the user dragged" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "set_tb",
                CommandId = "JALRATIX_IMPORT_TB",
                Button = "Set TB",
                Tab = "Single VP",
                Does = "Points SheetAgent at the title block drawing: it attaches the border as an xref, builds the _TEMPLATE_TB layout every sheet is cut from, and puts the border on a locked X-TB layer.",
                Needs = { "a title block .dwg" },
                Effects = { "creates _TEMPLATE_TB", "attaches and stamps the border xref", "creates the locked X-TB layer" },
                Never = { "reuses a border a user attached by hand: SheetAgent has no record of those" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_set_tb",
                CommandId = "JALRATIX_MV_IMPORT_TB",
                Button = "Set TB",
                Tab = "Multi VP",
                Does = "The Multi VP title block. It saves to the MV slot, which is the one an MV project reads.",
                Needs = { "a title block .dwg" },
                Effects = { "same as the single-viewport Set TB, in the MV slot" },
                Never = { "shares its slot with the Single VP button: setting one does not set the other" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_set_viewport_size",
                CommandId = "JALRATIX_MV_SET_VP_SIZE",
                Button = "Set Viewport Size",
                Tab = "Multi VP",
                Does = "Defines and saves the drawable window for each viewport on an MV sheet.",
                Needs = { "the _TEMPLATE_TB layout, so Set TB first" },
                Effects = { "saves the MV viewport sizes", "gates the MV preview" },
                Never = { "reads a rectangle drawn by hand" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_set_vp_count",
                CommandId = "JALRATIX_MV_SET_VP_COUNT",
                Button = "Set VP Count",
                Tab = "Multi VP",
                Does = "Sets how many viewports each MV sheet carries.",
                Needs = { "the MV title block set" },
                Effects = { "changes the sheet composition every later build uses" },
                Never = { "rearranges sheets already built: that is a rebuild" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "config_attributes_mv",
                CommandId = "JALRATIX_MV_CONFIG_ATTR",
                Button = "Config Attributes",
                Tab = "Multi VP",
                Does = "Picks the attribute block on the MV template whose fields SheetAgent fills with number, title and scale.",
                Needs = { "a title block whose text lives in an attribute block (TB_ATT by default)" },
                Effects = { "maps the fields SheetAgent writes on every Update" },
                Never = { "preserves values typed into a sheet by hand: Update overwrites them" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "config_north_arrow_mv",
                CommandId = "JALRATIX_MV_CONFIG_NA",
                Button = "Config North Arrow",
                Tab = "Multi VP",
                Does = "Picks the north arrow block on the MV template so each sheet gets one rotated to its own view.",
                Needs = { "a north arrow block present on the template" },
                Effects = { "places and rotates a north arrow per sheet on the next Update" },
                Never = { "rotates arrows a user pasted onto individual sheets" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "config_scale_bar_mv",
                CommandId = "JALRATIX_MV_CONFIG_SB",
                Button = "Config Scale Bar",
                Tab = "Multi VP",
                Does = "Picks the scale bar block on the MV template and how it follows each sheet's scale.",
                Needs = { "a scale bar block on the template" },
                Effects = { "places a scale bar per sheet on the next Update" },
                Never = { "erases and recreates a dynamic bar: it is kept and adjusted in place" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "config_attributes",
                CommandId = "JALRATIX_CONFIG_ATTRIBUTES",
                Button = "Config Attributes",
                Tab = "Single VP",
                Does = "Records which title-block block holds the sheet attributes. Also on the PDF/Detail and Key Plans tabs.",
                Needs = { "a title block set; the pick happens on the title-block template layout" },
                Effects = { "saves the chosen block", "flags the settings as changed for the next Update" },
                Never = { "changes the other title-block settings" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "config_north_arrow",
                CommandId = "JALRATIX_CONFIG_NORTH_ARROW",
                Button = "Config North Arrow",
                Tab = "Single VP",
                Does = "Records the north arrow block. Also on the Key Plans tab.",
                Needs = { "a title block set; the pick happens on the title-block template layout" },
                Effects = { "saves the block", "flags the settings as changed" },
                Never = { "changes the other title-block settings" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "verify_north_arrow",
                CommandId = "JALRATIX_VERIFY_NA",
                Button = "Verify North Arrow",
                Tab = "Single VP",
                Does = "Compares the north arrow indicator in model space with the computed angle; if it was rotated, the user accepts that angle or reverts. Also on the Multi VP and Key Plans tabs.",
                Needs = { "a north arrow indicator in model space" },
                Effects = { "Accept stores the angle as a manual north arrow angle", "Revert turns the indicator back to the automatic angle" },
                Never = { "applies the angle to the sheets: Update Sheets does" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "config_scale_bar",
                CommandId = "JALRATIX_CONFIG_SCALE_BAR",
                Button = "Config Scale Bar",
                Tab = "Single VP",
                Does = "Records the scale bar block. Also on the Key Plans tab.",
                Needs = { "a title block set; the pick happens on the title-block template layout" },
                Effects = { "saves the block", "moves it onto a non-plotting template layer", "flags the settings as changed" },
                Never = { "changes the other title-block settings" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pdf_set_viewport_size",
                CommandId = "JALRATIX_PDF_SET_VPSIZE",
                Button = "Set Viewport Size",
                Tab = "PDF/Detail",
                Does = "Defines the drawable window for the detail sheets built from the PDF.",
                Needs = { "the PDF title block set" },
                Effects = { "saves the PDF lane's viewport size" },
                Never = { "affects the other lanes" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "set_keymap_area",
                CommandId = "JALRATIX_SET_KEYMAP_AREA",
                Button = "Set Key Map Area",
                Tab = "Single VP",
                Does = "Defines, in paper space on the template, the rectangle each sheet's key map is drawn into.",
                Needs = { "the _TEMPLATE_TB layout", "a rectangle picked in PAPER space, not model space" },
                Effects = { "saves the key map area; key maps appear on the sheets at the next Update" },
                Never = { "registers a key map viewport drawn by hand" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_set_keymap_area",
                CommandId = "JALRATIX_SET_KEYMAP_AREA",
                Button = "Set Key Map Area",
                Tab = "Multi VP",
                Does = "The same key map area, defined on the MV template (the Multi VP button runs the single-viewport command).",
                Needs = { "the _TEMPLATE_TB layout" },
                Effects = { "key maps are created during the MV update pass" },
                Never = { "shows the key map immediately: it arrives with the update" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "keymap_hatch",
                CommandId = "JALRATIX_CONFIG_KEYMAP_HATCH",
                Button = "Key Map Hatch",
                Tab = "Single VP",
                Does = "Sets how this sheet's own area is highlighted inside the key map.",
                Needs = { "a key map area saved" },
                Effects = { "the highlight follows each sheet from the next Update" },
                Never = { "matches a hatch drawn by hand: that one is frozen to a single sheet" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_keymap_hatch",
                CommandId = "JALRATIX_MV_KEYMAP_HATCH",
                Button = "Key Map Hatch",
                Tab = "Multi VP",
                Does = "The key map highlight for MV sheets.",
                Needs = { "an MV key map area saved" },
                Effects = { "the highlight follows each sheet's tile" },
                Never = { "follows a hand-drawn hatch" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "keymap_label",
                CommandId = "JALRATIX_KEYMAP_LABEL",
                Button = "Key Map Label",
                Tab = "Single VP",
                Does = "Chooses how the neighbouring sheets are labelled inside the key map (automatic, or a block you select).",
                Needs = { "a key map area saved" },
                Effects = { "labels are redrawn with the key map" },
                Never = { "keeps a label a user typed onto the sheet" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_keymap_label",
                CommandId = "JALRATIX_MV_KEYMAP_LABEL",
                Button = "Key Map Label",
                Tab = "Multi VP",
                Does = "The key map labels on MV sheets.",
                Needs = { "an MV key map area saved" },
                Effects = { "labels are redrawn with the key map" },
                Never = { "keeps hand-typed labels" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "keymap_north_arrow",
                CommandId = "JALRATIX_CONFIG_KEYMAP_NA",
                Button = "Key Map North Arrow",
                Tab = "Single VP",
                Does = "Picks the north arrow used inside the key map, which is separate from the sheet's own.",
                Needs = { "a key map area saved", "a north arrow block on the template" },
                Effects = { "the key map gets its own arrow at the next Update" },
                Never = { "replaces the sheet's north arrow" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_keymap_north_arrow",
                CommandId = "JALRATIX_MV_KEYMAP_NA",
                Button = "Key Map North Arrow",
                Tab = "Multi VP",
                Does = "The key map's own north arrow on MV sheets.",
                Needs = { "an MV key map area saved" },
                Effects = { "the key map gets its own arrow" },
                Never = { "replaces the sheet's north arrow" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "matchline_style",
                CommandId = "JALRATIX_CONFIG_MATCHLINE_STYLE",
                Button = "Match Line Style",
                Tab = "Single VP",
                Does = "Sets the layer, linetype and label style of the matchlines SheetAgent draws.",
                Effects = { "applies to matchlines from the next draw" },
                Never = { "moves a matchline: style only" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_matchline_style",
                CommandId = "JALRATIX_MV_MATCHLINE_STYLE",
                Button = "Match Line Style",
                Tab = "Multi VP",
                Does = "Sets the Multi VP match line style and the words of its labels: a prefix, a view word and a sheet word. Plan/Plan labels name the view then the sheet (SEE VIEW B SHEET C2-01); sheets with one tile each (Plan Duplicate, Plan & Profile, Free) read the prefix and the sheet number (SEE C6-02). A blank word is left out.",
                Effects = { "applies from the next draw" },
                Never = { "moves a seam" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "matchline_location",
                CommandId = "JALRATIX_CONFIG_MATCHLINE_LOCATION",
                Button = "Match Line Location",
                Tab = "Single VP",
                Does = "Opens Match Line Location Optimization: snaps match lines to round stations along the alignment at the chosen increment, or Off to keep the computed positions. The Multi VP tab has the same button.",
                Effects = { "saves the increment", "when the value changed, erases and redraws the match lines (Update Match Lines on Single VP, Update Sheets on Multi VP)" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "plan_vp_label",
                CommandId = "JALRATIX_VP_LABEL_BLOCK",
                Button = "Plan VP Label",
                Tab = "Single VP",
                Does = "Picks the block that labels the plan viewport on each sheet.",
                Needs = { "a label block available" },
                Effects = { "the label is placed per sheet at the next Update" },
                Never = { "keeps a label placed by hand" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_plan_vp_label",
                CommandId = "JALRATIX_MV_VP_LABEL_BLOCK",
                Button = "Plan VP Label",
                Tab = "Multi VP",
                Does = "The plan viewport label on MV sheets.",
                Needs = { "a label block available" },
                Effects = { "placed per viewport at the next Update" },
                Never = { "keeps a hand-placed label" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_profile_vp_label",
                CommandId = "JALRATIX_MV_PROFILE_VP_LABEL",
                Button = "Profile VP Label",
                Tab = "Multi VP",
                Does = "Picks the block that labels the profile viewport on a plan and profile sheet.",
                Needs = { "a plan and profile tile mode", "a label block available" },
                Effects = { "placed per profile viewport at the next Update" },
                Never = { "labels the plan viewport" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "create_preview",
                CommandId = "JALRATIX_PREVIEWTILES",
                Button = "Create Preview",
                Tab = "Single VP",
                Does = "Lays the tiles in model space: follow an alignment, follow a path, array them, or place them freely. This is the step Build Sheets reads.",
                Needs = { "a title block set", "a viewport size saved", "not a Project Control discipline drawing: there the tiling is managed in the control drawing", "no Multi VP record in this drawing (a drawing that started as a Multi VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)", "in a Project Control control or a linked discipline drawing: the project file DO-NOT-DELETE-{name}.sheetagent.json present (missing = the preview stops and says so; nothing is changed)" },
                Effects = { "draws tiles on the SHT-PRE layer with SheetAgent's own data attached", "records the tile count and the alignment snapshot" },
                Never = { "recognises rectangles drawn or copied by hand: they carry no tile data" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_preview_plan_plan",
                CommandId = "JALRATIX_MV_PREVIEW",
                Button = "Plan/Plan",
                Tab = "Multi VP",
                Does = "Lays out MV tiles for two plan windows per sheet.",
                Needs = { "the MV title block and viewport sizes saved", "not a Project Control discipline drawing: there the tiling is managed in the control drawing", "no Single VP record in this drawing (a drawing that started as a Single VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)", "in a Project Control control or a linked discipline drawing: the project file DO-NOT-DELETE-{name}.sheetagent.json present (missing = the preview stops and says so; nothing is changed)" },
                Effects = { "creates the MV tiling in plan-plan mode" },
                Never = { "mixes with another tile mode in the same drawing" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_preview_plan_duplicate",
                CommandId = "JALRATIX_MV_PREVIEW_PLAN_DUPLICATE",
                Button = "Plan Duplicate",
                Tab = "Multi VP",
                Does = "Lays out MV tiles where the same plan area is repeated in a second window, typically at another scale.",
                Needs = { "the MV title block and viewport sizes saved", "not a Project Control discipline drawing: there the tiling is managed in the control drawing", "no Single VP record in this drawing (a drawing that started as a Single VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)", "in a Project Control control or a linked discipline drawing: the project file DO-NOT-DELETE-{name}.sheetagent.json present (missing = the preview stops and says so; nothing is changed)" },
                Effects = { "creates the MV tiling in plan-duplicate mode" },
                Never = { "mixes tile modes" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_preview_plan_profile",
                CommandId = "JALRATIX_MV_PREVIEW_PLAN_PROFILE",
                Button = "Plan & Profile",
                Tab = "Multi VP",
                Does = "Lays out plan and profile tiles along an alignment, with the profile window under the plan.",
                Needs = { "the MV title block and viewport sizes saved", "profile views cut and in view", "not a Project Control discipline drawing: there the tiling is managed in the control drawing", "no Single VP record in this drawing (a drawing that started as a Single VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)", "in a Project Control control or a linked discipline drawing: the project file DO-NOT-DELETE-{name}.sheetagent.json present (missing = the preview stops and says so; nothing is changed)" },
                Effects = { "creates the tiling and the per-sheet station ranges", "seams between sheets become the matchline stations", "when the linked source's split data file is missing: the new tiles are kept, the split request stays saved, and the source is named" },
                Never = { "mixes tile modes" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "add_tile_classic",
                CommandId = "JALRATIX_ADD_TILE",
                Button = "Add Tile",
                Tab = "Single VP",
                Does = "Adds one more tile where coverage is missing.",
                Needs = { "an existing preview", "no Multi VP record in this drawing (a drawing that started as a Multi VP set keeps its record until Reset Project, even with the tiles deleted; this button stops there)" },
                Effects = { "adds a tile; its sheet arrives at the next Update" },
                Never = { "changes an existing tile's scale, and never reflows the tiling" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_layout_adjustment",
                CommandId = "JALRATIX_MV_LAYOUT_ADJUSTMENT",
                Button = "Layout Adjustment",
                Tab = "Multi VP",
                Does = "Tunes the spacing between viewports on built MV sheets, in paper units.",
                Needs = { "MV sheets built" },
                Effects = { "moves the viewports on every sheet by the configured spacing" },
                Never = { "changes viewport size or scale", "keeps a viewport dragged by hand: the next update puts it back" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "import_sheet_names",
                CommandId = "JALRATIX_IMPORT_SHEET_DATA",
                Button = "Import Sheet Names",
                Tab = "Single VP",
                Does = "Loads the sheet numbers, titles and scales from a CSV so the build names the sheets properly the first time.",
                Needs = { "a CSV whose columns match the dialog: number, name, scale" },
                Effects = { "stores the naming the build and Update use" },
                Never = { "rewrites sheets already built on its own: that needs Update" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_import_sheet_names",
                CommandId = "JALRATIX_MV_IMPORT_NAMES",
                Button = "Import Sheet Names",
                Tab = "Multi VP",
                Does = "The same CSV naming for the MV lane; MV numbering starts from it.",
                Needs = { "a CSV with matching columns" },
                Effects = { "stores the naming the MV build uses" },
                Never = { "rewrites built sheets without an Update" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "renumber_sheets",
                CommandId = "JALRATIX_RENAME_SHEETS",
                Button = "Renumber Sheets",
                Tab = "Single VP",
                Does = "Renumbers the built sheets: prefix, separator and sequence.",
                Needs = { "sheets built" },
                Effects = { "rewrites numbers on the sheets and in the manifest" },
                Never = { "changes sheet titles, and never updates the sheet set on its own (run Sync SSM after)" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pdf_import",
                CommandId = "JALRATIX_PDF_IMPORT",
                Button = "Import PDF",
                Tab = "PDF/Detail",
                Does = "Brings a PDF of details in and lays its pages out on a grid in model space. The prefix, start number and title come from this dialog.",
                Needs = { "a PDF file" },
                Effects = { "places the pages, records the bundle order that numbering follows" },
                Never = { "takes its naming from a CSV: the PDF lane is named here" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pdf_build_sheets",
                CommandId = "JALRATIX_PDF_BUILD_SHEETS",
                Button = "Build Sheets",
                Tab = "PDF/Detail",
                Does = "Turns the laid-out PDF pages into detail sheets.",
                Needs = { "pages imported", "a title block and viewport size for the PDF lane" },
                Effects = { "creates one layout per page with its detail viewport" },
                Never = { "mixes with the plan lanes" },
                NeedsPicks = false
            },
            new McpCommandInfo
            {
                Id = "pdf_detail_vp",
                CommandId = "JALRATIX_PDF_DETAIL_VP",
                Button = "Add Detail Viewport",
                Tab = "PDF/Detail",
                Does = "Adds another detail window to a PDF sheet.",
                Needs = { "PDF sheets built" },
                Effects = { "adds a managed viewport to the sheet" },
                Never = { "manages a viewport drawn by hand" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pdf_reshuffle",
                CommandId = "JALRATIX_PDF_RESHUFFLE",
                Button = "Reshuffle PDF",
                Tab = "PDF/Detail",
                Does = "Reorders the detail pages in model space, which is the order the numbering follows.",
                Needs = { "pages imported" },
                Effects = { "changes the bundle order, and so the numbers at the next renumber" },
                Never = { "follows the order of the layout tabs" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "build_overview",
                CommandId = "JALRATIX_PROJECT_BUILD_OVERVIEW",
                Button = "Build Overview",
                Tab = "Key Plans",
                Does = "Builds the overview or key plan sheet for the first time, showing every sheet's area on the whole project.",
                Needs = { "a tiling to show" },
                Effects = { "creates the overview layout and its areas", "fits the overview scale unless the user pinned one" },
                Never = { "overrides a scale the user set" },
                NeedsPicks = false
            },
            new McpCommandInfo
            {
                Id = "project_new",
                CommandId = "JALRATIX_PROJECT_NEW",
                Button = "New Control Drawing",
                Tab = "Key Plans",
                Does = "Turns this drawing into a Key Plans control drawing for chosen subset files.",
                Needs = { "a drawing that is not already a control drawing" },
                Effects = { "may save the drawing under the project name in the subset folder", "writes the project file listing the subsets and marks the drawing as a control", "optionally attaches background xrefs and imports the title block from the first subset" },
                Never = { "reads the subsets' tiles: Scan Subsets does that" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "manage_subsets",
                CommandId = "JALRATIX_PROJECT_MANAGE_SUBSETS",
                Button = "Manage Subsets",
                Tab = "Key Plans",
                Does = "Defines the disciplines (subsets) of the project and which drawing file each one is.",
                Needs = { "a control drawing" },
                Effects = { "records the subsets Build Set will create or refresh" },
                Never = { "builds anything on its own" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "scan_subsets",
                CommandId = "JALRATIX_PROJECT_SCAN",
                Button = "Scan Subsets",
                Tab = "Key Plans",
                Does = "Reads the discipline files to see what each one currently contains and whether it is behind the master.",
                Needs = { "subsets defined" },
                Effects = { "refreshes what the control drawing knows about each file" },
                Never = { "changes the discipline files" },
                NeedsPicks = false
            },
            new McpCommandInfo
            {
                Id = "pc_assign",
                CommandId = "JALRATIX_PROJECTCTRL_ASSIGN",
                Button = "Assign to Project Ctrl",
                Tab = "Single VP",
                Does = "Turns a built or adopted drawing into a Project Control through a copy: the copy keeps the model-space tiles, drops the sheet layouts, becomes the control with its own project file and is published. The same button sits on the Multi VP tab.",
                Needs = { "a built or adopted SheetAgent drawing" },
                Effects = { "creates the control drawing as a copy and opens it on Model", "SheetAgent's match lines and labels are left out of the copy" },
                Never = { "changes the original drawing beyond saving it" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "subset_keymaps",
                CommandId = "JALRATIX_SUBSET_KEYMAPS",
                Button = "Subset Key Maps",
                Tab = "Key Plans",
                Does = "Controls how a discipline's key maps show the rest of the project.",
                Needs = { "subsets defined" },
                Effects = { "sets what each discipline's key maps include" },
                Never = { "redraws key maps here: they are drawn in the discipline files" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "reset_project",
                CommandId = "JALRATIX_RESET_PROJECT",
                Button = "Reset Project Data",
                Tab = "Single VP",
                Does = "Erases SheetAgent's saved state for this drawing, and on request its title block, sheets and tiles. The PDF/Detail tab has the same button; Multi VP calls it Reset Project.",
                Effects = { "clears the project data", "asks whether to also delete the title block, the sheet layouts and the preview tiles", "clears a Project Control identity or link", "clears the Single VP and Multi VP records: the only way to switch a drawing from one workflow to the other (until then the other lane's Create Preview, Build, Update, Retile, Add Tile and Adopt stop and name this button)" },
                Never = { "is the right first move for a small problem: almost every other button is" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_reset_project",
                CommandId = "JALRATIX_MV_RESET",
                Button = "Reset Project",
                Tab = "Multi VP",
                Does = "The Multi VP tab's reset: the same project reset as Reset Project Data.",
                Effects = { "clears the project data", "asks whether to also delete the title block, the sheet layouts and the preview tiles", "clears a Project Control identity or link", "clears the Single VP and Multi VP records: the only way to switch a drawing from one workflow to the other (until then the other lane's Create Preview, Build, Update, Retile, Add Tile and Adopt stop and name this button)" },
                Never = { "is the right first move for a small problem: almost every other button is" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_split_profile_view",
                CommandId = "JALRATIX_MV_PROFILE_SPLIT_ROUND_TRIP",
                Button = "Split Profile View",
                Tab = "Multi VP",
                Does = "Applies the per-sheet profile splits to the built MV sheets, reading them from the linked source drawing's records.",
                Needs = { "MV sheets built", "a link to a source drawing whose split data file DO-NOT-DELETE-{source}.splitpv.json is present and readable (missing = it stops and names the file; the sheets are untouched)" },
                Effects = { "points each sheet's profile viewport at its own split view" },
                Never = { "tracks a profile viewport a user split or cropped by hand: the next update can undo those" },
                NeedsPicks = false
            },
            new McpCommandInfo
            {
                Id = "mv_revert_profile_split",
                CommandId = "JALRATIX_MV_REVERT_PROFILE_SPLIT",
                Button = "Revert Split",
                Tab = "Health",
                Does = "Puts the profile viewports back to the whole profile view, undoing the split.",
                Needs = { "a split applied", "the source drawing's split data file DO-NOT-DELETE-{source}.splitpv.json present and readable (see Profile Split)" },
                Effects = { "re-points the profile viewports at the unsplit view" },
                Never = { "deletes the source drawing's split views" },
                NeedsPicks = false
            },
            new McpCommandInfo
            {
                Id = "paper_space_elements",
                CommandId = "JALRATIX_PAPER_SPACE_ELEMENTS",
                Button = "Paper Space Elements",
                Tab = "Single VP",
                Does = "Puts what the user drew on the _TEMPLATE_TB layout (a legend block, lines, text, key notes) on the sheets in paper space, at the same place on each, and keeps them in step afterwards. The user selects the elements on _TEMPLATE_TB, then chooses the sheets: before Build a box asks All sheets or All sheets excluding cover; after Build a list shows every sheet with a tick. Pressed again when a set exists, it asks Replace, Add or Sheets (Enter is Replace). There is one set per drawing. Under SUPPORT VP on Single VP and Multi VP; every press opens the _TEMPLATE_TB tab first.",
                Needs = { "the _TEMPLATE_TB layout, with the elements drawn on it in paper space" },
                Effects = { "marks the selected elements on _TEMPLATE_TB as the set and records which sheets get them", "after Build it places a copy of every element on each chosen sheet at once; before Build it only records, and Build places them", "Update Sheets follows the template: an element moved or edited there is redrawn on the sheets, one erased there is removed, and a sheet added later gets the set", "a copy the user moved by hand on a sheet keeps its move, also when its element changes; a copy erased by hand comes back at the next Update", "on a Project Control drawing the press only records and the built files read Needs update: Build Set carries the set to every file and, when chosen, to the index pages", "in a drawing of a Project Control discipline the set is that discipline's own, and the button offers Only this drawing or Across the discipline; Across saves the discipline's closed drawings, updates one that is open in the same AutoCAD without saving it, and stops before writing anything when one is open on another computer" },
                Never = { "takes a viewport (that is a Support VP), the title block, or the north arrow, scale bar and attribute blocks", "works in a key plan or index drawing: there it comes from the control, or from Across the discipline", "carries the control's legend into a discipline drawing that holds its discipline's own", "updates the inside of a block in a file that already holds that block: a legend block edited inside is not carried" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "set_support_vp",
                CommandId = "JALRATIX_SET_SUPPORT_VP",
                Button = "Set Support VP",
                Tab = "Single VP",
                Does = "Defines a named extra window on the template, for an inset, a detail or a legend drawn in model space that every sheet carries. A legend drawn in paper space on the template goes with Paper Space Elements instead.",
                Needs = { "the _TEMPLATE_TB layout" },
                Effects = { "records the support viewport definition", "a new name asks which sheets get it: before Build, All sheets or All sheets excluding cover; after Build, a list of the sheets with a tick each, the cover included", "a name that already exists asks Redefine or Sheets: Redefine replaces its rectangle, Sheets reopens the choice of sheets; a sheet that is unticked loses that viewport and its label", "in a drawing of a Project Control discipline it asks Only this drawing or Across the discipline; Across is sent once the viewport is complete, at Preview Support VP (see the concept Across the discipline)", "on a Project Control drawing with more than one discipline it first asks once whether every discipline should get the same legend; No defines nothing", "on the control drawing it only records the viewport and the built files read Needs update: Build Set carries it; in a drawing of a discipline the viewport becomes that discipline's own, which Build Set leaves alone", "outside Project Control the sheets get the viewport at the next Update Sheets" },
                Never = { "manages extra viewports drawn by hand on individual layouts" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "preview_support_vp",
                CommandId = "JALRATIX_PREVIEW_SUPPORT_VP",
                Button = "Preview Support VP",
                Tab = "Single VP",
                Does = "Places the rectangles in model space that say what each support viewport looks at.",
                Needs = { "support viewport definitions" },
                Effects = { "places SheetAgent's own rectangles to position", "in a drawing of a Project Control discipline, a viewport set to go Across the discipline is sent to the discipline's other drawings at the end of this command (see the concept Across the discipline)" },
                Never = { "tracks a rectangle the user drew themselves" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "refresh_support_vp",
                CommandId = "JALRATIX_REFRESH_SUPPORT_VP",
                Button = "Refresh Support VP",
                Tab = "Single VP",
                Does = "Re-reads the support viewport sizes and checks they still fit inside the saved viewport size.",
                Needs = { "support viewport definitions" },
                Effects = { "syncs the dimensions; the sheets change at the next Update" },
                Never = { "places the rectangles: that is Preview Support VP" }
            },
            new McpCommandInfo
            {
                Id = "set_secondary_vp",
                CommandId = "JALRATIX_SET_SECONDARY_VP",
                Button = "Set Secondary VP",
                Tab = "Single VP",
                Does = "Defines a second plan window on the template, which then follows its own tile.",
                Needs = { "the _TEMPLATE_TB layout" },
                Effects = { "records the secondary viewport definition" },
                Never = { "manages a viewport added by hand" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "secondary_vp_label",
                CommandId = "JALRATIX_SUPPORT_VP_LABEL",
                Button = "Secondary VP Label",
                Tab = "Single VP",
                Does = "Puts a label on each sheet's secondary or support viewport: Auto writes the callout and the scale; Select takes an attribute block picked on the _TEMPLATE_TB layout and asks for its field mapping. The Multi VP tab's support viewport panel has the same button.",
                Needs = { "a Secondary VP area or a support viewport definition on the title block template (the button is grey until then)", "for Select: the block picked on screen, not offered in a Project Control control" },
                Effects = { "stores the label choice", "places or refreshes the label on every sheet of both manifests", "when the support viewport is not placed yet: stored, and the label appears after Preview Support VP and Update Sheets" },
                Never = { "labels a viewport the user added by hand" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "preview_secondary_vp",
                CommandId = "JALRATIX_PREVIEW_SECONDARY_VP",
                Button = "Preview Secondary VP",
                Tab = "Single VP",
                Does = "Places the model-space tiles the secondary viewports follow.",
                Needs = { "a secondary viewport definition" },
                Effects = { "places the secondary tiles" },
                Never = { "tracks hand-drawn rectangles" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "health_panel",
                CommandId = "JALRATIX_HEALTH_PANEL",
                Button = "Health",
                Tab = "Single VP",
                Does = "Opens the health panel, which lists what is out of step in this drawing and offers the button that clears each item. The Health button sits under PROJECT MANAGEMENT on every workflow tab and on Profile Split.",
                Effects = { "reports only" },
                Never = { "edits the drawing" }
            },
            new McpCommandInfo
            {
                Id = "standards_profile",
                CommandId = "JALRATIX_STANDARDS_PROFILE",
                Button = "Standards Profile",
                Tab = "Single VP",
                Does = "Picks the standards profile this drawing follows: the Company Default or one of the profiles of the loaded company standards workbook (an agency's or a project's layer names, colours and settings). It asks once, then opens Standardize, which lists the changes for the user to apply. The button sits under PROJECT MANAGEMENT on the Single VP, Multi VP, PDF and Project Definition tabs.",
                Needs = { "company standards loaded, with at least one profile in the workbook", "in a Project Control project: the Project Control drawing (the button is not shown in a discipline drawing, which follows the control's profile)" },
                Effects = { "records the profile in the drawing; the palette's Company Standards line names it", "Standardize lists the layer and setting changes, applied only when the user presses Apply", "on a Project Control drawing: the built discipline drawings read Needs update and take the profile at the next Build Set update" },
                Never = { "changes layers on its own without Standardize", "changes the profile of a Project Control discipline drawing from inside that drawing" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "auto_repair",
                CommandId = "JALRATIX_REPAIR",
                Button = "Auto Repair",
                Tab = "Health",
                Does = "Fixes its own routine tile problems. It asks at the command line first: SafeOnly, All, or Cancel.",
                Needs = { "an answer at the command line before anything is touched" },
                Effects = { "SafeOnly makes the reversible fixes; All includes the destructive ones SafeOnly skips on purpose" },
                Never = { "repairs alignment drift (that is Update Tiles) or restores missing support blocks" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "normalize_vp",
                CommandId = "JALRATIX_NORMALIZE_VP",
                Button = "Normalize VP",
                Tab = "Health",
                Does = "Settles viewports that were edited away from the size SheetAgent set. The Viewports option (the default) restores the program size; the Model option keeps the user's edit by moving the tile instead.",
                Needs = { "sheets built" },
                Effects = { "either the viewports or the tiles are brought back into agreement" },
                Never = { "recovers a viewport that was deleted and redrawn by hand: that sheet stops receiving updates" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "update_alignment_tiles",
                CommandId = "JALRATIX_UPDATE_ALIGNMENT_TILES",
                Button = "Update Tiles",
                Tab = "Health",
                Does = "Moves the tiles onto the alignment as it is now, after the alignment itself changed, and re-stamps the stored snapshot.",
                Needs = { "an alignment snapshot, which a preview creates" },
                Effects = { "fixes model space only" },
                Never = { "rebuilds the sheets: Update Sheets has to follow, or the layouts keep showing the old areas" }
            },
            new McpCommandInfo
            {
                Id = "accept_profile_positions",
                CommandId = "JALRATIX_ACCEPT_PROFILE_POSITIONS",
                Button = "Accept Profile Positions",
                Tab = "Health",
                Does = "Locks the profile tiles where the user moved them, so Update stops snapping them back to the profile view.",
                Needs = { "profile tiles that have been moved" },
                Effects = { "switches profile placement to MANUAL and refreshes the stored hash instead of flagging drift" },
                Never = { "moves the viewports: Update Sheets still has to run" }
            },
            new McpCommandInfo
            {
                Id = "gap_preview",
                CommandId = "JALRATIX_MV_TOGGLE_GAP_PREVIEW",
                Button = "Gap Preview",
                Tab = "Health",
                Does = "Toggles the cyan polylines on SHT-GAP-PREVIEW that show where tile coverage falls below the minimum.",
                Effects = { "draws or removes the indicators" },
                Never = { "plots, and it is not a drawing error; deleting the polylines by hand leaves the toggle on" }
            },
            new McpCommandInfo
            {
                Id = "fit_overview_scale",
                CommandId = "JALRATIX_FIT_OVERVIEW_SCALE",
                Button = "Fit Scale Bar",
                Tab = "Health",
                Does = "Changes the cover (overview) viewport's scale to the next scale the scale bar block carries, so the bar reads true. Works on Single VP and Multi VP covers. On a cover the user chose to Keep it changes the scale only.",
                Needs = { "a cover sheet whose scale the scale bar block does not carry (Health shows the row)" },
                Effects = { "rebuilds the cover at that scale", "on a kept cover only the viewport's scale changes: its size, place and view centre stay, and it stays kept" },
                Never = { "overrides a scale the user pinned", "moves or resizes a kept cover", "runs by itself on a later Update: only on the press" }
            },
            new McpCommandInfo
            {
                Id = "revert_cover",
                CommandId = "JALRATIX_REVERT_COVER_VP",
                Button = "Revert Cover",
                Tab = "Health",
                Does = "Undoes a Keep on the cover sheet's viewport, and only that. The viewport goes back to the template's position, size and scale, the user's manual placement of it is lost, and Update Sheets then rebuilds the cover. It asks first: \"Give cover C4-00 back to SheetAgent? The viewport returns to the template position, size and scale. Your manual placement is lost.\" Yes or No.",
                Needs = { "a cover viewport the user kept, by answering Keep when Update Sheets asked \"viewport changed. Keep or Revert?\"; the Health row and this button show only then" },
                Effects = { "the cover viewport follows the template again", "the kept row and the Revert Cover button go away" },
                Never = { "is something to clear: a kept cover is the user's own choice, Health lists it as information, and Update leaves it where it is and only refreshes what it shows", "reverts anything but the cover viewport's manual placement: no tile, sheet, number, build or other edit", "touches a cover that was not kept" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "profile_sync",
                CommandId = "JALRATIX_MV_SPLIT_PROFILE_VIEWS",
                Button = "Profile Sync",
                Tab = "Health",
                Does = "Re-points this layout's profile viewports at the source drawing's current split views and refreshes the stored handles.",
                Needs = { "the source drawing saved after its own Sync to Layout", "the source drawing's split data file DO-NOT-DELETE-{source}.splitpv.json present and readable (see Profile Split)" },
                Effects = { "viewports point at live views again; the scan records are current" },
                Never = { "is done by Update Sheets, and re-targeting viewports by hand leaves the records stale" }
            },
            new McpCommandInfo
            {
                Id = "sync_to_layout",
                CommandId = "JALRATIX_PROFILE_SPLIT_SYNC",
                Button = "Sync to Layout",
                Tab = "Health",
                Does = "In the profile SOURCE drawing, rebuilds the split profile views to match the linked layout's coverage. When the split data file is missing it asks whether to rebuild it from the split profile views (Rebuild / Cancel).",
                Needs = { "to be run in the source drawing", "the drawing saved to disk first" },
                Effects = { "rebuilds the splits; the layout drawing reads them from the saved file" },
                Never = { "matters until the source is saved: the layout keeps reading the old splits" }
            },
            new McpCommandInfo
            {
                Id = "resync_keyplan",
                CommandId = "JALRATIX_RESYNC_KEYPLAN",
                Button = "Resync Keyplan",
                Tab = "Health",
                Does = "Rebuilds the key map tiles from the project's key plan file after it changed.",
                Needs = { "a key plan the drawing is linked to" },
                Effects = { "rebuilds the keymap tiles; the viewports refresh at the next Update" },
                Never = { "is done by Update Sheets on its own" }
            },
            new McpCommandInfo
            {
                Id = "standardize",
                CommandId = "JALRATIX_STANDARDIZE",
                Button = "Standardize",
                Tab = "Health",
                Does = "Applies the loaded company standards to a drawing that was built before them, renaming layers and restyling what SheetAgent owns.",
                Needs = { "company standards loaded" },
                Effects = { "brings the drawing onto the firm's names and styles" },
                Never = { "happens on its own: standards apply at build time, not retroactively" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "open_profile_source",
                CommandId = "",
                Button = "Open Profile Source",
                Tab = "Health",
                Does = "Opens the drawing that holds the profile views this one is split from. A panel button, not a command line command.",
                Needs = { "a linked source drawing" },
                Effects = { "opens the file" },
                Never = { "changes anything" }
            },
            new McpCommandInfo
            {
                Id = "open_keyplan_drawing",
                CommandId = "",
                Button = "Open Keyplan Drawing",
                Tab = "Health",
                Does = "Opens the project's key plan drawing. A panel button, not a command line command.",
                Needs = { "a linked key plan" },
                Effects = { "opens the file" },
                Never = { "changes anything" }
            },
            new McpCommandInfo
            {
                Id = "sheet_set_manager",
                CommandId = "JALRATIX_SHEET_SET",
                Button = "Sheet Set Manager",
                Tab = "Single VP",
                Does = "Creates or links the sheet set (.dst) this drawing's sheets are enrolled in.",
                Needs = { "the drawing saved to disk" },
                Effects = { "links the .dst and stamps the drawing" },
                Never = { "renumbers sheets to match the sheet set: the manifest's number wins" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "mv_sheet_set_manager",
                CommandId = "JALRATIX_MV_SSM",
                Button = "Sheet Set Manager",
                Tab = "Multi VP",
                Does = "Creates a sheet set, or adds the Multi VP sheets to an existing one.",
                Needs = { "MV sheets built", "the drawing saved as a .dwg with no unsaved changes" },
                Effects = { "creates or updates a .dst beside the drawing", "fills page number and total", "enables Sync SSM" },
                Never = { "overwrites an existing sheet set without asking" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "pdf_sheet_set_manager",
                CommandId = "JALRATIX_PDF_SSM",
                Button = "Sheet Set Manager",
                Tab = "PDF/Detail",
                Does = "Creates a sheet set, or adds the detail sheets to an existing one.",
                Needs = { "PDF sheets built", "the drawing saved as a .dwg with no unsaved changes" },
                Effects = { "creates or updates a .dst beside the drawing", "fills page number and total", "enables Sync SSM" },
                Never = { "overwrites an existing sheet set without asking" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "batch_xrefs",
                CommandId = "JALRATIX_BATCH_XREFS",
                Button = "Batch Xrefs",
                Tab = "Single VP",
                Does = "Attaches or reloads a set of xrefs across the drawing in one pass.",
                Needs = { "the files to attach" },
                Effects = { "attaches or reloads the references" },
                Never = { "changes the sheets" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "apply_layers_viewport",
                CommandId = "JALRATIX_APPLY_LAYERS_VP",
                Button = "Apply Layers Viewport",
                Tab = "Single VP",
                Does = "Copies what is frozen or coloured inside one plan viewport you pick, its frozen layers and its colour overrides, to the other plan viewports you tick in a list. In a drawing of a Project Control discipline it first asks Only this drawing or Across the discipline.",
                Needs = { "sheets built", "the layer state set the way you want it in one plan viewport" },
                Effects = { "each target viewport ends up matching the picked one: the same frozen layers and the same colour overrides", "a picked viewport with nothing frozen and no colour override asks to confirm first: applying it thaws every layer and removes every override on the targets", "Across the discipline reaches every plan viewport here and in the discipline's other built drawings (see the concept Across the discipline)", "a drawing with VISRETAIN at 0 in which an xref layer changed is named in one box (see the concept VISRETAIN)" },
                Never = { "touches the matchline layers it keeps frozen per tile", "changes key maps or profile viewports: each kind has its own button", "carries a layer that is frozen or off for the whole drawing: that is not a viewport setting, and in a discipline Apply Layer Model Space carries those" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "apply_layers_keymaps",
                CommandId = "JALRATIX_APPLY_LAYERS_KEYMAPS",
                Button = "Apply Layers Keymaps",
                Tab = "Single VP",
                Does = "Copies what is frozen or coloured inside one key map viewport you pick to the key maps of the other sheets, of the same kind as the one picked: a plan key map to plan key maps, a profile key map to profile key maps. In a drawing of a Project Control discipline it first asks Only this drawing or Across the discipline.",
                Needs = { "key maps on the sheets", "the layer state set the way you want it in one key map" },
                Effects = { "every other key map of that kind ends up matching the picked one", "in a drawing that is not part of a discipline it asks once before applying to all of them", "a picked key map with nothing frozen and no colour override asks to confirm first", "Across the discipline reaches the key maps of that kind in the discipline's other built drawings (see the concept Across the discipline)", "a drawing with VISRETAIN at 0 in which an xref layer changed is named in one box (see the concept VISRETAIN)" },
                Never = { "changes the plan or profile viewports", "touches the matchline layers it keeps frozen per tile" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "apply_layers_profile",
                CommandId = "JALRATIX_APPLY_LAYERS_PROFILE_VP",
                Button = "Apply Layers Profile",
                Tab = "Multi VP",
                Does = "Copies what is frozen or coloured inside one profile viewport you pick to the other profile viewports you tick in a list. In a drawing of a Project Control discipline it first asks Only this drawing or Across the discipline.",
                Needs = { "profile viewports on the sheets", "the layer state set the way you want it in one profile viewport" },
                Effects = { "each target profile viewport ends up matching the picked one", "a picked viewport with nothing frozen and no colour override asks to confirm first", "Across the discipline reaches every profile viewport here and in the discipline's other built drawings (see the concept Across the discipline)", "a drawing with VISRETAIN at 0 in which an xref layer changed is named in one box (see the concept VISRETAIN)" },
                Never = { "changes the plan viewport or the key maps", "touches the matchline layers it keeps frozen per tile" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "report_bug",
                CommandId = "JALRATIX_REPORT_BUG",
                Button = "Report Bug",
                Tab = "Single VP",
                Does = "Sends a description and the error details from inside Civil 3D to Bralelor support.",
                Effects = { "sends the report" },
                Never = { "sends the drawing" },
                NeedsPicks = true
            },
            new McpCommandInfo
            {
                Id = "hide_panel",
                CommandId = "JALRATIX_PANEL_HIDE",
                Button = "(no button)",
                Tab = "Command line",
                Does = "Typed command only since 2026-10-07: hides the SheetAgent palette. The palette buttons that used to do this are Auto Hide: On / Off now; the palette is closed only by its title-bar X, and Ribbon > Bralelor > SheetAgent (JALRATIX_PANEL) reopens it.",
                Effects = { "the palette is hidden; the drawing is not changed" },
                Never = { "edits the drawing" }
            },
            new McpCommandInfo
            {
                Id = "panel_auto_hide",
                CommandId = "JALRATIX_PANEL_AUTOHIDE",
                Button = "Auto Hide",
                Tab = "Single VP",
                Does = "Toggles Auto Hide: the palette rolls up to its title bar when the cursor leaves it and opens again when it comes back. The button reads Auto Hide: On or Auto Hide: Off with the state, and sits on every workflow tab (Single VP, Multi VP, PDF/Detail, Key Plans, Profile Split; not on Welcome) (2026-10-07; it replaced the Hide Panel buttons). Closing the palette is its title-bar X; Ribbon > Bralelor > SheetAgent reopens it. From SheetAgent 2.6.1 the same switch is also in the SheetAgent Settings window.",
                Effects = { "the palette rolls up or stays open; the drawing is not changed" },
                Never = { "edits the drawing", "closes the palette" }
            },
            new McpCommandInfo
            {
                Id = "settings",
                CommandId = "JALRATIX_SETTINGS",
                Button = "Settings",
                Tab = "Palette footer",
                Does = "Opens the SheetAgent Settings window (from SheetAgent 2.6.1): the small Settings button at the bottom of the palette, between Assistant and Privacy. Two settings, each On or Off, with Save and Cancel. Auto Hide: the palette rolls up to its title bar when the cursor leaves it and opens again when it comes back (the same switch as the Auto Hide button on the tabs). DYNMODE: On, SheetAgent turns dynamic input on (DYNMODE 3) when it starts, so its prompts show at the cursor; Off, SheetAgent leaves DYNMODE as the user set it; with dynamic input off, its prompts show in the command line. DYNMODE is Off until the user turns it on. Versions from August 2026 up to 2.6.0 turned dynamic input on at every start, so a user who reports that DYNMODE keeps going back to 3 is on an older version or has this setting On.",
                Effects = { "Save keeps the DYNMODE choice for the Windows user on this computer", "with DYNMODE On, Save sets DYNMODE to 3 at once and SheetAgent sets it again at every start", "with DYNMODE Off, SheetAgent never changes DYNMODE: a value an earlier version left at 3 stays 3 until the user sets DYNMODE themselves", "the drawing is not changed" },
                Never = { "edits the drawing", "changes DYNMODE while the setting is Off" },
                NeedsPicks = true
            }
        };

        /// <summary>
        /// The workflow lanes, one per palette tab. Every command belongs to
        /// one of them.
        /// </summary>
        public static readonly IReadOnlyList<McpLaneInfo> Lanes = new McpLaneInfo[]
        {
            new McpLaneInfo
            {
                Id = "PLAN_SHEETS",
                Tab = "Single VP",
                Label = "Plan sheets (single viewport)",
                Purpose = "One plan viewport per sheet, cut from a tiling you lay out in model space.",
                WhenToUse = "Ordinary plan sets: grading, paving, utilities, anything with one plan window per sheet.",
                SetupOrder = { "Load company standards (Welcome tab) if your firm has them.", "Set the title block: point SheetAgent at the layout that carries it (Set TB).", "Save the viewport size (VPMAX) from that title block (Primary VP).", "Configure the north arrow, scale bar and title-block attributes once.", "Create a preview: follow an alignment, a path, an array, or place tiles freely.", "Adjust the tiles in model space until the coverage is right.", "Build Sheets.", "Afterwards: move a tile, press Update Sheets. Never rebuild." }
            },
            new McpLaneInfo
            {
                Id = "MULTI_VP",
                Tab = "Multi VP",
                Label = "Multi viewport (plan-plan, plan-dup, plan and profile)",
                Purpose = "Two or more viewports per sheet: two plan windows, a plan repeated, or plan over profile.",
                WhenToUse = "Plan and profile roadway sheets, or any sheet that needs more than one window.",
                SetupOrder = { "Pick the tile mode (plan-plan, plan-dup, or plan and profile).", "Set the title block and save the viewport size for each window.", "For plan and profile: have the profile views cut and in view.", "Create the tiling along the alignment.", "Build Sheets (MV).", "Afterwards: Update Sheets (MV). Matchlines and key maps are drawn inline." }
            },
            new McpLaneInfo
            {
                Id = "PDF_DETAILS",
                Tab = "PDF/Detail",
                Label = "PDF and detail sheets",
                Purpose = "Bring a PDF of details in and lay it out as sheets on a grid.",
                WhenToUse = "Standard detail sheets that arrive as a PDF rather than as model geometry.",
                SetupOrder = { "Import the PDF.", "Set the title block and the viewport size.", "Lay the pages on the grid.", "Build Sheets (PDF)." }
            },
            new McpLaneInfo
            {
                Id = "KEY_PLANS",
                Tab = "Key Plans",
                Label = "Key plans and overview",
                Purpose = "The cover or key plan sheet that shows the whole project with the sheet areas on it.",
                WhenToUse = "When the set needs an overview sheet, or a separate key plan drawing feeds the key maps.",
                SetupOrder = { "Build the overview from the tiling.", "Set the overview scale, or let SheetAgent fit it.", "Resync when the tiling changes." }
            },
            new McpLaneInfo
            {
                Id = "PROJECT_CONTROL",
                Tab = "Project Control section",
                Label = "Project Control",
                Purpose = "One master drawing owns the tiling for a whole project; discipline files are built from it.",
                WhenToUse = "Multi-discipline projects where every discipline must share one sheet layout and numbering.",
                SetupOrder = { "Press Project Control on the Welcome tab to make this saved drawing the control (Single VP or Multi VP), then lay out the master tiling on that tab.", "Define Regions if the output files should break by region.", "Assign Disciplines: set the disciplines and numbering; this also publishes the master to the project file.", "Build Set: SheetAgent copies the control to each discipline file and builds the sheets there.", "Sheets are updated in the discipline files, never in the master." }
            },
            new McpLaneInfo
            {
                Id = "PROFILE_SPLIT",
                Tab = "Profile Split",
                Label = "Profile split",
                Purpose = "Cut long profile views into per-sheet pieces and keep them in step with the source.",
                WhenToUse = "Plan and profile sets whose profile views are longer than one sheet.",
                SetupOrder = { "Point at the profile source drawing.", "Run the split.", "Sync when the source changes." }
            },
            new McpLaneInfo
            {
                Id = "",
                Tab = "Welcome",
                Label = "Welcome",
                Purpose = "Choose the workflow, load company standards, or adopt layouts that already exist.",
                WhenToUse = "First thing in a new drawing, or when taking over a drawing somebody else built.",
                SetupOrder = { "Import standards if your firm has them.", "Pick the workflow, or Adopt Existing Layouts to take over a built set." }
            }
        };

        /// <summary>
        /// What the ontology says the things in the drawing are. When a user
        /// asks what a term means, the answer starts from here.
        /// </summary>
        public static readonly IReadOnlyList<McpConceptInfo> Concepts = new McpConceptInfo[]
        {
            new McpConceptInfo { Id = "tile", Term = "Tile", Means = "A rectangle in model space that defines what one sheet shows. SheetAgent draws it, you move it.", WhyItMatters = "Tiles are the source of truth. Sheets follow tiles, never the other way round." },
            new McpConceptInfo { Id = "manifest", Term = "Manifest", Means = "The record inside the drawing that ties each sheet to its tile, viewport, number and title.", WhyItMatters = "It is how Update knows which sheet belongs to which tile, and which numbers to keep." },
            new McpConceptInfo { Id = "vpmax", Term = "VPMAX (viewport size)", Means = "The drawable window inside your title block: how much space a viewport may occupy on a sheet.", WhyItMatters = "Tile widths come from it. Change the title block and the tiling must be re-cut (Retile)." },
            new McpConceptInfo { Id = "matchline", Term = "Matchline", Means = "The line drawn where one sheet's coverage ends and the neighbouring sheet's begins, with a 'see sheet' label.", WhyItMatters = "Its position is a seam between tiles, so moving a tile moves the matchline." },
            new McpConceptInfo { Id = "keymap", Term = "Key map", Means = "The small locator drawing on each sheet showing the whole project with this sheet's area highlighted.", WhyItMatters = "It is derived from the tiling, so it goes stale when tiles move until Update Sheets or Refresh Keymaps runs." },
            new McpConceptInfo { Id = "overview", Term = "Overview / key plan sheet", Means = "A sheet showing the whole project with every sheet's area and number on it.", WhyItMatters = "Its scale is fitted from the tiling unless you pin one; yours always wins." },
            new McpConceptInfo { Id = "keep_or_revert", Term = "Keep or Revert", Means = "The question Update Sheets asks when it finds that something SheetAgent placed was changed by hand. It is asked about one thing at a time and names it: \"Cover sheet C4-00: viewport changed. Keep or Revert?\" or \"Tile renamed: C4-02 -> C4-05. Keep or Revert?\". Keep means the user's change stays: a kept cover viewport stays where the user put it and Update only refreshes what it shows; a kept number stays the sheet's number. Revert means that one change is discarded and that one thing goes back to what SheetAgent sets: the cover viewport returns to the template's position, size and scale; the tile gets its previous number back. Enter takes the default, which is Revert for the cover viewport and Keep for a renamed tile. At the cover question Escape decides nothing: the viewport is left as it is and the next Update asks again.", WhyItMatters = "Revert loses exactly the manual change the question names and nothing else: it never undoes a build, an Update, other edits or the drawing. A kept item is the user's own decision, not an error: Health lists a kept cover as information, and nothing needs clearing. Revert Cover on the Health panel is the same Revert, offered later for a cover that was kept." },
            new McpConceptInfo { Id = "legend_two_ways", Term = "Legend on every sheet: two ways", Means = "A legend, key notes or general notes reach every sheet in one of two ways. Drawn in model space: a support viewport (Set Support VP, then Preview Support VP) is a window on every sheet that looks at it. Drawn in paper space on the _TEMPLATE_TB layout (a block, lines, text): Paper Space Elements copies it to every sheet at the same place.", WhyItMatters = "When a user asks how to add a legend, offer both and ask where the legend is drawn: model space means Support VP, paper space on the template means Paper Space Elements. Update Sheets maintains both. Paper Space Elements never takes a viewport, and a support viewport never copies paper space linework." },
            new McpConceptInfo { Id = "legend_per_discipline", Term = "Legend on the control or per discipline", Means = "In Project Control a legend (Paper Space Elements) can be set in two places. Set on the control drawing, Build Set carries the same legend to every discipline: this suits one large file broken into smaller ones. Set in a drawing of a discipline, it is that discipline's own: the button asks Only this drawing or Across the discipline, and Across writes the discipline's other built drawings and its index: a closed one is saved, one open in the same AutoCAD is updated and left for the user to save, and one open on another computer must be closed first.", WhyItMatters = "A discipline's own legend wins, a support viewport by its name: Build Set leaves it alone, and a new drawing that discipline gets later takes it by itself. A support viewport set on the control is carried by Build Set like the control's Paper Space Elements, and follows when it is moved, rescaled, given other sheets or taken off the control. The user is told: a box at the press that makes the control's legend a discipline's own, and an Info row in Health in that drawing; on the control, a line in the box at the end of Build Set and an Info row in Health naming what a discipline kept as its own. When several disciplines are set and the control holds a legend (Paper Space Elements or a support viewport), SheetAgent warns once that each discipline will get the same legend and asks whether to proceed: at Paper Space Elements, at Set Support VP and at Accept + Publish; answering No changes nothing." },
            new McpConceptInfo { Id = "across_the_discipline", Term = "Across the discipline", Means = "In a drawing of a Project Control discipline, several buttons ask Only this drawing or Across the discipline: Apply Layers Viewport, Apply Layers Profile, Apply Layers Keymaps, Paper Space Elements and Set Support VP. Apply Layer Model Space always goes across. Across writes the discipline's other built drawings in the same press. A closed drawing is written and saved. A drawing open in the same AutoCAD is updated and left unsaved, and one box at the end of the press names those drawings and asks whether to save them now. A drawing open on another computer stops the press before any of the other drawings is written, and is named.", WhyItMatters = "The user does not have to close their own other drawings of the discipline first, only the ones open on another computer. Apply Layers leaves the overview and the index drawing alone; a legend (Paper Space Elements, a support viewport) also reaches the index pages. After a support viewport is sent to a drawing that is open, press Update Sheets in that drawing to place it." },
            new McpConceptInfo { Id = "visretain", Term = "VISRETAIN (keeping xref layer changes)", Means = "VISRETAIN is AutoCAD's own setting, saved in each drawing. At 1 the drawing keeps the changes made to its xref layers. At 0 AutoCAD puts those layers back to the xref's own settings every time the drawing is reopened or the xref is reloaded. SheetAgent reads this setting and never changes it.", WhyItMatters = "Apply Layers often changes layers that come from xrefs. When a press changed one in a drawing whose VISRETAIN is 0, one box at the end of the press names that drawing: the change is not kept there until the user types VISRETAIN, enters 1, presses Apply Layers again and saves. When a user says applied layers did not stay, check VISRETAIN in that drawing first." },
            new McpConceptInfo { Id = "station", Term = "Station", Means = "Distance along an alignment, written like 12+50. Tiles along an alignment carry a station range.", WhyItMatters = "Seam positions, profile coverage and sheet order are all expressed in stations." },
            new McpConceptInfo { Id = "adoption", Term = "Adoption", Means = "Taking over sheets that already exist so SheetAgent maintains them.", WhyItMatters = "Adopted sheets keep their numbers and titles; SheetAgent never recomposes them." },
            new McpConceptInfo { Id = "project_control", Term = "Project Control", Means = "A master drawing that owns the tiling for a whole project; discipline files are copies built from it.", WhyItMatters = "Sheets are built and updated in the discipline files, never in the master." },
            new McpConceptInfo { Id = "control_drawing", Term = "Control drawing", Means = "A drawing that carries the project's tiling and standards for others to inherit.", WhyItMatters = "Like the master, it holds the layout, not the sheets." },
            new McpConceptInfo { Id = "company_standards", Term = "Company standards", Means = "Your firm's layer names, styles and defaults, loaded from a workbook. The workbook can also hold up to 25 profiles (an agency's or a client's standard beside the Company Default; a cell left empty on a profile uses the Company Default) and plot settings per layer (Plot yes or no, and a named plot style, used only when the workbook says Use STB = Yes and the drawing is a named plot style drawing).", WhyItMatters = "Once loaded, everything SheetAgent draws uses your names instead of the bundled ones." },
            new McpConceptInfo { Id = "company_standards_location", Term = "Company Standards location", Means = "Where the company's standards workbook sits on its own network, set once by a company admin on the Resources page of the Manager Portal. From SheetAgent 2.6.0 the plugin loads the workbook from there at every AutoCAD start. Only the path is stored; the workbook is never uploaded.", WhyItMatters = "Nobody imports the standards by hand. A start with an unchanged workbook says nothing; a changed one is loaded and named on the command line; when the location cannot be reached the copy saved on the computer is used and the command line says so. A workbook changed during the day is picked up at the next start." },
            new McpConceptInfo { Id = "sheet_set", Term = "Sheet set (.dst)", Means = "AutoCAD's Sheet Set Manager file. SheetAgent can enrol the managed sheets in it.", WhyItMatters = "The manifest's number wins; the sheet set follows it, not the reverse." },
            new McpConceptInfo { Id = "support_blocks", Term = "North arrow and scale bar", Means = "Blocks placed on each sheet, rotated and scaled to the viewport.", WhyItMatters = "Configured once on the title block; deleting them there removes them from every sheet on the next Update." },
            new McpConceptInfo { Id = "profile_split", Term = "Profile split", Means = "Cutting a long profile view into per-sheet pieces.", WhyItMatters = "The pieces are records SheetAgent heals on Update; do not edit them by hand. The split is recorded in DO-NOT-DELETE-{source}.splitpv.json beside the source drawing: when that file is missing or unreadable while split views exist, the Profile Split buttons stop, and Sync Profile View can rebuild it from the views." },
            new McpConceptInfo { Id = "sector", Term = "Sector / area", Means = "A group of tiles, used to title and number sheets by area.", WhyItMatters = "It drives sheet titles like 'GRADING PLAN - AREA 2'." }
        };

        /// <summary>
        /// The rules the plugin lives under.
        /// </summary>
        public static readonly IReadOnlyList<McpLawInfo> Laws = new McpLawInfo[]
        {
            new McpLawInfo { Id = "tiles_are_truth", Law = "Tiles are the source of truth; sheets follow tiles.", Because = "Every sheet is derived from its tile, so the fix for a wrong sheet is almost always to fix the tile and press Update." },
            new McpLawInfo { Id = "update_is_idempotent", Law = "Update is meant to be idempotent: running it again should change nothing.", Because = "It is the right fix to suggest after an edit, but a repeat is not yet a no-op in every case: after Retile a second single-viewport Update can still add key map viewports; a second Multi VP Update can still change key map data; and on a sheet that reads right to left, Update and Update Match Lines can leave a match line label facing opposite ways. Suggest it once; if the same Health row survives it, say so instead of suggesting it again." },
            new McpLawInfo { Id = "user_number_wins", Law = "The user's number or title wins over a computed one, with known exceptions.", Because = "SheetAgent notifies rather than substitutes; adopted and hand-edited names are kept. Exceptions today: Retile numbers from 1 rather than the saved start number, and the Multi VP and PDF setups pad a typed start of 1 to 01." },
            new McpLawInfo { Id = "mode_isolation", Law = "The lanes are separate: single viewport, multi viewport, PDF and Project Control never share state. A drawing that started in one lane keeps that lane's record until Reset Project: the other lane's Create Preview, Build, Update, Retile, Add Tile and Adopt stop with 'stops here' and name Reset Project; with both records present every one of them stops.", Because = "A fix must be applied in the lane the user is working in; MV commands do nothing to a single-viewport drawing, and deleting the tiles does not remove the record." },
            new McpLawInfo { Id = "build_once", Law = "Build once, then Update.", Because = "Build creates sheets from tiles; Update keeps them in step. Rebuilding over a built set is never the answer." },
            new McpLawInfo { Id = "pc_master_holds_layout", Law = "A Project Control master holds the layout, not the sheets.", Because = "Sheets live in the discipline files, so Update is deliberately disabled in the master." },
            new McpLawInfo { Id = "standards_at_build", Law = "Company standards are applied when a drawing is built or standardized, not retroactively.", Because = "A drawing built before standards were loaded keeps its layer names until it is standardized." }
        };

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static McpCommandInfo FindCommand(string id)
        {
            return FindCommand(id, null, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static McpCommandInfo FindCommand(string id, string preferTab, string laneId = null)
        {
            if (string.IsNullOrEmpty(id)) return null;
            id = id.Trim();

            // Nearest first, so a lane question can never be answered with the
            // other lane's command for the same action.
            return Commands.Where(c => string.Equals(c.Id, id, StringComparison.OrdinalIgnoreCase) ||
                                       string.Equals(c.CommandId, id, StringComparison.OrdinalIgnoreCase))
                           .OrderBy(c => LaneAffinity(c, laneId))
                           .ThenBy(c => string.Equals(c.Tab, preferTab, StringComparison.OrdinalIgnoreCase) ? 0 : 1)
                           .FirstOrDefault();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int LaneAffinity(McpCommandInfo c, string laneId)
        {
            string wanted = McpLaneOps.NormaliseLaneId(laneId);
            if (wanted.Length == 0) return 0;
            string got = McpLaneOps.NormaliseLaneId(McpLaneOps.LaneIdForCommand(c.Id, c.CommandId));
            // An unclassified command sorts above commands known to belong to
            // the other lane, which is the conflict.
            if (got.Length == 0) return System.Math.Min(wanted.Length, System.Math.Min(got.Length, 1));
            return got == wanted ? 0 : System.Math.Min(wanted.Length, got.Length) + 1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static McpLaneInfo FindLane(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            id = id.Trim();
            return Lanes.FirstOrDefault(l => id.Length > 0
                ? string.Equals(l.Id, id, StringComparison.OrdinalIgnoreCase)
                : l.Id.Length == 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static McpConceptInfo FindConcept(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            id = id.Trim();
            return Concepts.FirstOrDefault(c => string.Equals(c.Id, id, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Matches what the user asked about to a record. Order is command,
        /// then lane, then concept, then law, because a command is the most
        /// actionable answer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static (string kind, string id, string name)? Resolve(string about)
        {
            return Resolve(about, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static (string kind, string id, string name)? Resolve(string about, string preferTab, string laneId = null)
        {
            if (string.IsNullOrEmpty(about)) return null;
            about = about.Trim();
            if (about.Length == 0) return null;

            McpCommandInfo command = FindCommand(about, preferTab, laneId);
            if (command != null) return ("command", command.Id, command.Button);

            McpLaneInfo lane = FindLane(about);
            if (lane != null) return ("lane", lane.Id, lane.Label);

            McpConceptInfo concept = FindConcept(about);
            if (concept != null) return ("concept", concept.Id, concept.Term);

            McpLawInfo law = Laws.FirstOrDefault(l => string.Equals(l.Id, about, StringComparison.OrdinalIgnoreCase));
            if (law != null) return ("law", law.Id, law.Law);

            return null;
        }
    }
}
