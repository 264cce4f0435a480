/*
 * A WinForms user control, hosted in AutoCAD, that holds the fields for a tabbed palette: tab
 * pages, status labels, action buttons, validation text boxes, footer update controls and grouped
 * button lists. The constructor sets the control's size floor, scrolling, colour and padding, then
 * calls BuildUi. TryPcControlSheetsLabel reads the active drawing inside a transaction. It loads
 * the project manifest and hands it to SheetAgentCommands.GetPcTileSummary to get a sheet summary
 * string. WorkflowGateResult gives three fixed gate levels for deciding whether a workflow may
 * run.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace JalraTix.Tool
{
    internal partial class SheetAgentPaletteControl : UserControl
    {
        private TabControl _tabControl;
        private TabPage _tabWelcome;
        private TabPage _tabPlanSheets;
        private TabPage _tabPdfDetails;
        private TabPage _tabProfileSplit;
        private TabPage _tabProjectDef;
        private Label _lblWelcomeGreeting;
        private Label _lblWelcomeSubtitle;
        private Label _lblWelcomeSubsetNote;
        private Label _lblWelcomeLicense;
        private Panel _pnlDrawingSupportSection;
        private Button _btnWelcomeProfileSplit;
        private Label _lblSplitLinkedPathCaption;
        private Label _lblSplitLinkedPath;
        private Label _lblSplitStatusCaption;
        private Label _lblSplitStatus;
        private Button _btnProfileSplitRun;
        private Button _btnDatumFinetune;
        private Button _btnSyncProfileView;
        private Label _lblWarnings;
        private TextBox _txtValidation;
        /// <summary>
        /// Readonly lists created at the field declaration exist before the constructor body and
        /// BuildUi run, so code can add controls to them without a null check; the list reference
        /// can only be replaced inside a constructor, while its contents can change anywhere.
        /// </summary>
        private readonly List<Label> _companyStdLabels = new();
        private Label _lblTb;
        private Label _lblVp;
        private Label _lblPreview;
        private Label _lblSheets;
        private Label _lblChanges;
        private Label _lblSupport;
        private readonly List<Button> _unitToggles = new();
        private readonly List<Button> _modelUnitToggles = new();
        private Button _btnPreview;
        private Button _btnAddTile;
        private Button _btnBuildSheets;
        private Control _lblSheetMgmtHeader;
        private Label _pcBanner;
        private Label _pcManagedBanner;
        private bool _pcManagedLockActive;
        private bool _pcManagedRestoreInProgress;
        private readonly List<Control> _pcSections = new();
        private readonly List<Control> _pcManagedButtons = new();
        private Control _sheetMgmtPanel;
        private Control _lblMvSheetMgmtHeader;
        private Control _mvSheetMgmtPanel;
        private bool _projectControlActive;
        private Button _btnUpdateSheets;
        private Button _btnSheetSet;
        private Button _btnSsmSync;
        private Button _btnVpFreezeLayouts;
        private Button _btnVpFreezeKeymaps;
        private Button _btnTrimMatchlines;
        private Button _btnSetSupportVp;
        private Button _btnPreviewSupportVp;
        private Button _btnRefreshSupportVp;
        private Button _btnVerifyNorthArrow;
        private Button _btnMvSetSupportVp;
        private Button _btnMvPreviewSupportVp;
        private Button _btnMvRefreshSupportVp;
        private Button _btnMvVerifyNorthArrow;
        private Button _btnProjectSetSupportVp;
        private Button _btnProjectPreviewSupportVp;
        private Button _btnProjectRefreshSupportVp;
        private Button _btnProjectVerifyNorthArrow;
        private Button _btnRefreshKeymaps;
        private Button _btnVpLabel;
        private Button _btnSupportVpLabel;
        private Button _btnMvSupportVpLabel;
        private Button _btnMvRefreshKeymaps;
        private Button _btnSubsetKeymaps;
        private Button _btnMvSubsetKeymaps;
        private Button _btnPdSubsetKeymaps;
        private Button _btnKeymapHatch;
        private Button _btnKeymapLabel;
        private Button _btnKeymapNa;
        private Button _btnMvKeymapLabel;
        private Button _btnMvKeymapNa;

        // PDF Details tab controls
        private bool _limitedFunctionsActive;
        private bool _limitedRestoreInProgress;
        private Label _lblPdfTb;
        private Label _lblPdfVpSize;
        private Label _lblPdfFile;
        private Label _lblPdfPages;
        private Label _lblPdfDetailSheets;
        private Label _lblPdfSupport;
        private Label _lblPdfWarnings;
        private TextBox _txtPdfValidation;
        private Button _btnPdfImportTb;
        private Button _btnPdfImportNames;
        private Button _btnPdfSetVpSize;
        private Button _btnPdfImport;
        private Button _btnPdfDetailVp;
        private Button _btnPdfBuildSheets;
        private Button _btnPdfUpdateSheets;
        private Button _btnPdfAddSsm;
        private Button _btnPdfReshuffle;
        private Button _btnPdfSsmSync;
        private Button _btnPdfVpFreezeLayouts;

        // Multi-VP Details tab controls
        private TabPage _tabMultiVp;
        private Label _lblMvTb;
        private Label _lblMvVpSize;
        private Label _lblMvVpCount;
        private Label _lblMvPreview;
        private Label _lblMvSheets;
        private Label _lblMvSupport;
        private Label _lblMvWarnings;
        private TextBox _txtMvValidation;
        private Button _btnMvImportTb;
        private Button _btnMvImportNames;
        private Button _btnMvSetVpSize;
        private Button _btnMvSetVpCount;
        private Button _btnMvPreview;
        private Button _btnMvPreviewPlanProfile;
        private Button _btnMvPreviewPlanDuplicate;
        private Button _btnMvAddTile;
        private Button _btnMvBuildSheets;
        private Button _btnMvUpdateSheets;
        private Button _btnMvLayoutAdjustment;
        private Button _btnMvSplitProfileView;
        private Button _btnMvSheetSet;
        private Button _btnMvSsmSync;
        private Button _btnMvConfigAttr;
        private Button _btnMvConfigNa;
        private Button _btnMvConfigSb;
        private Button _btnMvKeymapArea;
        private Button _btnMvMatchlineStyle;
        private Button _btnMvViewLabel;
        private Button _btnMvVpLabelBlock;
        private Button _btnMvProfileVpLabel;
        private Button _btnMvVpFreezeLayouts;
        private Button _btnMvVpFreezeKeymaps;
        private Button _btnMvProfileFreezeLayouts;
        private Button _btnMvTrimMatchlines;
        private ToolTip _toolTip;

        // Footer controls
        private Panel _pnlFooter;
        private LinkLabel _lnkHelp;
        private Label _lblVersion;
        private Label _lblUpdate;
        private Label _lblBrand;
        private Button _btnUpdate;
        private Label _lblUpdateStatus;
        /// <summary>
        /// Both strings stay null until something assigns them, so readers must allow for null.
        /// </summary>
        private string _pendingVersion;
        private string _pendingDownloadUrl;
        /// <summary>
        /// Internal rather than private, so other types in the same assembly can read or set this
        /// flag; it starts false.
        /// </summary>
        internal bool _isClosing = false;
        private Button _btnAssignToPc;
        private Button _btnMvAssignToPc;

        private readonly List<Button> _stdProfileButtons = new();

        private readonly List<Button> _pcXrefsButtons = new();

        // Project Control tab controls
        private Label _lblProjectStatus;
        private Label _lblProjectTb;
        private Label _lblProjectVpSize;
        private Label _lblProjectOverview;
        private Label _lblProjectSupport;
        private Label _lblProjectWarnings;
        private Button _btnProjectNew;
        private Button _btnProjectAddFiles;
        private Button _btnProjectScan;
        private Button _btnProjectImportTb;
        private Button _btnProjectSetVpSize;
        private Button _btnProjectBuildOverview;
        private Button _btnProjectUpdateOverview;

        /// <summary>
        /// Each entry pairs a button with a manualActive flag. The field's declared type gives the
        /// names btn and manualActive for reads, while the initializer uses an unnamed (Button,
        /// bool) list; tuple element names are not part of the type's identity, so the assignment
        /// compiles.
        /// </summary>
        private readonly List<(Button btn, bool manualActive)> _autoHideButtons = new List<(Button, bool)>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SheetAgentPaletteControl()
        {
            // MinimumSize stops the control from shrinking below 300 by 100 pixels. With
            // AutoScroll, scroll bars appear when child controls reach past the client area.
            // Padding(8) leaves 8 pixels on every side.
            Name = "SheetAgentPaletteControl";
            MinimumSize = new System.Drawing.Size(300, 100);
            AutoScroll = true;
            BackColor = Color.FromArgb(240, 240, 240);
            Padding = new Padding(8);
            // Runs after the appearance properties above are set, as the last step of
            // construction.
            BuildUi();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildUi()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string TryPcControlSheetsLabel(out bool allBuilt)
        {
            // Assigned before anything else so the out value is defined on every early return,
            // including the no-document path.
            allBuilt = false;
            try
            {
                // With no active document there is nothing to summarise, so the method returns
                // null and allBuilt stays false.
                var doc = AcadProvider.Doc;
                if (doc == null) return null;
                // The transaction is disposed when the return statement leaves the using block and
                // is never committed; in AutoCAD, disposing an uncommitted transaction aborts it,
                // so this read leaves the database unchanged.
                using (var tr = doc.Database.TransactionManager.StartTransaction())
                    return SheetAgentCommands.GetPcTileSummary(tr,
                            SheetAgentCommands.LoadProjectManifest(doc), out allBuilt);
            }
            catch { return null; }
        }

        /// <summary>
        /// Each member has an explicit value, so the numbers stay 0, 1 and 2 even if the members
        /// are reordered, and any stored or compared values keep their meaning.
        /// </summary>
        private enum WorkflowGateResult
        {
            Allow = 0,
            AllowLimited = 1,
            Block = 2,
        }
    }
}
