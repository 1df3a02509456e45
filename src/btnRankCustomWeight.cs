/*
 * Opens the RankWeighting tool dialog with only the processing geodatabase prefilled. OnClick runs
 * ExecutePythonTool inside a try block so any exception goes to modCommon.LogError.
 * ExecutePythonTool first confirms the geodatabase folder exists under the project template
 * setting, warning and returning if not, then points at the RankWeighting tool in the add-in's
 * PTMApp.atbx toolbox.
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
    class btnRankCustomWeight : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("RankWeighting");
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

            // The toolbox is looked up relative to the executing assembly's folder, so the
            // Files\Toolbox folder must be deployed next to the add-in assembly.
            string strToolFile = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx" + "\\" + strTool;

            IReadOnlyList<string> argsStats = Geoprocessing.MakeValueArray(strGDBFile);
            Geoprocessing.OpenToolDialog(strToolFile, argsStats);
        }
    }

}
