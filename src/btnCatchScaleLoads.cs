/*
 * Opens the CatchmentsScaledLoads tool dialog, with a catchment type chosen according to which
 * catchment feature classes exist in the processing geodatabase. The click handler awaits
 * ExecutePythonTool, which checks the Processing.gdb folder, then on the QueuedTask probes
 * p_res_catchment and adj_catchment by opening them. Every branch passes the workspace, "Model",
 * the chosen type, null and the table_scaled_load output. Only the case where p_res_catchment
 * exists on its own yields "Priority Resource Catchments"; every other case yields "Adjoint
 * Catchments".
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Reflection;
using System.Windows;
using Config = PTMAppPro.Properties;
namespace PTMAppPro
{

    internal class btnCatchScaleLoads : Button
    {
        /// <summary>
        /// async void lets the QueuedTask work be awaited, so its exceptions reach this catch.
        /// </summary>
        protected override async void OnClick()
        {
            try
            {
                await ExecutePythonTool("CatchmentsScaledLoads");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex);
            }

        }

        private async Task ExecutePythonTool(string strTool)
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

            // Dataset probing must run on the ArcGIS Pro worker thread from QueuedTask.Run.
            await QueuedTask.Run(() =>
            {
                var fgdbPathOut = new FileGeodatabaseConnectionPath(new Uri(strProjTemplate));
                using (Geodatabase geodatabase = new Geodatabase(fgdbPathOut))
                {
                    bool p_res_catchment_bool = false;
                    bool adj_catchment_bool = false;

                    try
                    {
                        // Opened only to test existence; a throw skips the assignment and leaves
                        // the flag false.
                        using (FeatureClass featureClass = geodatabase.OpenDataset<FeatureClass>("p_res_catchment"))
                        {
                        }
                        p_res_catchment_bool = true;
                    }
                    catch
                    {
                    }

                    try
                    {
                        using (FeatureClass featureClass = geodatabase.OpenDataset<FeatureClass>("adj_catchment"))
                        {
                        }
                        adj_catchment_bool = true;
                    }
                    catch
                    {
                    }

                    IReadOnlyList<string> toolParams;

                    // With both feature classes present, the type passed is still "Adjoint
                    // Catchments".
                    if (p_res_catchment_bool && adj_catchment_bool)
                    {
                        // Order: workspace, "Model", catchment type, null, then the
                        // table_scaled_load output in the same geodatabase.
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            "Model",
                            "Adjoint Catchments",
                            null,
                            strProjTemplate + "\\table_scaled_load");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else if (p_res_catchment_bool)
                    {
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            "Model",
                            "Priority Resource Catchments",
                            null,
                            strProjTemplate + "\\table_scaled_load");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else if (adj_catchment_bool)
                    {
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            "Model",
                            "Adjoint Catchments",
                            null,
                            strProjTemplate + "\\table_scaled_load");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else
                    {
                        toolParams = Geoprocessing.MakeValueArray(
                        strProjTemplate,
                            "Model",
                            "Adjoint Catchments",
                            null,
                            strProjTemplate + "\\table_scaled_load");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                }
            });
        }

    }
}
