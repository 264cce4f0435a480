using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>Device pixels for a size given at 96 dpi.</summary>
    internal static class DP
    {
        private static readonly float Factor = ReadFactor();

        public static int Scale(int px) => (int)Math.Round(px * Factor);

        private static float ReadFactor()
        {
            try { using (var g = Graphics.FromHwnd(IntPtr.Zero)) return g.DpiX / 96f; }
            catch (Exception) { return 1f; }
        }
    }

    internal static class JalraTixBrand
    {
        public static string PathDialogTitle() => "Path\n(along a drawn path)";

        public static string AlignmentDialogTitle() => "Alignment\n(along an alignment)";
    }

    internal static class ModelPrefix
    {
        /// <summary>"Name: " before a multi-view title, or nothing without a workflow name.</summary>
        public static string Mv(string workflowName) => string.IsNullOrWhiteSpace(workflowName) ? "" : workflowName.Trim() + ": ";
    }

    internal static class SheetAgentWindowStyle
    {
        public static void ApplyDialog(Form form)
        {
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }

    /// <summary>Stations as "40+44.70" (hundreds + remainder).</summary>
    internal static class StationFormatter
    {
        public static string ToStationString(double station)
        {
            string sign = station < 0 ? "-" : "";
            double abs = Math.Round(Math.Abs(station), 2);
            long hundreds = (long)Math.Floor(abs / 100);
            return sign + hundreds + "+" + (abs - hundreds * 100).ToString("00.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Reads "40+44.70", "40 + 44.70" or a plain number; null when it is neither.</summary>
        public static double? FromStationString(string text)
        {
            string t = (text ?? "").Replace(" ", "");
            int plus = t.IndexOf('+');
            if (plus < 0)
                return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double plain) ? plain : (double?)null;
            if (!long.TryParse(t.Substring(0, plus), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long hundreds)
                || !double.TryParse(t.Substring(plus + 1), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double rest))
                return null;
            bool negative = t.StartsWith("-", StringComparison.Ordinal);
            double value = Math.Abs(hundreds) * 100 + rest;
            return negative ? -value : value;
        }
    }
}

namespace JalraTix.Tool
{
    internal static class DialogUtil
    {
        /// <summary>The widest of the texts in the font, and at least the given width.</summary>
        public static int MaxTextWidth(IEnumerable<string> texts, Font font, int atLeast)
        {
            int w = atLeast;
            foreach (var t in texts) w = Math.Max(w, TextRenderer.MeasureText(t, font).Width);
            return w;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        /// <summary>The grey hint an empty box shows (EM_SETCUEBANNER; Windows only).</summary>
        public static void SetCue(TextBox box, string cue)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            box.HandleCreated += (s, e) => SendMessage(box.Handle, 0x1501, IntPtr.Zero, cue);
        }
    }

    internal static class DpiAutoScale
    {
        /// <summary>Gives the form the host's UI font, which its children inherit.</summary>
        public static void ApplyUiFont(Control root) => root.Font = SystemFonts.MessageBoxFont;

        /// <summary>Scales the form's font, and every font set on a control of it, by the screen's dpi factor.</summary>
        public static void AutoScaleFonts(Control root)
        {
            float f = DP.Scale(1000) / 1000f;
            if (Math.Abs(f - 1f) >= 0.01f) ScaleFonts(root, f, null);
        }

        private static void ScaleFonts(Control c, float f, Font inherited)
        {
            foreach (Control child in c.Controls) ScaleFonts(child, f, c.Font);
            if (!ReferenceEquals(c.Font, inherited)) c.Font = new Font(c.Font.FontFamily, c.Font.Size * f, c.Font.Style);
        }
    }
}
