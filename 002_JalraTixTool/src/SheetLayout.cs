using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalraTix.Tool
{
    /// <summary>
    /// The plain white message/settings layout: content stacked from the top-left, buttons at the foot,
    /// and the measurements the caller sizes its form from.
    /// </summary>
    internal static class SheetLayout
    {
        public static readonly Color Ink = Color.FromArgb(32, 32, 32);
        public static readonly Color Muted = Color.FromArgb(110, 110, 110);

        internal sealed class Frame
        {
            public Panel Panel;
            /// <summary>The flat × in the top-right corner; it cancels the dialog.</summary>
            public Button Close;
            /// <summary>The divider between the message and what follows it.</summary>
            public Control Top;
            /// <summary>The content width, within the frame's minimum and maximum.</summary>
            public int FlowSpan;
            /// <summary>The client height the content needs.</summary>
            public int FixedH;
            /// <summary>The height of the window caption.</summary>
            public int CaptionHeight;
        }

        /// <summary>Headings, ON/OFF rows and notes in reading order, then OK and Cancel.</summary>
        public static Frame BuildFrame(int pad, Control head1, Control head2, Control flow1, Control flow2,
            Control note1, Control note2, Control save, Button ok, Button cancel, int minWidth, int maxWidth)
        {
            var stack = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Location = new Point(pad, pad) };
            foreach (var c in new[] { head1, flow1, note1, head2, flow2, note2, save })
            {
                c.MaximumSize = new Size(maxWidth - 2 * pad, 0);
                c.Margin = new Padding(0, 0, 0, 10);
                stack.Controls.Add(c);
            }
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Margin = new Padding(0, 6, 0, 0) };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            stack.Controls.Add(buttons);
            var frame = NewFrame(stack.GetPreferredSize(Size.Empty), pad, minWidth, maxWidth);
            buttons.Width = frame.FlowSpan - 2 * pad;
            frame.Panel.Controls.Add(stack);
            return frame;
        }

        /// <summary>The message body right of the icon, a divider, the link under it and OK at the foot.</summary>
        public static Frame BuildFrame(int left, TextBox body, Control link, int linkWidth, Button ok, int minWidth, int maxWidth)
        {
            int pad = body.Top + 2;
            var frame = NewFrame(new Size(Math.Max(body.Width, linkWidth) + left, body.Height + ok.Height + 40), pad, minWidth, maxWidth);
            frame.Top = new Label { BorderStyle = BorderStyle.Fixed3D, Height = 2, Left = body.Left, Width = body.Width, Top = body.Bottom + 8 };
            link.Top = frame.Top.Bottom + 6;
            ok.Location = new Point(frame.FlowSpan - pad - ok.Width, link.Bottom + 10);
            frame.Panel.Controls.Add(link);
            frame.Panel.Controls.Add(ok);
            frame.FixedH = ok.Bottom + pad;
            return frame;
        }

        private static Frame NewFrame(Size content, int pad, int minWidth, int maxWidth)
        {
            int span = Math.Max(minWidth, Math.Min(maxWidth, content.Width + 2 * pad));
            var panel = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            var close = new Button { Text = "×", FlatStyle = FlatStyle.Flat, Size = new Size(28, 28), Location = new Point(span - 30, 2), DialogResult = DialogResult.Cancel, TabStop = false };
            close.FlatAppearance.BorderSize = 0;
            return new Frame { Panel = panel, Close = close, FlowSpan = span, FixedH = content.Height + 2 * pad, CaptionHeight = SystemInformation.CaptionHeight };
        }

        /// <summary>The window size for a client area of the given width and height, at the screen's dpi.</summary>
        public static Size SizeForText(int width, int height, int caption, Func<Graphics> createGraphics)
        {
            float f;
            using (var g = createGraphics()) f = g.DpiX / 96f;
            var border = SystemInformation.FixedFrameBorderSize;
            return new Size((int)(width * f) + 2 * border.Width, (int)(height * f) + caption + 2 * border.Height);
        }

        /// <summary>Grows or shrinks the read-only body to the height its text needs at the given width.</summary>
        public static void FitBodyToWidth(Graphics g, TextBox body, int width)
        {
            var need = TextRenderer.MeasureText(g, body.Text, body.Font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            body.Size = new Size(width, need.Height + 4);
        }

        public static Button GrayButton(string text, EventHandler click)
        {
            var b = new Button { Text = text, Size = new Size(96, 32), FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(230, 230, 230), ForeColor = Ink };
            b.FlatAppearance.BorderSize = 0;
            if (click != null) b.Click += click;
            return b;
        }

        /// <summary>A radio drawn as a button that stays pushed in while it is checked.</summary>
        public static RadioButton PushButton(string text, bool pushed, string accessibleName) => new RadioButton
        {
            Text = text, Checked = pushed, Appearance = Appearance.Button, TextAlign = ContentAlignment.MiddleCenter,
            Size = new Size(72, 32), FlatStyle = FlatStyle.Flat, AccessibleName = accessibleName
        };

        public static Button FindButton(Control root, string text) =>
            root.Controls.OfType<Control>().Select(c => c as Button ?? FindButton(c, text)).FirstOrDefault(b => b != null && b.Text == text);

        public static void AccessibleNameOf(Control control, string name) => control.AccessibleName = name;

        /// <summary>The text trimmed with its first letter in upper case.</summary>
        public static string SentenceFor(string text)
        {
            string t = (text ?? "").Trim();
            return t.Length == 0 ? t : char.ToUpperInvariant(t[0]) + t.Substring(1);
        }

        /// <summary>The paragraphs (lines) of the text, trimmed, one blank line apart, with Windows line ends.</summary>
        public static string JoinParagraphs(string text) =>
            string.Join("\r\n\r\n", (text ?? "").Split('\n').Select(p => p.Trim()).Where(p => p.Length > 0));
    }
}
