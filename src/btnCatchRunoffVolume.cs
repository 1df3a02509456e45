/*
 * Opens the CatchmentsRunoff tool dialog, prefilled with the processing geodatabase and six output
 * paths inside it. The click calls ExecutePythonTool directly; that method checks for the
 * Processing.gdb folder, builds the tool path beside the add-in assembly and opens the dialog. It
 * reads no data, so no QueuedTask is used, and exceptions are logged by OnClick.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Contracts;
using System.Reflection;
using System.Windows;
using Config = PTMAppPro.Properties;
namespace PTMAppPro
{

    // Calculate runoff volume

    internal class btnCatchRunoffVolume : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("CatchmentsRunoff");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex);
            }

        }

        private void ExecutePythonTool(string strTool)
        {
            // A setting ending in \Proj gives ...\Proj\Processing.gdb.
            string strProjTemplate = Config.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // A file geodatabase is a folder, so if it is absent the method stops here with a
            // warning.
            if (!Directory.Exists(strProjTemplate))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            string tbxLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            string tool = tbxLocation + "\\" + strTool;

            // Seven values: the workspace, then the 2-year and 10-year outputs for RO_vol, PeakQ
            // and runoff_depth, in that order.
            var toolParams = Geoprocessing.MakeValueArray(
                                        strProjTemplate,
                                        strProjTemplate + "\\RO_vol_2yr",
                                        strProjTemplate + "\\RO_vol_10yr",
                                        strProjTemplate + "\\PeakQ_2yr",
                                        strProjTemplate + "\\PeakQ_10yr",
                                        strProjTemplate + "\\runoff_depth_2",
                                        strProjTemplate + "\\runoff_depth_10");

            Geoprocessing.OpenToolDialog(tool, toolParams);
        }

    }
}
