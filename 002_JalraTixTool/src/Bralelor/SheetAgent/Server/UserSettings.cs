namespace Bralelor.SheetAgent.Server
{
    /// <summary>
    /// The per-user options the settings dialog starts from.
    /// </summary>
    internal static class UserSettings
    {
        public static bool AutoHideSidePalette { get; set; }

        public static bool DynamicInputOn { get; set; }
    }
}
