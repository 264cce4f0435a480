/*
 * Shows a settings window for the sheet naming rule (prefix, separator, start number,
 * zero-padding) and previews the names that rule would give the first and last data sheet and the
 * overview sheet. Each edit in the prefix, separator or start box reruns UpdatePreview, which
 * reads the live text, so the preview follows what is on screen. The apply and sync buttons record
 * which one was pressed, and Capture then copies the same cleaned values into the New* properties
 * before the window closes. Cancel, Esc or closing the window leaves Action at Cancelled.
 * RemapName is a separate static helper that swaps the middle of an existing sheet name for a new
 * one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// 图纸命名规则设置 + 批量改名对话框（独立窗口，非 ModalForm）
    /// 支持自定义任意数量的数据图（TILE-01, TILE-02, ...）及总览图（AOV）
    /// </summary>
    internal class RenumberSheetsDialog : SheetAgentDialogBase
    {
        /// <summary>
        /// Action stays Cancelled unless the apply or sync button runs. In that case Capture never
        /// runs, and the New* values keep their defaults (null or 0).
        /// </summary>
        internal enum ActionType { Cancelled, Applied, Synced }

        /// <summary>用户最终选择</summary>
        public ActionType Action { get; private set; } = ActionType.Cancelled;

        /// <summary>输入的新规则</summary>
        public string NewPrefix { get; private set; }
        public string NewSeparator { get; private set; }
        /// <summary>
        /// Holds the start number after EnteredStart's clamp, so a captured value always lies in
        /// 1..9999.
        /// </summary>
        public int NewStartNum { get; private set; }
        /// <summary>输入的新补零位数（必须 ≥ 现有编号的最大位数）</summary>
        public int NewDigits { get; private set; }

        private readonly string _sheetType;
        private readonly string _currentPrefix;
        private readonly string _currentSep;
        private readonly int _currentStartNum;
        /// <summary>
        /// Sets the zero-padding width for both the preview and Capture; the combo box only
        /// displays this value.
        /// </summary>
        private readonly int _digits;
        private readonly List<EntryInfo> _details;      // 数据图，降序排列
        private readonly EntryInfo? _overview;           // 总览图
        private readonly List<string> _layoutNames;

        private TextBox _txtPrefix, _txtSeparator, _txtStart;
        private Label _lblPreviewFirst, _lblPreviewLast, _lblPreviewOverview;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RenumberSheetsDialog(
            string sheetType, string currentPrefix, string currentSeparator,
            int currentStartNum, int digits,
            List<EntryInfo> details, EntryInfo? overview)
            : base("图纸命名规则", 400, 230)
        {
            // The fields are assigned before BuildLayout and UpdatePreview because the initial
            // text box contents and the preview both read them.
            _sheetType = sheetType;
            _currentPrefix = currentPrefix;
            _currentSep = currentSeparator;
            _currentStartNum = currentStartNum;
            _digits = digits;
            _details = details;
            _overview = overview;
            // BuildLayout creates the text boxes and labels that UpdatePreview writes to, so the
            // two calls cannot swap order. Each Text initializer runs before its TextChanged
            // handler is attached, so no preview runs while the layout is being built.
            BuildLayout();
            UpdatePreview();
            CenterToScreen();
        }

        /// <summary>
        /// Carries only the old sheet name; an entry whose OldName is null is treated by the
        /// preview as if it were absent.
        /// </summary>
        internal readonly struct EntryInfo
        {
            public readonly string OldName;
            public EntryInfo(string oldName) { OldName = oldName; }
        }

        /// <summary>重映射单个名字：用新规则重建，保留空间前缀和重复标记</summary>
        internal static string RemapName(string oldName, string newName)
        {
            // 保留空间前缀
            string spacePrefix = "";
            // Splits the old name into a space label, a middle part and a duplicate marker, then
            // keeps the label and marker and replaces the middle with newName.
            string modSp = oldName;
            const string mp = "模型：", pa = "布局：";
            // The length check keeps Substring from throwing on names shorter than the label. At
            // most one label is stripped, and the model label is tested first; a name with neither
            // label gets an empty prefix.
            if (modSp.Length >= mp.Length && modSp.Substring(0, mp.Length) == mp)
            { spacePrefix = mp; modSp = modSp.Substring(mp.Length); }
            else if (modSp.Length >= pa.Length && modSp.Substring(0, pa.Length) == pa)
            { spacePrefix = pa; modSp = modSp.Substring(pa.Length); }

            // 提取重复标记（如 "·2"）
            string dupSuffix = "";
            int dupIdx = modSp.IndexOf('·');
            // Everything from the first '·' onward counts as the duplicate marker, and the text
            // between label and marker is dropped. Example: ("布局：A-03·2", "T-05") gives
            // "布局：T-05·2".
            if (dupIdx >= 0) { dupSuffix = modSp.Substring(dupIdx); modSp = modSp.Substring(0, dupIdx); }

            return spacePrefix + newName + dupSuffix;
        }

        private void BuildLayout()
        {
            int pTextBox = S(100), pMinW = S(70);

            var pnlForm = new TableLayoutPanel
            {
                ColumnCount = 2, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Location = new Point(0, 0)
            };
            // Both columns have absolute widths, so labels and inputs keep fixed column sizes
            // while the panel itself auto-sizes to its four rows.
            pnlForm.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, pMinW));
            pnlForm.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, pTextBox));

            var lblPrefix = MakeLbl("编号前缀 *");
            _txtPrefix = new TextBox { Text = _currentPrefix, Anchor = AnchorStyles.Left, Dock = DockStyle.Fill, Margin = new Padding(5) };
            _txtPrefix.TextChanged += (_, _) => UpdatePreview();

            var lblSep = MakeLbl("分隔符");
            _txtSeparator = new TextBox { Text = _currentSep, Anchor = AnchorStyles.Left, Dock = DockStyle.Fill, Margin = new Padding(5) };
            _txtSeparator.TextChanged += (_, _) => UpdatePreview();

            var lblStart = MakeLbl("起始编号 *");
            _txtStart = new TextBox { Text = _currentStartNum.ToString(), Anchor = AnchorStyles.Left, Dock = DockStyle.Fill, Margin = new Padding(5) };
            _txtStart.TextChanged += (_, _) => UpdatePreview();
            // Typed characters other than digits and backspace are swallowed. Text that reaches
            // the box another way is still handled by EnteredStart, which parses and clamps it.
            _txtStart.KeyPress += (_, e) => { if (e.KeyChar != '\b' && !char.IsDigit(e.KeyChar)) e.Handled = true; };

            var lblDigits = MakeLbl("补零位数");
            var cbDigits = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList, Anchor = AnchorStyles.Left, Dock = DockStyle.Fill, Margin = new Padding(5)
            };
            // The selection is set from _digits. A value outside 2, 3 and 4 matches no item. No
            // handler reads the combo box back, so the padding actually used stays _digits.
            cbDigits.Items.AddRange(new object[] { 2, 3, 4 });
            cbDigits.SelectedItem = _digits;   // 设计上不可调：锁定为现有编号的最大位数

            pnlForm.Controls.Add(lblPrefix, 0, 0);   pnlForm.Controls.Add(_txtPrefix, 1, 0);
            pnlForm.Controls.Add(lblSep, 0, 1);       pnlForm.Controls.Add(_txtSeparator, 1, 1);
            pnlForm.Controls.Add(lblStart, 0, 2);     pnlForm.Controls.Add(_txtStart, 1, 2);
            pnlForm.Controls.Add(lblDigits, 0, 3);    pnlForm.Controls.Add(cbDigits, 1, 3);

            var pnlPreview = new TableLayoutPanel
            {
                ColumnCount = 1, RowCount = 3, CellBorderStyle = TableLayoutPanelCellBorderStyle.None,
                Location = new Point(0, 86), Size = new Size(S(400), S(84))
            };
            // Three fixed-height rows hold the first, last and overview preview lines, in that
            // order.
            pnlPreview.RowStyles.Add(new RowStyle(SizeType.Absolute, S(20)));
            pnlPreview.RowStyles.Add(new RowStyle(SizeType.Absolute, S(20)));
            pnlPreview.RowStyles.Add(new RowStyle(SizeType.Absolute, S(20)));

            _lblPreviewFirst = MakePreviewLine();
            _lblPreviewLast = MakePreviewLine();
            _lblPreviewOverview = MakePreviewLine();

            pnlPreview.Controls.Add(_lblPreviewFirst, 0, 0);
            pnlPreview.Controls.Add(_lblPreviewLast, 0, 1);
            pnlPreview.Controls.Add(_lblPreviewOverview, 0, 2);

            int btnY = S(196);
            var btnApply = new Button
            {
                Text = "应用并改名", Location = new Point(S(22), btnY), Size = new Size(S(120), S(34)), 
                DialogResult = DialogResult.OK, FlatStyle = FlatStyle.Flat,
                Font = new Font(SegoePreferredFont.Value(15f), FontStyle.Regular), ForeColor = UiThemeColors.PrimaryButtonAltText,
                    BackColor = UiThemeColors.PrimaryButtonAltBackground
            };
            btnApply.FlatAppearance.BorderSize = 0;
            // Action is set before Capture and Close, so a caller reading the properties after the
            // window closes sees both the choice and the captured rule.
            btnApply.Click += (_, _) => { Action = ActionType.Applied; Capture(); DialogResult = DialogResult.OK; Close(); };

            var btnSync = new Button
            {
                Text = "特殊同步", Location = new Point(S(157), btnY), Size = new Size(S(120), S(34)), 
                DialogResult = DialogResult.OK, FlatStyle = FlatStyle.Flat,
                Font = new Font(SegoePreferredFont.Value(15f), FontStyle.Regular), ForeColor = UiThemeColors.PrimaryButtonAltText,
                    BackColor = UiThemeColors.PrimaryButtonAltBackground
            };
            btnSync.FlatAppearance.BorderSize = 0;
            // Captures like the apply button but reports Synced, so the caller can tell the two apart.
            btnSync.Click += (_, _) => { Action = ActionType.Synced; Capture(); DialogResult = DialogResult.OK; Close(); };

            // Cancel only carries DialogResult.Cancel and has no Click handler, so nothing here
            // changes Action or calls Capture.
            var btnCancel = new Button
            {
                Text = "取消", Location = new Point(S(292), btnY), Size = new Size(S(80), S(34)), 
                DialogResult = DialogResult.Cancel, FlatStyle = FlatStyle.Flat,
                Font = new Font(SegoePreferredFont.Value(15f), FontStyle.Regular), ForeColor = UiThemeColors.SecondaryButtonText,
                    BackColor = UiThemeColors.SecondaryButtonBackground
            };
            btnCancel.FlatAppearance.BorderSize = 0;

            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnApply, btnSync });
            // Enter runs the apply path and Esc the cancel button, with the same outcome as
            // clicking them.
            AcceptButton = btnApply;
            CancelButton = btnCancel;

            AddContent(pnlForm);
            AddContent(pnlPreview);
        }

        /// <summary>
        /// The labels are right-aligned so that each sits against its text box in the first column.
        /// </summary>
        static Label MakeLbl(string text) => new Label
        {
            Text = text, AutoSize = true, Anchor = AnchorStyles.Right, TextAlign = ContentAlignment.MiddleRight,
            Font = new Font(SegoeUISemibold(15f), FontStyle.Regular),
            ForeColor = UiThemeColors.OutputPrimary, Margin = new Padding(0)
        };

        /// <summary>
        /// The placeholder text is replaced by UpdatePreview in the constructor, before the window
        /// is shown.
        /// </summary>
        static Label MakePreviewLine()
        {
            return new Label
            {
                AutoSize = true, Dock = DockStyle.Fill, MaximumSize = new Size(S(400), 0),
                Text = "模型：TILE-01", Font = new Font(Consolas(15f), FontStyle.Regular),
                ForeColor = UiThemeColors.OutputSecondary, BackColor = Color.Transparent
            };
        }

        private int EnteredDigits() => _digits;   // 设计上不可调：锁定为现有编号的最大位数

        private int EnteredStart()
        {
            // A failed parse (empty box, or a number past int range) gives 0, which the clamp
            // raises to 1. Examples: "" gives 1, "0" gives 1, "12345" gives 9999.
            int v = int.TryParse(_txtStart.Text, out int val) ? val : 0;
            return Math.Max(1, Math.Min(v, 9999));
        }

        private void UpdatePreview()
        {
            // 实时从 TextBox 读取，确保预览是当前用户所见
            string prefix = (_txtPrefix.Text ?? "").Trim();
            // The prefix is trimmed but the separator is used exactly as typed, the same as in
            // Capture, so spaces in the separator show in both the preview and the result.
            string sep = _txtSeparator.Text;
            int sn = EnteredStart();
            int dg = _digits;   // 设计上不可调
            // A blank prefix blanks the other two lines and stops before any name is built.
            if (string.IsNullOrWhiteSpace(prefix))
            {
                _lblPreviewFirst.Text = "模型：请输入编号前缀";
                _lblPreviewLast.Text = "";
                _lblPreviewOverview.Text = "";
                return;
            }

            // With no data sheets and no overview there is nothing to preview.
            if (_details.Count == 0 && _overview == null)
            {
                _lblPreviewFirst.Text = "没有可重命名的图纸";
                _lblPreviewLast.Text = "";
                _lblPreviewOverview.Text = "";
                return;
            }

            // 实时推算布局：偶数跳号，从起始编号升序依次编号
            if (_details.Count > 0 && _details[0].OldName != null)
            {
                // Preview lines always show the model label, whatever space the original entry is
                // in.
                _lblPreviewFirst.Text = "模型：" + MakeName(0);
            }
            else
            {
                // Reached when the details list is empty and only the overview exists, or when the
                // first entry has a null name.
                _lblPreviewFirst.Text = "模型：(无数据图)";
            }

            // The last line appears only with two or more data sheets, so a single sheet is not
            // shown twice.
            if (_details.Count > 1 && _details[^1].OldName != null)
            {
                _lblPreviewLast.Text = "模型：" + MakeName(_details.Count - 1);
            }
            else
            {
                _lblPreviewLast.Text = "";
            }

            if (_overview.HasValue && _overview.Value.OldName != null)
            {
                // The overview name carries no number: prefix, separator and the fixed AOV code.
                _lblPreviewOverview.Text = "模型：" + prefix + sep + "AOV";
            }
            else
            {
                _lblPreviewOverview.Text = "";
            }

            // 生成第 i 张数据图的名字：偶数跳号，i=0 起始编号，逐次递增 2
            string MakeName(int i)
            {
                // Numbers go by list index, not by the old names. Example: start 1, padding 2,
                // prefix TILE, separator "-", four data sheets gives TILE-01 first, and index 3
                // gives 1+6=7, so TILE-07 last. PadLeft never truncates, so 9999 with padding 2
                // stays 9999.
                int numVal = sn + i * 2;
                return prefix + sep + numVal.ToString().PadLeft(dg, '0');
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Capture()
        {
            // Uses the same trimming and clamping as UpdatePreview, so the captured rule matches
            // the preview the user confirmed.
            NewPrefix = _txtPrefix.Text.Trim();
            NewSeparator = _txtSeparator.Text;
            NewStartNum = EnteredStart();
            NewDigits = EnteredDigits();
        }
    }
}
