/*
 * Draws small square icons once per key and keeps them for reuse. SignIcon.Draw has the signature
 * of Render's draw callback: a key starting with "s70w" gives an amber triangle, and any other key
 * gives an accent-blue disc, each with a centred white glyph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalraTix.Tool
{
    internal static class GuiLabels
    {
        public const string Company = "Bralelor";

        /// <summary>The Name of the ribbon tab the plug-in's tools sit on.</summary>
        public const string RibbonStoolsTabName = "StStools";
    }

    /// <summary>Small icons drawn once per key and size, then reused.</summary>
    internal static class Icon24
    {
        /// <summary>
        /// Keyed by key alone, so a later call with the same key but another size or back-plate
        /// choice gets the first bitmap. Returned images are shared, so callers must not dispose
        /// them.
        /// </summary>
        private static readonly Dictionary<string, Image> Cache = new Dictionary<string, Image>();

        public static Image Render(string key, Action<Graphics, string, int> draw, int pixels, bool drawBackPlate)
        {
            // The draw callback runs inside this lock, so two threads asking for a new key at once
            // render it only once.
            lock (Cache)
            {
                if (Cache.TryGetValue(key, out var image)) return image;
                var bmp = new Bitmap(pixels, pixels);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    if (drawBackPlate) g.FillRectangle(Brushes.WhiteSmoke, 0, 0, pixels, pixels);
                    draw(g, key, pixels);
                }
                return Cache[key] = bmp;
            }
        }
    }

    /// <summary>The message signs: an amber warning triangle ("s70w…" keys) or a blue information disc.</summary>
    internal static class SignIcon
    {
        public static void Draw(Graphics g, string key, int px)
        {
            bool warning = key.StartsWith("s70w", StringComparison.Ordinal);
            using (var font = new Font(FontFamily.GenericSansSerif, px * 0.5f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                // The text box is shifted down by 0.08 of the icon size, so at 24 px the glyph
                // centre sits at 13.92 instead of 12.
                var box = new RectangleF(0, px * 0.08f, px, px);
                if (warning)
                    using (var fill = new SolidBrush(Color.FromArgb(232, 160, 32)))
                        g.FillPolygon(fill, new[] { new PointF(px / 2f, 1), new PointF(px - 1, px - 2), new PointF(1, px - 2) });
                else
                    using (var fill = new SolidBrush(SheetAgentUi.Accent))
                        g.FillEllipse(fill, 1, 1, px - 2, px - 2);
                g.DrawString(warning ? "!" : "i", font, Brushes.White, box, format);
            }
        }
    }
}
