/*
 * Opens the Catchmentsbuildlakes tool dialog, prefilled with the processing geodatabase, true and
 * a lakes_route output path, plus four coefficients when they can be read. The click handler
 * awaits ExecutePythonTool and logs anything it throws. ExecutePythonTool checks the geodatabase
 * folder, then does all geodatabase work inside QueuedTask.Run. TableExists decides whether
 * coefficient reading is tried, and the first row matching qryid = 1 supplies sctc, cdcTP, cdcTN
 * and msd. A failure while reading falls back to the three-value dialog, so a missing or
 * unreadable coefficient row does not stop the dialog from opening.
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
    //Run the Build Lakes Layers geoprocessing tool
    internal class btnCatchBuildLakes : Button
    {
        /// <summary>
        /// async void lets the QueuedTask work be awaited, so exceptions raised there reach this
        /// catch, such as a geodatabase that cannot be opened.
        /// </summary>
        protected override async void OnClick()
        {
            try
            {
                await ExecutePythonTool("Catchmentsbuildlakes");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex);
            }

        }
        private async Task ExecutePythonTool(string strTool)
        {

            // The file geodatabase is a folder named Processing.gdb under the configured project
            // template folder; a setting ending in \Proj gives ...\Proj\Processing.gdb.
            string strProjTemplate = Config.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // A file geodatabase is a directory on disk, so Directory.Exists serves as the
            // existence test; if it fails, the user is warned and no dialog opens.
            if (!Directory.Exists(strProjTemplate))
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            // The toolbox is looked up beside the add-in assembly, in Files\Toolbox, and the tool
            // is addressed as a path inside it, e.g. ...\PTMApp.atbx\Catchmentsbuildlakes.
            string tbxLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            string tool = tbxLocation + "\\" + strTool;

            // Opening the geodatabase and reading rows must run on the ArcGIS Pro worker thread
            // that QueuedTask.Run provides.
            await QueuedTask.Run(() =>
            {
                // new Uri needs an absolute path here; a relative setting makes the constructor
                // throw, and that exception ends in the OnClick catch.
                var fgdbPathOut = new FileGeodatabaseConnectionPath(new Uri(strProjTemplate));
                using (Geodatabase geodatabase = new Geodatabase(fgdbPathOut))
                {
                    IReadOnlyList<string> toolParams;
                    // Without the coefficient table, the dialog gets the workspace, true and the
                    // lakes_route output, as when the coefficients cannot be read.
                    if (!TableExists(geodatabase, "table_metadata_coefficient"))
                    {
                        toolParams = Geoprocessing.MakeValueArray(
                             strProjTemplate,
                             true,
                             strProjTemplate + "\\lakes_route");

                        Geoprocessing.OpenToolDialog(tool, toolParams);
                    }
                    else
                    {
                        // Set only after a coefficient row was read without throwing; it chooses
                        // between the seven-value and the three-value dialog.
                        bool successful_await = false;
                        // These zero defaults never reach the dialog, because successful_await is
                        // true only after the loop has assigned all four.
                        double sctc = 0;
                        double cdcTP = 0;
                        double cdcTN = 0;
                        double msd = 0;

                        try
                        {
                            using (Table tableCoefficient = geodatabase.OpenDataset<Table>("table_metadata_coefficient"))
                            {
                                List<Row> rowList = new List<Row>();

                                // Only rows with qryid = 1 are read; if several match, only the
                                // first one the cursor returns is used.
                                QueryFilter queryFilterCoefficient = new QueryFilter
                                {
                                    WhereClause = "qryid = 1"
                                };

                                // Recycling is false, so each Current row is a separate object
                                // that stays valid after MoveNext, which is what allows collecting
                                // the rows in rowList.
                                using (RowCursor rowCursor = tableCoefficient.Search(queryFilterCoefficient, false))
                                {
                                    while (rowCursor.MoveNext())
                                    {
                                        rowList.Add(rowCursor.Current);
                                    }
                                }

                                // First throws on an empty list, so a table with no qryid = 1 row
                                // lands in the empty catch and the three-value dialog.
                                Row row = rowList.First();
                                int field_SCTC = row.FindField("sctc");
                                int field_CDCTP = row.FindField("cdcTP");
                                int field_CDCTN = row.FindField("cdcTN");
                                int field_MSD = row.FindField("msd");

                    
                                foreach (Row row00 in rowList)
                                {
                                    // Each cast needs the field to hold a boxed double; a null or
                                    // an integer value makes the unboxing throw, which also leads
                                    // to the three-value dialog.
                                    sctc = (double)row00[field_SCTC];
                                    cdcTP = (double)row00[field_CDCTP];
                                    cdcTN = (double)row00[field_CDCTN];
                                    msd = (double)row00[field_MSD];


                                    // The break stops after the first row, so the values come from
                                    // the same row that First returned.
                                    break;
                                }
                                rowList.ForEach(r => r.Dispose());

                                successful_await = true;
                            }
                        }
                        catch
                        {
                        }

                        if (successful_await)
                        {
                            // Seven values: the three shared ones, then sctc, cdcTP, cdcTN and msd
                            // in that order.
                            toolParams = Geoprocessing.MakeValueArray(
                                strProjTemplate,
                                true,
                                strProjTemplate + "\\lakes_route",
                                sctc, cdcTP, cdcTN, msd);

                            Geoprocessing.OpenToolDialog(tool, toolParams);

                        }

                        else
                        {
                            // Same three values as the branch for a missing table, used when
                            // reading the coefficient row failed.
                            toolParams = Geoprocessing.MakeValueArray(
                            strProjTemplate,
                            true,
                            strProjTemplate + "\\lakes_route");

                            Geoprocessing.OpenToolDialog(tool, toolParams);

                        }
                    }
                }
            });
        }
        /// <summary>
        /// Probes for the named dataset by requesting its TableDefinition and disposing it at once;
        /// any exception, not only a missing name, is reported as false.
        /// </summary>
        public static bool TableExists(Geodatabase geodatabase, string featureClassName)
        {
            try
            {
                geodatabase.GetDefinition<TableDefinition>(featureClassName).Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
