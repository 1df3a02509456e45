/*
 * Opens the CatchmentsSummarize tool dialog with two values: the processing geodatabase and a
 * table_catchment output path inside it. The geodatabase sits under the configured project
 * template folder and must exist before the dialog opens. Any exception from that work is caught
 * in OnClick and passed to modCommon.LogError.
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
    class btnCatchSummarize : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("CatchmentsSummarize");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true, "");
            }
        }

        private void ExecutePythonTool(string strTool)
        {
            string strGDBFile = PTMAppPro.Properties.Settings.Default.strProjTemplate + "\\Processing.gdb";
            if (!Directory.Exists(strGDBFile))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strGDBFile + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string strToolFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx" + "\\" + strTool;


            // Outputs are named by appending to the geodatabase path, so a template folder P gives
            // P\Processing.gdb\table_catchment.
            IReadOnlyList<string> argsStats = Geoprocessing.MakeValueArray(strGDBFile, strGDBFile + "\\table_catchment");
            Geoprocessing.OpenToolDialog(strToolFile, argsStats);
        }
    }
}
