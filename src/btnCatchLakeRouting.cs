/*
 * Opens the Lakerouting tool dialog, and passes extra values only when table_scaled_load is in the
 * processing geodatabase. The click handler awaits ExecutePythonTool, which checks the geodatabase
 * folder, then on the QueuedTask probes the table and picks one of two value lists. Its exceptions
 * are logged in OnClick.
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

    internal class btnCatchLakeRouting : Button
    {
        protected override async void OnClick()
        {
            try
            {
                await ExecutePythonTool("Lakerouting");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex);
            }

        }
        private async Task ExecutePythonTool(string strTool)
        {

            // A setting ending in \Proj gives ...\Proj\Processing.gdb, a folder whose existence is
            // checked next.
            string strProjTemplate = Config.Settings.Default.strProjTemplate + "\\Processing.gdb";

            if (!Directory.Exists(strProjTemplate))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            string tbxLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            string tool = tbxLocation + "\\" + strTool;

            // Table access runs on the ArcGIS Pro worker thread from QueuedTask.Run.
            await QueuedTask.Run(() =>
            {
                var fgdbPathOut = new FileGeodatabaseConnectionPath(new Uri(strProjTemplate));
                using (Geodatabase geodatabase = new Geodatabase(fgdbPathOut))
                {
                    bool table_scaled_load = false;
                    try
                    {
                        // Opened only to prove the table exists; a throw skips the flag assignment
                        // and the empty catch leaves the flag false.
                        using (Table table = geodatabase.OpenDataset<Table>("table_scaled_load"))
                        {
                        }
                        table_scaled_load = true;
                    }
                    catch
                    {
                    }

                    IReadOnlyList<string> toolParams;

                    if (table_scaled_load)
                    {
                        // With the table present, the dialog gets the workspace, 0 and true.
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            0,
                            true);

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else
                    {
                        // Without the table, only the workspace is preset and no other parameter
                        // is filled.
                        toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate);

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    
                }
            });
        }


    }
}
