using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Linq;
using System.Text.Json;

#if ZWCAD
#else
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
#endif

using System.Drawing;
using System.Windows.Forms;

namespace JalraTix.Tool;

// ==========================================
// Modeless dialog builder for MvProfileCommands.PROFVPLABEL.
// Captures viewport-label source (auto vs sheet-select), title text,
// stationing on/off, and layout style. Live preview pane below the
// sections shows what the next generated label will look like.
//
//   Apply              ->  choices captured, Action = Applied
//   Select Reference   ->  Action = PickRequested, the caller runs the pick
//   Cancel             ->  choices revert to the initial values
// ==========================================
internal class MvProfileVpLabelDialog : SheetAgentDialogBase {
	internal enum ActionType { Cancelled, Applied, PickRequested }
	internal enum LabelSource { Auto, Select }
	internal enum StationFormatChoice { None, Stacked, Inline }
	internal enum ScaleLayoutChoice { Stacked, Inline }
	internal enum ConnectorChoice { Colon, Equals }
	internal enum SeparatorChoice { Dash, Slash }

	public ActionType Action { get; private set; } = ActionType.Cancelled;
	public LabelSource Source { get; private set; }
	public string TitleText { get; private set; }
	public bool IncludeStations { get; private set; }
	public StationFormatChoice StationFormat { get; private set; }
	public ScaleLayoutChoice ScaleLayout { get; private set; }
	public ConnectorChoice Connector { get; private set; }
	public SeparatorChoice Separator { get; private set; }
	/// <summary>
	/// When true the viewport title is rendered ALL-CAPS on the sheet.
	/// </summary>
	public bool CapitalizeNames { get => _capitalizeNames; set => _capitalizeNames = value; }

	// Initial values (snapshot for Cancel revert).
	private readonly LabelSource _initSource;
	private readonly string _initTitle;
	private readonly bool _initIncludeStations;
	private readonly StationFormatChoice _initStationFormat;
	private readonly ScaleLayoutChoice _initScaleLayout;
	private readonly ConnectorChoice _initConnector;
	private readonly SeparatorChoice _initSeparator;

	// Scale factors for preview.
	private readonly int _hScale;
	private readonly int _vScale;
	// Concrete station range for live preview examples.
	private readonly string _exampleStationRange;

	private RadioButton _radSelect;
	private Button _btnPickBlock;
	/// <summary>False when the dialog opens in a context where viewport-
	/// title content detection isn't possible. Hides the "Select"
	/// option of the "Label Source" section.</summary>
	private readonly bool _allowSelect;
	private RadioButton _radTitleProfile, _radTitleElevation, _radTitleOther;
	private TextBox _txtTitleOther;
	private CheckBox _chkStations;
	private CheckBox _chkCapitalize;
	private bool _capitalizeNames;
	private RadioButton _radStaStacked, _radStaInline;
	private RadioButton _radScaleStacked, _radScaleInline;
	private RadioButton _radConnColon, _radConnEquals;
	private RadioButton _radSepDash, _radSepSlash;
	private FlowLayoutPanel _sepRow;
	private PreviewPanel _preview;

	// ==========================================
	// Constructor
	// exampleStationRange is used to drive the live preview - callers
	// pass the concrete sheet's HStart-HEnd formatted as "a+b-c+d"
	// (e.g. "0+0.00-4+463.95"); null / empty shows a no-station note.
	// ==========================================
	public MvProfileVpLabelDialog(LabelSource currentSource,
	                               string currentTitle,
	                               bool currentIncludeStations,
	                               StationFormatChoice currentStationFormat,
	                               ScaleLayoutChoice currentScaleLayout,
	                               ConnectorChoice currentConnector,
	                               SeparatorChoice currentSeparator,
	                               int horizontalScale,
	                               int verticalScale,
	                               string exampleStationRange,
	                               bool allowSelect = true)
	{
		Source = currentSource;
		TitleText = currentTitle ?? "";
		IncludeStations = currentIncludeStations;
		StationFormat = currentStationFormat;
		ScaleLayout = currentScaleLayout;
		Connector = currentConnector;
		Separator = currentSeparator;

		_allowSelect = allowSelect;
		_initSource = currentSource;
		_initTitle = currentTitle ?? "";
		_initIncludeStations = currentIncludeStations;
		_initStationFormat = currentStationFormat;
		_initScaleLayout = currentScaleLayout;
		_initConnector = currentConnector;
		_initSeparator = currentSeparator;
		_hScale = horizontalScale;
		_vScale = verticalScale;
		_exampleStationRange = exampleStationRange;

		// Override the base default size — the sections plus the
		// preview pane need room.
		ClientSize = new Size(560, 640);

		BuildLayout();
		CancelButton = _btnCancel;
		UpdateTitleOtherEnabled();
		UpdateStationEnabled();
		UpdateSeparatorVisible();
		UpdatePreview();
	}

	// ==========================================
	// Layout construction - dialog-side, pure UI.
	// ==========================================
	private void BuildLayout() {
		// 7 rows: six sections, then the preview body.
		var root = new TableLayoutPanel {
			Dock        = DockStyle.Fill,
			ColumnCount = 1,
			RowCount    = 7,
			Padding     = new Padding(16),
		};
		root.RowStyles.Clear();
		root.RowStyles.Add(new RowStyle(SizeType.AutoSize));  // Label source
		root.RowStyles.Add(new RowStyle(SizeType.AutoSize));  // Title
		root.RowStyles.Add(new RowStyle(SizeType.AutoSize));  // Stations
		root.RowStyles.Add(new RowStyle(SizeType.AutoSize));  // Scale layout
		root.RowStyles.Add(new RowStyle(SizeType.AutoSize));  // Connector
		root.RowStyles.Add(new RowStyle(SizeType.AutoSize));  // Separator
		root.RowStyles.Add(new RowStyle(SizeType.Percent, 100)); // Preview (flex)

		root.RowCount = 7;

		// Sections get 12 px space between them.
		var secTitle    = BuildSectionLabelSource();
		var secTitleNm  = BuildSectionTitle();
		var secStations = BuildSectionStations();
		var secScale    = BuildSectionScaleLayout();
		var secConn     = BuildSectionConnector();
		var secSep      = BuildSectionSeparator();
		secTitle.Margin    = new Padding(0, 0, 0, 12);
		secTitleNm.Margin  = new Padding(0, 0, 0, 12);
		secStations.Margin = new Padding(0, 0, 0, 12);
		secScale.Margin    = new Padding(0, 0, 0, 12);
		secConn.Margin     = new Padding(0, 0, 0, 12);
		secSep.Margin      = new Padding(0, 0, 0, 12);

		root.Controls.Add(secTitle,    0, 0);
		root.Controls.Add(secTitleNm,  0, 1);
		root.Controls.Add(secStations, 0, 2);
		root.Controls.Add(secScale,    0, 3);
		root.Controls.Add(secConn,     0, 4);
		root.Controls.Add(secSep,      0, 5);

		// Preview pane in the flex body slot.
		var preview = BuildPreviewPanel();
		root.Controls.Add(preview, 0, 6);
		root.SetColumnSpan(preview, 1);

		var btnRow = BuildOkCancelRow();
		Controls.Add(btnRow);
		Controls.Add(root);

		_btnOk.Click += (s, e) =>
		{
			Capture();
			Action = ActionType.Applied;
			DialogResult = DialogResult.OK;
			Close();
		};
		_btnCancel.Click += (s, e) =>
		{
			Source          = _initSource;
			TitleText       = _initTitle;
			IncludeStations = _initIncludeStations;
			StationFormat   = _initStationFormat;
			ScaleLayout     = _initScaleLayout;
			Connector       = _initConnector;
			Separator       = _initSeparator;
			Action = ActionType.Cancelled;
			DialogResult = DialogResult.Cancel;
			Close();
		};
	}

	// ==========================================
	// Section 1 — Label Source
	// ==========================================
	private Control BuildSectionLabelSource()
	{
		var section = MakeSection("Label Source");
		section.FlowDirection = FlowDirection.LeftToRight;
		section.WrapContents = true;

		// Auto-detect is always available.
		var radAuto = new RadioButton {
			Text      = "Auto-detect from Z coord (sequential paper-space)",
			Checked   = _initSource == LabelSource.Auto,
			AutoSize  = true,
		};
		radAuto.Margin = new Padding(0, 2, 0, 2);
		section.Controls.Add(radAuto);

		// "Select viewport-title blocks on sheet" row — three-column
		// sub-layout. Hidden entirely when _allowSelect is false.
		if (_allowSelect)
		{
			var selRow = new TableLayoutPanel {
				ColumnCount = 3, AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink,
				Margin      = new Padding(0, 2, 0, 0),
				Padding     = new Padding(0), Dock = DockStyle.Fill,
			};
			selRow.RowCount = 1;
			selRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));   // RadSelect
			selRow.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));   // Select Reference button
			selRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,100)); // Info label

			_radSelect = new RadioButton {
				Text     = "Select viewport-title blocks on sheet",
				Checked  = _initSource == LabelSource.Select,
				AutoSize = true,
			};
			_btnPickBlock = MakeButton("Select Reference", 140, 28);
			// Clamp the button width so DPI scaling can't widen it.
			_btnPickBlock.MaximumSize = new Size(140, 28);

			var infoLabel = new Label {
				Text      = "Click block(s) that show profile name + stations.",
				ForeColor = Color.DarkGreen, AutoSize = true,
				Anchor    = AnchorStyles.Left,
				Margin    = new Padding(12, 0, 0, 0),
			};

			selRow.Controls.Add(_radSelect);
			selRow.Controls.Add(_btnPickBlock);
			selRow.Controls.Add(infoLabel);

			section.Controls.Add(selRow);
		}
		else
		{
			// Tell the user why the Select option is missing.
			var note = new Label {
				Text      = "(viewport-title detection unavailable in this context)",
				ForeColor = Color.Gray,
				AutoSize  = true,
				Margin    = new Padding(0, 2, 0, 0),
			};
			section.Controls.Add(note);
		}

		radAuto.CheckedChanged += (s, e) =>
		{
			if (radAuto.Checked)
			{
				Source = LabelSource.Auto;
				if (_radSelect != null) _radSelect.Checked = false;
				UpdatePreview();
			}
		};
		if (_allowSelect)
		{
			_radSelect.CheckedChanged += (s, e) =>
			{
				if (_radSelect.Checked)
				{
					Source = LabelSource.Select;
					radAuto.Checked = false;
					UpdatePreview();
				}
			};
			// Button click routes via PickRequested only (no local state
			// flips); the caller runs the pick.
			_btnPickBlock.Click += (s, e) =>
			{
				Action = ActionType.PickRequested;
				DialogResult = DialogResult.OK;
				Close();
			};
		}

		return section;
	}

	// ==========================================
	// Section 2 — Title text
	// ==========================================
	private Control BuildSectionTitle()
	{
		var section = MakeSection("Viewport Title");

		var secRow = new TableLayoutPanel {
			ColumnCount = 2, AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink,
			Margin = new Padding(0, 2, 0, 0),
			Padding = new Padding(0), Dock = DockStyle.Fill,
		};

		// Title preset buttons in the left column; the "Other"
		// typed-name field in the right column.
		var presetRow = new FlowLayoutPanel {
			AutoSize = true, Dock = DockStyle.Fill,
			FlowDirection = FlowDirection.LeftToRight,
			Margin = new Padding(0),
		};
		_radTitleProfile = new RadioButton {
			Text = "PROFILE (VIEW)", AutoSize = true,
			Checked = _initTitle.Equals("PROFILE (VIEW)", StringComparison.OrdinalIgnoreCase),
		};
		_radTitleElevation = new RadioButton {
			Text = "ELEVATION (VIEW)", AutoSize = true,
			Checked = _initTitle.Equals("ELEVATION (VIEW)", StringComparison.OrdinalIgnoreCase),
		};
		_radTitleOther = new RadioButton {
			Text = "Other:", AutoSize = true,
			Checked = !_radTitleProfile.Checked && !_radTitleElevation.Checked,
		};
		_radTitleProfile.Margin = new Padding(0, 0, 12, 0);
		_radTitleElevation.Margin = new Padding(0, 0, 12, 0);
		_radTitleOther.Margin = new Padding(0, 0, 4, 0);
		presetRow.Controls.Add(_radTitleProfile);
		presetRow.Controls.Add(_radTitleElevation);
		presetRow.Controls.Add(_radTitleOther);

		secRow.Controls.Add(presetRow,          0, 0);
		_txtTitleOther = new TextBox {
			Text = _radTitleOther.Checked ? _initTitle : "",
			Width = 200,
		};
		secRow.Controls.Add(_txtTitleOther,     1, 0);
		section.Controls.Add(secRow);

		_radTitleProfile.CheckedChanged   += (s, e) => { UpdateTitleOtherEnabled(); UpdatePreview(); };
		_radTitleElevation.CheckedChanged += (s, e) => { UpdateTitleOtherEnabled(); UpdatePreview(); };
		_radTitleOther.CheckedChanged     += (s, e) => { UpdateTitleOtherEnabled(); UpdatePreview(); };
		_txtTitleOther.TextChanged        += (s, e) => UpdatePreview();
		return section;
	}

	// ==========================================
	// Refresh the Title-Other text-box's enabled state so it's
	// only editable when "Other:" is the active radio choice — keeps
	// the form self-documenting between modes.
	// ==========================================
	private void UpdateTitleOtherEnabled()
	{
		_txtTitleOther.Enabled = _radTitleOther.Checked;
	}

	// ==========================================
	// Section 3 — Stations
	// ==========================================
	private Control BuildSectionStations()
	{
		var section = MakeSection("Generated stations search range");

		_chkStations = new CheckBox {
			Text    = "Insert station range on sheet",
			Checked = _initIncludeStations,
			AutoSize = true,
		};
		section.Controls.Add(_chkStations);
		section.SetFlowBreak(_chkStations, true);

		// Hungarian naming: _rad<TopicA><TopicB> with
		// <Topic> = Sta (stations) | Scale (scales) | Conn (connectors).
		var staRow = new FlowLayoutPanel {
			AutoSize = true, Dock = DockStyle.Fill,
			FlowDirection = FlowDirection.LeftToRight,
			Margin = new Padding(0, 4, 0, 0),
		};
		var lblSta = new Label { Text = "Layout: ", AutoSize = true, Margin = new Padding(0, 2, 12, 0) };
		_radStaStacked = new RadioButton {
			Text = "Stacked",
			AutoSize = true,
			Checked = _initStationFormat == StationFormatChoice.Stacked || _initStationFormat == StationFormatChoice.None,
		};
		_radStaInline = new RadioButton {
			Text = "Inline", AutoSize = true,
			Checked = _initStationFormat == StationFormatChoice.Inline,
		};
		_radStaStacked.Margin = new Padding(0, 0, 12, 0);
		staRow.Controls.Add(lblSta);
		staRow.Controls.Add(_radStaStacked);
		staRow.Controls.Add(_radStaInline);
		section.Controls.Add(staRow);
		section.SetFlowBreak(staRow, true);

		_chkStations.CheckedChanged   += (s, e) => { UpdateStationEnabled(); UpdatePreview(); };
		_radStaStacked.CheckedChanged += (s, e) => { UpdateSeparatorVisible(); UpdatePreview(); };
		_radStaInline.CheckedChanged  += (s, e) => { UpdateSeparatorVisible(); UpdatePreview(); };

		return section;
	}

	// ==========================================
	// Section 4 — Scale layout
	// ==========================================
	private Control BuildSectionScaleLayout()
	{
		var section = MakeSection("Scales label separation");

		var row = new FlowLayoutPanel {
			AutoSize = true, Dock = DockStyle.Fill,
			FlowDirection = FlowDirection.LeftToRight,
			Margin = new Padding(0, 2, 0, 0),
		};
		var lbl = new Label { Text = "Layout: ", AutoSize = true, Margin = new Padding(0, 2, 12, 0) };
		_radScaleStacked = new RadioButton {
			Text = "Stacked",
			AutoSize = true,
			Checked = _initScaleLayout == ScaleLayoutChoice.Stacked,
		};
		_radScaleInline = new RadioButton {
			Text = "Inline", AutoSize = true,
			Checked = _initScaleLayout == ScaleLayoutChoice.Inline,
		};
		_radScaleStacked.Margin = new Padding(0, 0, 12, 0);
		row.Controls.Add(lbl);
		row.Controls.Add(_radScaleStacked);
		row.Controls.Add(_radScaleInline);
		section.Controls.Add(row);
		section.SetFlowBreak(row, true);

		_radScaleStacked.CheckedChanged += (s, e) => UpdatePreview();
		_radScaleInline.CheckedChanged  += (s, e) => UpdatePreview();

		return section;
	}

	// ==========================================
	// Section 5 — Connector
	// ==========================================
	private Control BuildSectionConnector()
	{
		var section = MakeSection("Connector between viewport-title and stations");

		var row = new FlowLayoutPanel {
			AutoSize = true, Dock = DockStyle.Fill,
			FlowDirection = FlowDirection.LeftToRight,
			Margin = new Padding(0, 2, 0, 0),
		};
		var lbl = new Label { Text = "Join: ", AutoSize = true, Margin = new Padding(0, 2, 12, 0) };
		_radConnColon = new RadioButton {
			Text = "Colon (PROFILE: 1306 - 1467)",
			AutoSize = true,
			Checked = _initConnector == ConnectorChoice.Colon,
		};
		_radConnColon.Margin = new Padding(0, 0, 12, 0);
		_radConnEquals = new RadioButton {
			Text = "Equals (PROFILE = 1306 - 1467)" ,
			AutoSize = true,
			Checked = _initConnector == ConnectorChoice.Equals,
		};
		row.Controls.Add(lbl);
		row.Controls.Add(_radConnColon);
		row.Controls.Add(_radConnEquals);
		section.Controls.Add(row);
		section.SetFlowBreak(row, true);

		_radConnColon.CheckedChanged  += (s, e) => UpdatePreview();
		_radConnEquals.CheckedChanged += (s, e) => UpdatePreview();

		return section;
	}

	// ==========================================
	// Section 6 — Separator
	// ==========================================
	private Control BuildSectionSeparator()
	{
		var section = MakeSection("Separator between stations");

		_sepRow = new FlowLayoutPanel {
			AutoSize = true, Dock = DockStyle.Fill,
			FlowDirection = FlowDirection.LeftToRight,
			Margin = new Padding(0, 2, 0, 0),
		};
		var lbl = new Label { Text = "Sep: ", AutoSize = true, Margin = new Padding(0, 2, 12, 0) };
		_radSepDash = new RadioButton {
			Text = "Dash (1306 - 1467)",
			AutoSize = true,
			Checked = _initSeparator == SeparatorChoice.Dash,
		};
		_radSepDash.Margin = new Padding(0, 0, 12, 0);
		_radSepSlash = new RadioButton {
			Text = "Slash (2188 / 2110)",
			AutoSize = true,
			Checked = _initSeparator == SeparatorChoice.Slash,
		};
		_sepRow.Controls.Add(lbl);
		_sepRow.Controls.Add(_radSepDash);
		_sepRow.Controls.Add(_radSepSlash);
		section.Controls.Add(_sepRow);
		section.SetFlowBreak(_sepRow, true);

		_radSepDash.CheckedChanged  += (s, e) => UpdatePreview();
		_radSepSlash.CheckedChanged += (s, e) => UpdatePreview();

		return section;
	}

	// ==========================================
	// Preview pane
	// ==========================================
	private Control BuildPreviewPanel()
	{
		var grp = new GroupBox {
			Text = "Preview",
			Dock = DockStyle.Fill,
			Height = 100,
			Margin = new Padding(0, 8, 0, 0),
		};
		_preview = new PreviewPanel {
			Dock = DockStyle.Fill,
		};
		grp.Controls.Add(_preview);
		return grp;
	}

	// ==========================================
	// State refresh helpers (View Label pattern).
	// ==========================================
	private void UpdateStationEnabled()
	{
		if (_chkStations == null) return;
		bool checks = _chkStations.Checked;
		_radStaStacked.Enabled = checks;
		_radStaInline.Enabled  = checks;
		// Scale layout only meaningful when stations ARE included
		// (with stations off there are no sub-lines to separate).
		if (_radScaleStacked != null)
		{
			_radScaleStacked.Enabled = checks;
			_radScaleInline.Enabled  = checks;
		}
	}

	private void UpdateSeparatorVisible()
	{
		if (_sepRow == null) return;
		_sepRow.Visible = _radStaInline.Checked;
	}

	private void UpdatePreview()
	{
		if (_preview == null) return;
		_preview.TitleText         = ResolveTitleText();
		_preview.IncludeStations   = _chkStations?.Checked ?? false;
		_preview.StationsInline    = _radStaInline.Checked;
		_preview.StationRange      = _exampleStationRange;
		_preview.ScaleInline       = _radScaleInline?.Checked ?? false;
		_preview.Connector         = _radConnEquals.Checked ? " = " : " : ";
		_preview.Separator         = _radSepSlash.Checked ? " / " : " - ";
		_preview.HScale            = _hScale;
		_preview.VScale            = _vScale;
		_preview.Invalidate();
	}

	private string ResolveTitleText()
	{
		if (_radTitleProfile.Checked)   return "PROFILE (VIEW)";
		if (_radTitleElevation.Checked) return "ELEVATION (VIEW)";
		return _txtTitleOther.Text.Trim();
	}

	// ==========================================
	// OK click - capture user choice into public properties
	// so the command can read them after the dialog closes.
	// ==========================================
	private void Capture() {
		// Source was already mutated by the source radios.
		TitleText       = _radTitleProfile.Checked ? "PROFILE (VIEW)"
		                : _radTitleElevation.Checked ? "ELEVATION (VIEW)"
		                : _txtTitleOther.Text.Trim();
		IncludeStations = _chkStations.Checked;
		StationFormat   = _radStaInline.Checked ? StationFormatChoice.Inline : StationFormatChoice.Stacked;
		ScaleLayout     = _radScaleInline.Checked ? ScaleLayoutChoice.Inline : ScaleLayoutChoice.Stacked;
		Connector       = _radConnEquals.Checked ? ConnectorChoice.Equals : ConnectorChoice.Colon;
		Separator       = _radSepSlash.Checked ? SeparatorChoice.Slash : SeparatorChoice.Dash;
		CapitalizeNames = _chkCapitalize?.Checked ?? _capitalizeNames;
	}

	// ==========================================
	// Section widget: a top-down FlowLayoutPanel headed by its
	// title in italic bold dark blue.
	// ==========================================
	private static FlowLayoutPanel MakeSection(string title)
	{
		var section = new FlowLayoutPanel {
			AutoSize        = true,
			Dock            = DockStyle.Fill,
			FlowDirection   = FlowDirection.TopDown,
			Margin          = new Padding(0),
			Padding         = new Padding(0),
		};
		section.Controls.Add(new Label {
			Text = title,
			Font = new Font("Segoe UI", 8.5f, FontStyle.Italic | FontStyle.Bold),
			ForeColor = Color.FromArgb(0, 51, 153),
			AutoSize = true,
			Margin = new Padding(0, 0, 0, 2),
		});
		return section;
	}

	// ==========================================
	// Inner preview panel - paints an example label: the title in
	// bold with the station sub-line below and a format hint.
	// ==========================================
	private sealed class PreviewPanel : System.Windows.Forms.Panel
	{
		public string TitleText { get; set; } = "";
		public bool   IncludeStations { get; set; } = true;
		public bool   StationsInline { get; set; }
		public string StationRange { get; set; }
		public bool   ScaleInline { get; set; }
		public string Connector { get; set; } = " : ";
		public string Separator { get; set; } = " - ";
		public int    HScale { get; set; } = 1000;
		public int    VScale { get; set; } = 1000;

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			var g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.Clear(Color.White);

			// Title row (always bold).
			string previewTitle = string.IsNullOrEmpty(TitleText)
				? "PROFILE (VIEW)"
				: TitleText;
			using var titleFont = new Font("Segoe UI", 11, FontStyle.Bold);
			using var titleBrush = new SolidBrush(Color.Black);
			g.DrawString(previewTitle, titleFont, titleBrush, 4, 4);

			if (!IncludeStations || string.IsNullOrEmpty(StationRange)) {
				using var font = new Font("Segoe UI", 10);
				g.DrawString("(no station subline)", font, Brushes.Gray, 4, 28);
				return;
			}

			// Example sub-line below the title.
			string sub;
			if (StationsInline) {
				sub = previewTitle + "  " + StationRange;
			} else {
				string stations = StationRange;
				if (ScaleInline) {
					string scaleText = BuildSampleScaleText();
					sub = stations + "    " + scaleText;
				} else {
					sub = stations;
				}
			}

			using var subFont = new Font("Segoe UI", 10);
			g.DrawString(sub, subFont, Brushes.Black, 4, 32);

			// Legend showing the chosen separator and connector.
			string sep = Separator?.Trim() ?? " - ";
			string joiner = (Connector == " = ") ? "=" : ":";
			string hint = "Format: " + sep + " station sep, " + joiner + " title sep";
			using var hintFont = new Font("Segoe UI", 7, FontStyle.Italic);
			g.DrawString(hint, hintFont, Brushes.Gray, 4, 60);
		}

		// Sample text for the preview's scales-inline row.
		private string BuildSampleScaleText()
		{
			if (HScale == VScale)
				return "H1\"= " + HScale.ToString() + "'";
			if (VScale <= 1000)
				return "1\"= " + HScale.ToString() + "'";
			return "H1\"= " + HScale.ToString() + "'/   V1\"= " + VScale.ToString() + "'";
		}
	}
}
