/*
 * Opens the RankFlow tool dialog with the processing geodatabase followed by four rank outputs
 * inside it, for Sed, TN, TP and WQI mass_fl. The geodatabase must exist under the project
 * template folder or the click ends with a warning. Any exception is logged by OnClick through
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
    class btnRankDelivered : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("RankFlow");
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


            // Each output is the geodatabase path plus a dataset name, for example
            // P\Processing.gdb\Sed_mass_fl_rank for template folder P.
            IReadOnlyList<string> argsStats = Geoprocessing.MakeValueArray(strGDBFile, strGDBFile + "\\Sed_mass_fl_rank", strGDBFile + "\\TN_mass_fl_rank", strGDBFile + "\\TP_mass_fl_rank", strGDBFile + "\\WQI_mass_fl_rank");
            Geoprocessing.OpenToolDialog(strToolFile, argsStats);
        }
    }
}
