/*
 * Opens the CatchmentsRUSLEcalculation tool dialog, prefilled with the processing geodatabase, the
 * selection value 1 and two output paths inside that geodatabase. It reads no data, so it runs
 * directly on the click without a QueuedTask. Any exception is logged in OnClick.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Contracts;
using System.Reflection;
using System.Windows;
using Config = PTMAppPro.Properties;
namespace PTMAppPro
{
    internal class btnCatchRUSLE : Button
    {
        protected override void OnClick()
        {
            try
            {
                ExecutePythonTool("CatchmentsRUSLEcalculation");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex);
            }

        }

        /// <summary>
        /// Returns after a warning when the Processing.gdb folder under the configured template is
        /// missing; otherwise it builds the tool path beside the add-in assembly and opens the
        /// dialog.
        /// </summary>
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

            // Both outputs are paths inside the same geodatabase, e.g.
            // ...\Proj\Processing.gdb\Sed_mass_raw for a setting ending in \Proj.
            var toolParams = Geoprocessing.MakeValueArray(
                                        strProjTemplate,
                                        1, // Uneroded/RUSLE Selection
                                        strProjTemplate + "\\Sed_mass_raw",
                                        strProjTemplate + "\\ls_factor");

            Geoprocessing.OpenToolDialog(tool, toolParams);
        }

    }
}
