/*
 * Lists const upper-case role strings for viewports and related objects: main, multi-view,
 * profile, template, keymap, PDF, support and secondary viewports, plus two xref roles.
 */
namespace JalraTix.Tool
{
    internal static class VpRoles
    {
        public const string Vp = "VP";
        public const string MvVp = "MV_VP";
        public const string MvProfileVp = "MV_PROFILE_VP";
        public const string MvTplVp = "MV_TPL_VP";
        public const string KeymapVp = "KEYMAP_VP";
        public const string KeymapVp2 = "KEYMAP_VP_2";
        public const string PdfVp = "PDF_VP";
        public const string SupportVp = "SUPPORT_VP";
        public const string SupportVpPreview = "SUPPORT_VP_PREVIEW";
        public const string SecondaryVp = "SECONDARY_VP";
        public const string SecondaryVpArea = "SECONDARY_VP_AREA";
        public const string PcXref = "PC_XREF";
        public const string BatchXref = "BATCH_XREF";
    }
}
