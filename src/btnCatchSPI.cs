/*
 * Opens the CatchmentsSPICalculator tool dialog from the add-in's PTMApp.atbx toolbox, prefilled
 * with the processing geodatabase, the value 124 and an spi output inside that geodatabase.
 * OnClick calls ExecutePythonTool and hands any exception to modCommon.LogError, so a failure
 * never escapes the button click.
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
    class btnCatchSPI : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("CatchmentsSPICalculator");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true, "");
            }
        }

        private void ExecutePythonTool(string strTool)
        {
            string strGDBFile = PTMAppPro.Properties.Settings.Default.strProjTemplate + "\\Processing.gdb";
            // A file geodatabase is a folder, so a missing folder shows a warning and returns
            // before any tool path or dialog is built.
            if (!Directory.Exists(strGDBFile))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strGDBFile + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string strToolFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx" + "\\" + strTool;


            IReadOnlyList<string> argsStats = Geoprocessing.MakeValueArray(strGDBFile, 124, strGDBFile + "\\spi");
            Geoprocessing.OpenToolDialog(strToolFile, argsStats);
        }
    }
}
