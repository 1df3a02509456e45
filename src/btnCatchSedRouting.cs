/*
 * Opens the CatchmentsDownstreamSedimentRouting tool dialog, prefilled with the processing
 * geodatabase, the selection 1 and three output paths. It reads no data, so the click handler
 * calls it directly with no QueuedTask. A missing Processing.gdb folder stops it with a warning,
 * and exceptions are logged in OnClick.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Contracts;
using System.Reflection;
using System.Windows;
using Config = PTMAppPro.Properties;
namespace PTMAppPro
{ 

    internal class btnCatchSedRouting : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("CatchmentsDownstreamSedimentRouting");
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

            if (!Directory.Exists(strProjTemplate))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            string tbxLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            string tool = tbxLocation + "\\" + strTool;

            // Sed_mass, Sed_mass_fl and Sed_mass_fl_acc are paths inside the same Processing.gdb,
            // e.g. ...\Proj\Processing.gdb\Sed_mass.
            var toolParams = Geoprocessing.MakeValueArray(
                                        strProjTemplate,
                                        1, // Uneroded/RUSLE Selection
                                        strProjTemplate + "\\Sed_mass",
                                        strProjTemplate + "\\Sed_mass_fl",
                                        strProjTemplate + "\\Sed_mass_fl_acc");

            Geoprocessing.OpenToolDialog(tool, toolParams);
        }

    }
}
