/*
 * Opens the CatchmentsChannelrouting tool dialog, prefilled according to which catchment feature
 * classes exist in the processing geodatabase. The click handler awaits ExecutePythonTool and logs
 * its exceptions. ExecutePythonTool checks the geodatabase folder, then on the QueuedTask probes
 * p_res_catchment and adj_catchment by opening and closing them. The two results set the first
 * dialog value to "All", "Priority Resource Catchments" or "Adjoint Catchments". The workspace,
 * the four numeric values and the four table paths are the same in every branch.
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

    internal class btnCatchChannelRouting : Button
    {
        /// <summary>
        /// Awaiting inside async void sends exceptions from the QueuedTask work, such as a
        /// geodatabase that will not open, to this catch.
        /// </summary>
        protected override async void OnClick()
        {
            try
            {
                await ExecutePythonTool("CatchmentsChannelrouting");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex);
            }

        }
        
        private async Task ExecutePythonTool(string strTool)
        {

            // Builds the Processing.gdb folder path under the configured project template folder;
            // a setting ending in \Proj yields ...\Proj\Processing.gdb.
            string strProjTemplate = Config.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // A file geodatabase is a folder, so if the folder is missing the user is warned and
            // the method returns without opening a dialog.
            if (!Directory.Exists(strProjTemplate))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            // The tool is addressed as a path inside PTMApp.atbx, which sits in Files\Toolbox
            // beside the add-in assembly.
            string tbxLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            string tool = tbxLocation + "\\" + strTool;

            // Geodatabase access has to run on the ArcGIS Pro worker thread supplied by
            // QueuedTask.Run.
            await QueuedTask.Run(() =>
            {
                var fgdbPathOut = new FileGeodatabaseConnectionPath(new Uri(strProjTemplate));
                using (Geodatabase geodatabase = new Geodatabase(fgdbPathOut))
                {
                    // These flags record whether each feature class opened; they start false, so
                    // any failure leaves them false.
                    bool p_res_catchment_bool = false;
                    bool adj_catchment_bool = false;

                    try
                    {
                        // The dataset is opened only to test that it exists as a feature class and
                        // is closed at once; if OpenDataset throws, the assignment below is
                        // skipped and the empty catch leaves the flag false.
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
                        // An independent probe, so a missing p_res_catchment does not affect this
                        // flag.
                        using (FeatureClass featureClass = geodatabase.OpenDataset<FeatureClass>("adj_catchment"))
                        {
                        }
                        adj_catchment_bool = true;
                    }
                    catch
                    {
                    }

                    IReadOnlyList<string> toolParams;

                    // With both feature classes present, the selection is "All".
                    if (p_res_catchment_bool && adj_catchment_bool)
                    {
                        // Values in order: the selection, the workspace, the numbers 0.2, 0.4, 0.4
                        // and 0.1, then the priority resource and adjoint catchment table and
                        // route-table outputs.
                        toolParams = Geoprocessing.MakeValueArray(
                            "All",
                            strProjTemplate,
                            0.2,
                            0.4,
                            0.4,
                            0.1,
                            strProjTemplate + "\\table_p_res_catchment",
                            strProjTemplate + "\\table_p_res_catchment_route",
                            strProjTemplate + "\\table_adj_catchment",
                            strProjTemplate + "\\table_adj_catchment_route");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else if (p_res_catchment_bool)
                    {
                        toolParams = Geoprocessing.MakeValueArray(
                            "Priority Resource Catchments",
                            strProjTemplate,
                            0.2,
                            0.4,
                            0.4,
                            0.1,
                            strProjTemplate + "\\table_p_res_catchment",
                            strProjTemplate + "\\table_p_res_catchment_route",
                            strProjTemplate + "\\table_adj_catchment",
                            strProjTemplate + "\\table_adj_catchment_route");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else if (adj_catchment_bool)
                    {
                        toolParams = Geoprocessing.MakeValueArray(
                            "Adjoint Catchments",
                            strProjTemplate,
                            0.2,
                            0.4,
                            0.4,
                            0.1,
                            strProjTemplate + "\\table_p_res_catchment",
                            strProjTemplate + "\\table_p_res_catchment_route",
                            strProjTemplate + "\\table_adj_catchment",
                            strProjTemplate + "\\table_adj_catchment_route");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else
                    {
                        // Neither feature class opened; the dialog still opens, with "All" and the
                        // same values.
                        toolParams = Geoprocessing.MakeValueArray(
                            "All",
                            strProjTemplate,
                            0.2,
                            0.4,
                            0.4,
                            0.1,
                            strProjTemplate + "\\table_p_res_catchment",
                            strProjTemplate + "\\table_p_res_catchment_route",
                            strProjTemplate + "\\table_adj_catchment",
                            strProjTemplate + "\\table_adj_catchment_route");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }





                }
            });
        }

    }
}
