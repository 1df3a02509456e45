/*
 * Opens the CatchmentsTP tool dialog with the processing geodatabase, the number 0.1 and the
 * TP_mass, TP_mass_fl and TP_mass_fl_acc outputs inside that geodatabase, in that order. The
 * geodatabase must exist under the configured project template folder. Otherwise the user gets a
 * warning and nothing opens, and any thrown exception is logged by OnClick.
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
    class btnCatchTP : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("CatchmentsTP");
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


            // The values fill the dialog's parameters by position, so their order here must match
            // the tool's parameter order.
            IReadOnlyList<string> argsStats = Geoprocessing.MakeValueArray(strGDBFile, 0.1, strGDBFile + "\\TP_mass", strGDBFile + "\\TP_mass_fl", strGDBFile + "\\TP_mass_fl_acc");
            Geoprocessing.OpenToolDialog(strToolFile, argsStats);
        }
    }
}
