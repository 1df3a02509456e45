/*
 * Opens the BenefitsAttachtoCatch tool dialog from the add-in's toolbox with two prefilled values.
 * These are the project's Processing.gdb and the table_BA_BMP_All_Catchment table inside it,
 * passed only after the geodatabase folder is confirmed to exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace PTMAppPro
{
    internal class btnBenefitsAttachCatch : Button
    {
        protected override void OnClick()
        {
            try
            {
                // The call is synchronous, so exceptions from the check or the dialog call reach
                // this catch and are logged.
                ExecutePythonTool("BenefitsAttachtoCatch");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true, "");

            }
        }

       
        private void ExecutePythonTool(string strTool)
        {
            var gdb = Properties.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // A file geodatabase is a folder, so Directory.Exists decides whether to warn and stop
            // or to continue.
            bool fGdbExists = Directory.Exists(gdb);
            if (!fGdbExists)
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + gdb + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string _toolboxPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            var _toolPath = _toolboxPath + "\\" + strTool;

            // The second value is a table path inside the same geodatabase, e.g. <project
            // folder>\Processing.gdb\table_BA_BMP_All_Catchment.
            IReadOnlyList<string> parameters2 = Geoprocessing.MakeValueArray(gdb, gdb + "\\table_BA_BMP_All_Catchment");
            Geoprocessing.OpenToolDialog(_toolPath, parameters2);


        }


 
    }
}
