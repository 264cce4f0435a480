namespace Bralelor.SheetAgent.Cloud
{
    internal static class Constants
    {
        /// <summary>The maker's site (the privacy policy lives under it).</summary>
        public const string WebsiteUrl = "https://bralelor.example";
    }
}
