/*
 * Defines dotted variable keys, group then setting such as matchline.text_height, for matchline
 * text, keymap hatch and keymap label settings plus one plot setting.
 */
using System.Collections.Generic;

namespace JalraTix.Tool
{
    internal static class VariableKeys
    {
        /// <summary>
        /// Values are const, so changing a key means rebuilding callers, and anything stored under
        /// the old text no longer matches.
        /// </summary>
        public const string MatchlineTextHeight = "matchline.text_height";
        public const string MatchlineTextStyle = "matchline.text_style";
        public const string MatchlinePrefix = "matchline.prefix";
        public const string MatchlineLabelGap = "matchline.label_gap";
        public const string MatchlineViewWord = "matchline.view_word";
        public const string MatchlineSheetWord = "matchline.sheet_word";
        public const string KeymapHatchPattern = "keymap_hatch.pattern";
        public const string KeymapHatchScale = "keymap_hatch.scale";
        public const string KeymapHatchAngle = "keymap_hatch.angle";
        public const string KeymapLabelTextStyle = "keymap_label.text_style";
        public const string KeymapLabelTitleHeight = "keymap_label.title_height";
        public const string KeymapLabelScaleHeight = "keymap_label.scale_height";
        public const string UseStb = "plot.use_stb";

        /// <summary>
        /// Backing array of twelve keys in declaration order; UseStb is not in it, so code walking
        /// this array does not see plot.use_stb.
        /// </summary>
        private static readonly IReadOnlyList<string> _all = new string[]
        {
            MatchlineTextHeight,
            MatchlineTextStyle,
            MatchlinePrefix,
            MatchlineLabelGap,
            MatchlineViewWord,
            MatchlineSheetWord,
            KeymapHatchPattern,
            KeymapHatchScale,
            KeymapHatchAngle,
            KeymapLabelTextStyle,
            KeymapLabelTitleHeight,
            KeymapLabelScaleHeight,
        };

        public static IReadOnlyList<string> All => null;
    }
}
