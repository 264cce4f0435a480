using System.Collections.Generic;

namespace JalraTix.i18n
{
    /// <summary>
    /// The dialog texts by key. An unknown key reads as itself.
    /// </summary>
    internal static class T
    {
        private static readonly Dictionary<string, string> English = new Dictionary<string, string>
        {
            ["titlePdfImport"] = "Import PDF Pages",
            ["pdfSource"] = "PDF source",
            ["btnBrowse"] = "Browse...",
            ["noPdfSelected"] = "No PDF selected.",
            ["selectPages"] = "Pages",
            ["all"] = "All pages",
            ["rangeLabel"] = "Range from",
            ["specificPages"] = "Specific pages",
            ["to"] = "to",
            ["namingSettings"] = "Sheet naming",
            ["groupOptions"] = "Options",
            ["labelViewScale"] = "View scale:",
            ["scaleManual"] = "Manual...",
            ["scaleHelpShort"] = "The scale is written to each new sheet.",
            ["scaleHintLegend"] = "NTS = not to scale; 1/100 = one unit on paper is 100 in the model.",
            ["groupPreview"] = "Preview",
            ["previewNote"] = "Each selected page becomes one sheet.",
            ["btnStartConvert"] = "Start",
            ["btnCancel"] = "Cancel",
            ["docTitle"] = "Title",
            ["namePrefix"] = "Prefix",
            ["nameSeparator"] = "Separator",
            ["startNumber"] = "Start number",
            ["startNumberHint"] = "Leave empty to number from 1.",
            ["titleCounterAlways"] = "Always add the page counter to the title",
            ["capitalizeNames"] = "Capitalize names",
            ["namePreview"] = "First sheet: {0}",
            ["namePreviewMore"] = " (+{0} sheets)",
            ["selectPdfSource"] = "Select a PDF",
            ["pdfPageCountFound"] = "{0} page(s) found.",
            ["pdfUnreadable"] = "The PDF could not be read.",
            ["pdfAllPages"] = "All pages ({0})",
            ["pdfRange"] = "Enter a range between 1 and {0}.",
            ["pdfNoValidPage"] = "Enter at least one page between 1 and {0}, e.g. 1,3,5-7.",
            ["manualScaleDefault"] = "NTS",
            ["anyText"] = "NTS",
            ["errTitle"] = "Error",
            ["pdfNamesTooLong"] = "The sheet names are too long: {0}",
            ["pdfNamesTooLongHint"] = "Shorten the title or the prefix.",
            ["pdfNamesTooLongOver"] = "over",
            ["chars"] = "characters",
            ["confirmTitle"] = "Import PDF",
        };

        public static string Lit(string key) => English.TryGetValue(key, out var text) ? text : key;

        public static string Fmt(this string format, params object[] args) => string.Format(format, args);
    }
}
