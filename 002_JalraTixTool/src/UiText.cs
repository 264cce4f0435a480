/*
 * Gathers the colours, fonts, captions and control factories the host-styled dialogs are built
 * from. Several colours are aliases: UiThemeColors reads SheetAgentUi.Accent and SheetLayout.Ink,
 * and SignIcon also paints with Accent, so changing a base colour changes every alias. Most
 * factories return a new control on each call, with sizes and margins passed through DP.Scale.
 * GhostButton instead restyles the button it is given, and the SheetAgentStyle fonts are single
 * shared instances.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>Colours and buttons of the host-styled dialogs.</summary>
    internal static class SheetAgentUi
    {
        public static readonly Color Surface = Color.FromArgb(59, 68, 83);
        /// <summary>
        /// Read by the information sign, primary buttons, section headers and UiThemeColors, so a
        /// new value here recolours all of them.
        /// </summary>
        public static readonly Color Accent = Color.FromArgb(0, 120, 212);
        public static readonly Color TextSecondary = Color.FromArgb(96, 96, 96);
        public static readonly Color Caution = Color.FromArgb(190, 120, 30);

        /// <summary>
        /// AutoSize with a MinimumSize lets a long caption widen the button, while a short one
        /// still gets at least the scaled 90 by 30.
        /// </summary>
        public static Button AppButton(string text) => new Button { Text = text, AutoSize = true, MinimumSize = new Size(DP.Scale(90), DP.Scale(30)), UseVisualStyleBackColor = true };
    }

    internal static class UiThemeColors
    {
        public static readonly Color PrimaryButtonAltText = Color.White;
        /// <summary>
        /// These initialisers read static fields of other classes; C# initialises those classes
        /// before the first read, so the copied colours are never Color.Empty.
        /// </summary>
        public static readonly Color PrimaryButtonAltBackground = SheetAgentUi.Accent;
        public static readonly Color SecondaryButtonText = SheetLayout.Ink;
        public static readonly Color SecondaryButtonBackground = Color.FromArgb(225, 225, 225);
        public static readonly Color OutputPrimary = SheetLayout.Ink;
        public static readonly Color OutputSecondary = SheetAgentUi.TextSecondary;
    }

    /// <summary>
    /// Each Value call makes a new Font that nothing here keeps, so the caller disposes it. The
    /// size is in pixels, so Value(12) stays 12 px at any dpi, unlike the point-sized
    /// SheetAgentStyle fonts.
    /// </summary>
    internal static class SegoePreferredFont
    {
        /// <summary>Segoe UI at the given pixel size (the system substitutes it where missing).</summary>
        public static Font Value(float pixels) => new Font("Segoe UI", pixels, GraphicsUnit.Pixel);
    }

    internal static class SheetAgentText
    {
        public const string AddTileTitle = "Add Sheet";
        public const string PlaceNewTilesTitle = "Place New Sheets";
        public const string AddTileOkButton = "Add";
        public const string PlaceNewTilesOkButton = "Place";
    }

    internal static class SheetAgentConstants
    {
        /// <summary>The array cartoon's grid.</summary>
        public const int DefaultImageRows = 3;
        public const int DefaultImageCols = 4;

        /// <summary>How the adopted project is kept.</summary>
        public static class WorkflowMode
        {
            public const string ProjectFile = "ProjectFile";
            public const string LayoutBased = "LayoutBased";
        }
    }

    /// <summary>The multi-viewport template's source names.</summary>
    internal static class MvTemplateConstants
    {
        /// <summary>The explicit "this drawing is the source" choice.</summary>
        public const string HostSourceSentinel = SheetAgentCommands.ProfileSourceHostSentinel;

        /// <summary>
        /// Case is ignored, so any capitalisation of the sentinel counts as the host; a null source
        /// never matches a non-null sentinel.
        /// </summary>
        public static bool IsHostSource(string source) => string.Equals(source, HostSourceSentinel, StringComparison.OrdinalIgnoreCase);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsPlanDrawingFile(string path)
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string SatelliteDisplayName(string workflowMode)
        {
            return null;
        }
    }

    /// <summary>The profile-source picker's captions.</summary>
    internal static class MvTemplateMessages
    {
        /// <summary>
        /// {0} takes the count and {1} the name, so ("CL-1", 2) gives "2 drawing(s) hold a profile
        /// view of alignment 'CL-1'. ". Like the none heading, it ends in a space, so the
        /// explanation can follow it directly.
        /// </summary>
        public static string ProfileSourcePickerHeading(string alignmentName, int detectedCount) =>
            string.Format("{0} drawing(s) hold a profile view of alignment '{1}'. ", detectedCount, alignmentName);
        public const string ProfileSourcePickerNoneHeading = "No drawing holds a profile view of this alignment. ";
        public const string ProfileSourcePickerExplanation = "Choose the drawing that is the profile source.";
        public const string ProfileSourcePickerHostSuffix = "<HOST>  (this drawing is the source)";
        public const string ProfileSourcePickerFirstTimeHint = "This choice is remembered in the drawing; it can be changed later.";
        public const string ProfileSourcePickerHint = "[has profile]: holds a profile view of the alignment. [plan]: a plan drawing.";
    }

    internal static class Plugin
    {
        /// <summary>
        /// Read from the assembly name on each access and returned as its dotted version string.
        /// </summary>
        public static string ToolVersion => typeof(Plugin).Assembly.GetName().Version.ToString();
    }

    /// <summary>Values written into user-facing and logged text, culture-neutral.</summary>
    internal static class TelemetryText
    {
        /// <summary>
        /// InvariantCulture keeps 1.5 as "1.5" even under a comma-decimal culture; a null value
        /// gives an empty string.
        /// </summary>
        public static string Number(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>The controls of the flat, host-styled dialogs.</summary>
    internal static class SheetAgentStyle
    {
        public const string FontFamily = "Segoe UI";
        /// <summary>
        /// These are shared static fonts sized in points, and CheckFont is the same object as Body,
        /// so disposing one breaks every control that uses it.
        /// </summary>
        public static readonly Font Body = new Font(FontFamily, 9f);
        public static readonly Font FieldLabelFont = new Font(FontFamily, 9f, FontStyle.Bold);
        public static readonly Font CheckFont = Body;
        public static readonly Color SurfaceElevated = Color.White;
        public static readonly Color TextMuted = SheetAgentUi.TextSecondary;

        public static Label SectionHeader(string text) => new Label { Text = text, AutoSize = true, Font = FieldLabelFont, ForeColor = SheetAgentUi.Accent, Margin = new Padding(DP.Scale(8), DP.Scale(8), DP.Scale(8), DP.Scale(4)) };

        /// <summary>
        /// A width of zero or less autosizes the label. A positive width is used as given, without
        /// DP.Scale, so FieldLabel("Name", 120) is 120 px wide at any dpi.
        /// </summary>
        public static Label FieldLabel(string text, int width = 0) => new Label
        {
            Text = text, Font = FieldLabelFont, AutoSize = width <= 0, Width = width > 0 ? width : DP.Scale(100),
            TextAlign = ContentAlignment.MiddleLeft, Anchor = AnchorStyles.Left, Margin = new Padding(0, 0, DP.Scale(4), 0)
        };

        public static Label HelpText(string text) => new Label { Text = text, AutoSize = true, ForeColor = TextMuted, Margin = new Padding(0, 0, 0, DP.Scale(6)) };

        public static TextBox TextField(string text) => new TextBox { Text = text ?? "", BorderStyle = BorderStyle.FixedSingle, Font = Body, Margin = new Padding(0, 0, 0, DP.Scale(4)) };

        public static CheckBox Check(string text, bool isChecked) => new CheckBox { Text = text, Checked = isChecked, AutoSize = true, Font = CheckFont };

        public static RadioButton RadioGroup(string text) => new RadioButton { Text = text, AutoSize = true, Font = CheckFont };

        public static Button PrimaryButton(string text, int w = 100, int h = 34)
        {
            // Built on SecondaryButton, so the size is scaled once there; the default 100 by 34
            // becomes DP.Scale(100) by DP.Scale(34).
            var b = SecondaryButton(text, w, h);
            // A zero border leaves the filled accent face with no outline, while secondary buttons
            // keep the default flat border.
            b.BackColor = SheetAgentUi.Accent; b.ForeColor = Color.White; b.FlatAppearance.BorderSize = 0;
            return b;
        }

        public static Button SecondaryButton(string text, int w = 100, int h = 34) => new Button
        {
            Text = text, Size = new Size(DP.Scale(w), DP.Scale(h)), FlatStyle = FlatStyle.Flat, Font = FieldLabelFont
        };

        /// <summary>Draws the given button flat with no fill.</summary>
        public static Button GhostButton(Button b)
        {
            // The same button is restyled and returned, so a call can wrap a factory, as in
            // GhostButton(SecondaryButton("Skip")).
            b.FlatStyle = FlatStyle.Flat; b.BackColor = Color.Transparent;
            return b;
        }
    }

    internal static class PaperSpaceElementsLayout
    {
        /// <summary>
        /// GrowAndShrink lets the box shrink as well as grow to fit its inner panel.
        /// </summary>
        public static GroupBox ScopeSection(string title) => new GroupBox { Text = title, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(DP.Scale(8)) };

        /// <summary>
        /// TopDown with wrapping off keeps the section's contents in a single column however tall
        /// it gets.
        /// </summary>
        public static FlowLayoutPanel ScopeSectionInner() => new FlowLayoutPanel
        {
            Dock = DockStyle.Fill, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.TopDown, WrapContents = false
        };
    }
}
