namespace PTMAppPro
{
    /// <summary>
    /// Routines shared by the module, the buttons and the windows.
    /// </summary>
    internal static class modCommon
    {
        /// <summary>
        /// Appends the error to the log file in the folder that the log window zips, creating the
        /// folder if need be, and shows the message when blnShowMsg is true.
        /// </summary>
        public static void LogError(Exception ex, bool blnShowMsg = true, string strMsg = "")
        {
            // The same folder frmLog.BuildZip zips: up from Roaming to Local, then the version.
            string strLogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "..", "Local", "ESRI", "PTMAppProtyb.msTUg0tyOHuoR0i_ejxzg", modPermissions.version.ToString());
            Directory.CreateDirectory(strLogFolder);
            File.AppendAllText(Path.Combine(strLogFolder, "PTMAppPro_Error_Log.txt"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - " + ex.Message + " " + strMsg + Environment.NewLine +
                ex.StackTrace + Environment.NewLine + Environment.NewLine);

            if (blnShowMsg)
            {
                ArcGIS.Desktop.Framework.Dialogs.MessageBox.Show((ex.Message + " " + strMsg).Trim(), "PTMApp Toolbar");
            }
        }

        /// <summary>
        /// Gives the intLineToRead-th line (from 1) of the file, reading at most intTotalLines
        /// lines; a line past either gives an empty string.
        /// </summary>
        public static string ReadALine(string strPath, int intTotalLines, int intLineToRead)
        {
            return File.ReadLines(strPath).Take(intTotalLines).ElementAtOrDefault(intLineToRead - 1) ?? "";
        }
    }
}
