using System;
using System.Text;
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
// Modeless dialog builder for MvProfileCommands.PROFVLABEL.
// Captures FORMAT (letter / number) and MODE (repeated / incremental).
//
// Caller passes current (_viewFormat, _viewMode) and the
// total VP count for an example preview.
// ==========================================
internal class MvViewLabelDialog : SheetAgentDialogBase {
	internal enum ActionType { Cancelled, Applied }

	public ActionType Action { get; private set; } = ActionType.Cancelled;
	public string ViewFormat { get; private set; } = "NUMBER";
	public string ViewMode { get; private set; } = "REPEATED";

	private readonly int _vpCount;
	private readonly string _initFormat;
	private readonly string _initMode;

	private RadioButton _radLetter, _radNumber, _radRepeated, _radIncremental;
	private Label _lblExample;

	public MvViewLabelDialog(string currentFormat, string currentMode, int vpCount) {
		ViewFormat = currentFormat ?? "NUMBER";
		ViewMode   = currentMode ?? "REPEATED";
		_vpCount = vpCount;
		_initFormat = ViewFormat;
		_initMode = ViewMode;
		BuildLayout();
		CancelButton = _btnCancel;
		UpdateExample();
	}

	private void BuildLayout() {
		// Rows: Format section / Mode section / Example preview.
		var root = new TableLayoutPanel {
			Dock        = DockStyle.Fill,
			ColumnCount = 1,
			RowCount    = 4,
			Padding     = new Padding(16),
		};
		root.RowStyles.Clear();
		root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		root.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		root.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

		var fmtSection  = BuildChoiceRow(
			"Format",
			"A, B, C...",  _initFormat == "NUMBER" ? false : true,  // Letter | Number
			"1, 2, 3...",  _initFormat == "NUMBER",
			out _radLetter, out _radNumber);
		_radLetter.AutoSize = true;
		_radNumber.AutoSize = true;

		var modeSection = BuildChoiceRow(
			"Bottom stack behavior",
			"REPEATED",    _initMode == "REPEATED"   ? true : false,  // Repeated | Incremental
			"INCREMENTAL", _initMode != "REPEATED",
			out _radRepeated, out _radIncremental);

		_radRepeated.AutoSize = true;
		_radIncremental.AutoSize = true;

		// --- Live example preview ---
		// Initial colour: green for the letter display, orange for
		// incremental numbering, blue otherwise. UpdateExample refreshes it.
		var exColor = Color.DarkBlue;
		bool letterFormat = _radLetter.Checked || ViewFormat == "LETTER";
		bool incrementalMode = _radIncremental.Checked || ViewMode == "INCREMENTAL";
		bool allLetter = (_vpCount < 1) || letterFormat ||
		                 (ViewFormat != "NUMBER" && ViewMode == "LETTER");
		bool incrementalForcedUsN = !allLetter && incrementalMode;
		if (allLetter) {
			exColor = Color.DarkGreen;
		} else if (incrementalForcedUsN) {
			exColor = Color.DarkOrange;
		} else {
			exColor = Color.DarkBlue;
		}
		_lblExample = new Label {
			Text      = "",
			ForeColor = exColor,
			AutoSize  = true,
			Dock      = DockStyle.Fill,
			BorderStyle = BorderStyle.FixedSingle,
			Padding     = new Padding(8, 12, 8, 12),
			Font        = new Font("Segoe UI", 12, FontStyle.Bold),
		};

		// --- Assemble ---
		root.Controls.Add(fmtSection, 0, 0);
		root.Controls.Add(modeSection, 0, 1);
		root.Controls.Add(_lblExample, 0, 2);
		root.SetColumnSpan(_lblExample, 1);  // full width
		_lblExample.Margin = new Padding(0, 8, 0, 0);

		this.Controls.Add(BuildOkCancelRow());
		this.Controls.Add(root);

		// Wire up live example updates.
		_radLetter.CheckedChanged  += (s, e) => UpdateExample();
		_radNumber.CheckedChanged  += (s, e) => UpdateExample();
		_radRepeated.CheckedChanged += (s, e) => UpdateExample();
		_radIncremental.CheckedChanged += (s, e) => UpdateExample();

		_btnOk.Click += (s, e) => {
			ViewFormat = _radLetter.Checked ? "LETTER" : "NUMBER";
			ViewMode   = _radIncremental.Checked ? "INCREMENTAL" : "REPEATED";
			Action = ActionType.Applied;
			DialogResult = DialogResult.OK;
			Close();
		};
		_btnCancel.Click += (s, e) => {
			Action = ActionType.Cancelled;
			DialogResult = DialogResult.Cancel;
			Close();
		};
	}


	private static FlowLayoutPanel BuildChoiceRow(string title,
	                                              string optA, bool checkedA,
	                                              string optB, bool checkedB,
	                                              out RadioButton radA, out RadioButton radB) {
		// Title in italic dark blue above the row's two radio buttons.
		var row = new FlowLayoutPanel {
			AutoSize      = true,
			Dock          = DockStyle.Fill,
			FlowDirection = FlowDirection.TopDown,
			Margin        = new Padding(0, 0, 0, 12),
		};
		row.Controls.Add(new Label {
			Text = title,
			Font = new Font("Segoe UI", 8.5f, FontStyle.Italic | FontStyle.Bold),
			ForeColor = Color.FromArgb(0, 51, 153),
			AutoSize = true,
			Margin = new Padding(0, 0, 0, 2),
		});

		// The radio row that hosts the two options.
		var flowInner = new FlowLayoutPanel {
			AutoSize      = true,
			Dock          = DockStyle.Fill,
			FlowDirection = FlowDirection.LeftToRight,
			Margin        = new Padding(0),
		};

		radA = new RadioButton { Text = optA, Checked = checkedA, AutoSize = true };
		radB = new RadioButton { Text = optB, Checked = checkedB, AutoSize = true };
		flowInner.Controls.Add(radA);
		flowInner.Controls.Add(radB);

		row.Controls.Add(flowInner);
		return row;
	}

	private void UpdateExample() {
		var sb = new System.Text.StringBuilder();

		// Letter format → letter display regardless of how many VPs exist.
		bool letterFormat = _radLetter.Checked || ViewFormat == "LETTER";
		bool incrementalMode = _radIncremental.Checked || ViewMode == "INCREMENTAL";
		bool allLetter = (_vpCount < 1) || letterFormat ||
		                 (ViewFormat != "NUMBER" && (_radLetter.Checked || ViewMode == "LETTER"));

		// Number format with incremental mode.
		bool incrementalForcedUsN = !allLetter && incrementalMode;

		const int dispLim = 12;
		int displayed = (_vpCount < 1) ? 5 : Math.Min(_vpCount, dispLim);
		for (int k = 0; k < displayed; k++) {
			if (k > 0) sb.Append("    ");
			sb.Append(BuildSheetExample(_radLetter.Checked ? "LETTER" : "NUMBER",
			                            _radRepeated.Checked ? "REPEATED" : "INCREMENTAL",
			                            k));
		}

		string tail;
		if (_vpCount > dispLim) {
			tail = $"  ... ({_vpCount - dispLim} more)";
		} else if (allLetter) {
			tail = "  (dual-letter tile-position display)";
		} else if (incrementalForcedUsN) {
			tail = $"  ({_vpCount - 4} of {_vpCount} dual-positioned)";
		} else {
			tail = "";
		}

		_lblExample.Text = "Example on sheets: " + sb.ToString() + tail;

		_lblExample.ForeColor = allLetter ? Color.DarkGreen
		                       : incrementalForcedUsN ? Color.DarkOrange
		                       : Color.DarkBlue;
	}

	private string BuildSheetExample(string fmt, string mode, int sheetIndex) {
		return MvProfileCommands.ComputeViewDesignation(fmt, mode, sheetIndex);
	}
}
