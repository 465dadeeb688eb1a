/*
 * Holds compile-time constants for the plugin: its names, project and source labels, release
 * labels and logging endpoints.
 */
namespace Plugin.Extension
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 0;
        public const string IikoUserPin = "0000";
        public const string SentryDsn = "https://PUBLIC_KEY@sentry.example/49";
        public const string ElkUrl = "https://logs.example";
        /// <summary>
        /// As const values these are copied into calling code when it is compiled, so changing one
        /// means rebuilding the assemblies that use it.
        /// </summary>
        public const string ReleaseVersion = "0.5.93";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-ixtano";
        public const string SourceName = "plugin";
        public const string PluginName = "IxtanoPlugin";
    }
}
