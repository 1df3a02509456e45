/*
 * Opens the BMPsuitability tool dialog from the add-in's toolbox, prefilled with the project's
 * Processing.gdb path. It does this only after confirming that the folder is present.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Core.Data;
using System.Collections.Generic;

namespace PTMAppPro
{
    internal class btnBMPsuitability : Button
    {
        protected override void OnClick()
        {
            try
            {
                // The work runs synchronously on the click, so exceptions from the check or the
                // dialog call land in this catch and are logged.
                ExecutePythonTool("BMPsuitability");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true, "");

            }
        }

        private void ExecutePythonTool(string strTool)
        {
            //use to call gp tool
            var gdb = Properties.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // A file geodatabase is stored as a folder, so a missing folder triggers a warning and
            // the method returns before touching geoprocessing.
            bool fGdbExists = Directory.Exists(gdb);

            if (!fGdbExists)
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + gdb + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

 
            string _toolboxPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            // The tool name is appended to the add-in's own toolbox path, e.g.
            // ...\Files\Toolbox\PTMApp.atbx\BMPsuitability.
            var _toolPath = _toolboxPath + "\\" + strTool;
            IReadOnlyList<string> parameters2 = Geoprocessing.MakeValueArray(gdb);
            Geoprocessing.OpenToolDialog(_toolPath, parameters2);


        }


    }

}
