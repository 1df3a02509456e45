/*
 * Opens the BenefitsReductionEfficiency tool dialog from the add-in's toolbox after checking that
 * both Processing.gdb and Base.gdb exist under the configured project folder. The dialog is
 * prefilled with Processing.gdb and the table_treat table in Base.gdb.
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
    internal class btnBenefitsReductEff : Button
    {
        protected override void OnClick()
        {
            try
            {
                // The call is synchronous, so exceptions from either check or the dialog call
                // reach this catch and are logged.
                ExecutePythonTool("BenefitsReductionEfficiency");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true, "");

            }
        }


        private void ExecutePythonTool(string strTool)
        {
            var strProjTemplate = Properties.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // A file geodatabase is a folder, so each Directory.Exists check stops the method with
            // a warning when its folder is missing.
            bool fGdbExists = Directory.Exists(strProjTemplate);
            if (!fGdbExists)
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var strProjBaseTemplate = Properties.Settings.Default.strProjTemplate + "\\Base.gdb";


            // Base.gdb must also exist because its table_treat path is the second value passed to
            // the tool.
            fGdbExists = Directory.Exists(strProjBaseTemplate);
            if (!fGdbExists)
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjBaseTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string _toolboxPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            var _toolPath = _toolboxPath + "\\" + strTool;

            // Example values: <project folder>\Processing.gdb and <project
            // folder>\Base.gdb\table_treat.
            IReadOnlyList<string> parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, strProjBaseTemplate + "\\table_treat");
            Geoprocessing.OpenToolDialog(_toolPath, parameters2);
        }



    }
}
