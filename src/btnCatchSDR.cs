/*
 * Opens the CatchmentsDrainageSDR tool dialog, prefilled with the processing geodatabase, 0.75 and
 * an overland_sdr output path in that geodatabase. No data is read, so the click runs it directly
 * without a QueuedTask. A missing Processing.gdb folder stops it with a warning, and exceptions
 * are logged in OnClick.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Contracts;
using System.Reflection;
using System.Windows;
using Config = PTMAppPro.Properties;
namespace PTMAppPro
{ 

    internal class btnCatchSDR : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("CatchmentsDrainageSDR");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex);
            }

        }

        private void ExecutePythonTool(string strTool)
        {
            string strProjTemplate = Config.Settings.Default.strProjTemplate + "\\Processing.gdb";

            if (!Directory.Exists(strProjTemplate))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            string tbxLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            string tool = tbxLocation + "\\" + strTool;

            // The output is a path inside the same geodatabase; a setting ending in \Proj gives
            // ...\Proj\Processing.gdb\overland_sdr.
            var toolParams = Geoprocessing.MakeValueArray(
                                        strProjTemplate,
                                        0.75, // SDR value
                                        strProjTemplate + "\\overland_sdr");

            Geoprocessing.OpenToolDialog(tool, toolParams);
        }

    }
}
