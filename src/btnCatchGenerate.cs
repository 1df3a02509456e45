/*
 * Opens the CatchmentsGenCatch tool dialog, with its catchment selection set according to which
 * catchment feature classes already exist in the processing geodatabase. The click handler awaits
 * ExecutePythonTool, which checks the Processing.gdb folder, builds the tool path, then on the
 * QueuedTask tries to open p_res_catchment and adj_catchment. The two flags choose the third
 * dialog value. Every branch passes the workspace, true, 0 and the same five output paths.
 * Exceptions that escape go to the logger in OnClick.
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

    internal class btnCatchGenerate : Button
    {
        /// <summary>
        /// async void lets the QueuedTask work be awaited, so a failure inside it, such as a
        /// geodatabase that cannot be opened, is caught here.
        /// </summary>
        protected override async void OnClick()
        {
            try
            {
                await ExecutePythonTool("CatchmentsGenCatch");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex);
            }

        }

        private async Task ExecutePythonTool(string strTool)
        {

            // A project template setting ending in \Proj gives ...\Proj\Processing.gdb.
            string strProjTemplate = Config.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // Directory.Exists is the geodatabase test because a file geodatabase is a folder; if
            // it fails, the user is warned and nothing else runs.
            if (!Directory.Exists(strProjTemplate))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            // The tool path is the toolbox in Files\Toolbox beside the add-in assembly plus the
            // tool name, e.g. ...\PTMApp.atbx\CatchmentsGenCatch.
            string tbxLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            string tool = tbxLocation + "\\" + strTool;

            // Opening the geodatabase and its datasets is done on the worker thread that
            // QueuedTask.Run provides.
            await QueuedTask.Run(() =>
            {
                var fgdbPathOut = new FileGeodatabaseConnectionPath(new Uri(strProjTemplate));
                using (Geodatabase geodatabase = new Geodatabase(fgdbPathOut))
                {
                    bool p_res_catchment_bool = false;
                    bool adj_catchment_bool = false;

                    try
                    {
                        // Opened and closed only to test existence; if OpenDataset throws, the
                        // flag assignment is skipped and the empty catch keeps it false.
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
                        // The same probe for adj_catchment, independent of the first, so one
                        // missing feature class does not change the other flag.
                        using (FeatureClass featureClass = geodatabase.OpenDataset<FeatureClass>("adj_catchment"))
                        {
                        }
                        adj_catchment_bool = true;
                    }
                    catch
                    {
                    }

                    IReadOnlyList<string> toolParams;

                    // Both present selects "All"; only one present selects that type; neither
                    // present also selects "All".
                    if (p_res_catchment_bool && adj_catchment_bool)
                    {
                        // Values in order: workspace, true, the selection, 0, then the outputs
                        // p_res_snap, catchment, pp_catchment, adj_catchment and p_res_catchment.
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            true,
                            "All",
                            0,
                            strProjTemplate + "\\p_res_snap",
                            strProjTemplate + "\\catchment",
                            strProjTemplate + "\\pp_catchment",
                            strProjTemplate + "\\adj_catchment",
                            strProjTemplate + "\\p_res_catchment");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else if (p_res_catchment_bool)
                    {
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            true,
                            "Priority Resource Catchments",
                            0,
                            strProjTemplate + "\\p_res_snap",
                            strProjTemplate + "\\catchment",
                            strProjTemplate + "\\pp_catchment",
                            strProjTemplate + "\\adj_catchment",
                            strProjTemplate + "\\p_res_catchment");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else if (adj_catchment_bool)
                    {
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            true,
                            "Adjoint Catchments",
                            0,
                            strProjTemplate + "\\p_res_snap",
                            strProjTemplate + "\\catchment",
                            strProjTemplate + "\\pp_catchment",
                            strProjTemplate + "\\adj_catchment",
                            strProjTemplate + "\\p_res_catchment");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else
                    {
                        // Neither feature class opened, so "All" is used.
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            true,
                            "All",
                            0,
                            strProjTemplate + "\\p_res_snap",
                            strProjTemplate + "\\catchment",
                            strProjTemplate + "\\pp_catchment",
                            strProjTemplate + "\\adj_catchment",
                            strProjTemplate + "\\p_res_catchment");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                }
            });
        }

    }
}
