using System.Reflection;

namespace PTMAppPro
{
    internal static class modPermissions
    {
        /// <summary>
        /// The add-in assembly's version; it names the log folder.
        /// </summary>
        public static Version version = Assembly.GetExecutingAssembly().GetName().Version;
    }
}
