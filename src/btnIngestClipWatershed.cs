/*
 * Opens the IngestClipWatershed tool dialog with two folder settings: the workspace name as the
 * first value and the project template folder as the second. Unlike the geodatabase-based buttons,
 * it checks each folder separately and stops at the first missing one with its own warning, so at
 * most one message appears per click. Exceptions are caught in OnClick and logged with
 * modCommon.LogError.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Reflection;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace PTMAppPro
{
    class btnIngestClipWatershed : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("IngestClipWatershed");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true, "");
            }
        }

        private void ExecutePythonTool(string strTool)
        {
            // The workspace setting is used directly as a folder path and is not combined with
            // anything, so it must hold a full directory path.
            string exportFolder = PTMAppPro.Properties.Settings.Default.strWorkspaceName;
            if (!Directory.Exists(exportFolder))
            {
                MessageBox.Show("The workspace name not found at this location - " + exportFolder + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string strOutputLocation = PTMAppPro.Properties.Settings.Default.strProjTemplate;
            if (!Directory.Exists(strOutputLocation))
            {
                MessageBox.Show("The project template not found at this location - " + strOutputLocation + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string strToolFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx" + "\\" + strTool;


            IReadOnlyList<string> argsStats = Geoprocessing.MakeValueArray(exportFolder, strOutputLocation);

            Geoprocessing.OpenToolDialog(strToolFile, argsStats);

        }

    }
}
