/*
 * Opens the BMPACPF tool dialog from the add-in's toolbox, prefilled with paths under the
 * configured project folder. It first checks that Processing.gdb and Base.gdb both exist there. It
 * then probes Processing.gdb on Pro's worker thread for the table_scaled_load table and the
 * lakes_route feature class. Which of the two are found decides which of four parameter lists is
 * handed to the dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace PTMAppPro
{
    internal class btnBMPacpf : Button
    {
        /// <summary>
        /// OnClick returns void, so the override must be async void to await the tool call.
        /// </summary>
        protected override async void OnClick()
        {
            try
            {
                // The returned task is awaited, so exceptions thrown inside the queued task
                // reach this catch too.
                await ExecutePythonTool("BMPACPF");
            }
            catch (Exception ex)
            {
                // A failure is passed to modCommon.LogError rather than rethrown.
                modCommon.LogError(ex, true, "");

            }
        }
   

    /// <summary>
    /// The method returns early with a warning if either geodatabase folder is missing. Otherwise
    /// the dialog opens from inside the queued probe, and the returned task completes after that.
    /// </summary>
    private async System.Threading.Tasks.Task ExecutePythonTool(string strTool)
        {
            //use to call gp tool
            var strProjTemplate = Properties.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // A file geodatabase is a folder on disk, so Directory.Exists is the existence test. A
            // missing folder ends the method before any geoprocessing call is made.
            bool fGdbExists = Directory.Exists(strProjTemplate);
            if (!fGdbExists)
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var strProjBaseTemplate = Properties.Settings.Default.strProjTemplate + "\\Base.gdb";

 
            // Base.gdb is checked too because its table_treat path is passed to the tool in every
            // branch below.
            fGdbExists = Directory.Exists(strProjBaseTemplate);
            if (!fGdbExists)
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjBaseTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The toolbox sits beside the add-in assembly, and a tool is addressed by appending
            // its name to the toolbox path, e.g. ...\Files\Toolbox\PTMApp.atbx\BMPACPF.
            string _toolboxPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            var _toolPath = _toolboxPath + "\\" + strTool;


            // Geodatabase access runs on Pro's worker thread through QueuedTask. The dialog is
            // opened from inside the same queued work.
            await QueuedTask.Run(() =>
            {

                // The connection is built from the Processing.gdb folder path as a URI and is
                // disposed once both probes and the dialog call finish.
                using (Geodatabase geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(strProjTemplate))))
                {
                    var fSLR = false;
                    // Opening the dataset serves only as an existence test. Any exception leaves
                    // the flag false, and the opened table is disposed at once.
                    try
                    {
                        using (var table = geodatabase.OpenDataset<ArcGIS.Core.Data.Table>("table_scaled_load"))
                        {
                            fSLR = true;
                        }

                    }
                    catch
                    {
                    }

                    var fLakesRoute = false;
                    // The same probe is repeated for the lakes_route feature class; a failure of
                    // any kind counts as absent.
                    try
                    {
                        using (var fc = geodatabase.OpenDataset<FeatureClass>("lakes_route"))
                        {
                            fLakesRoute = true;
                        }

                    }
                    catch
                    {
                    }

                    // The first seven values are the same in every branch: Processing.gdb, three
                    // nulls, the two fixed numbers and Base.gdb's table_treat. Only the values
                    // after those seven differ.
                    IReadOnlyList<string> parameters2;
                    if (fLakesRoute && fSLR)
                    {
                        // Both datasets found: position eight is true, nine is the scaled-load
                        // table path and ten is true.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, null, null, null, 3550, 4010, strProjBaseTemplate + "\\table_treat", true, strProjTemplate + "\\table_scaled_load", true);
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);

                    }
                    else if (fLakesRoute)
                    {
                        // Only lakes_route found: nulls hold positions eight and nine, so the
                        // final true still lands in position ten.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, null, null, null, 3550, 4010, strProjBaseTemplate + "\\table_treat", null, null, true);
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);

                    }
                    else if (fSLR)
                    {
                        // Only table_scaled_load found: the list ends after the table path, giving
                        // nine values.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, null, null, null, 3550, 4010, strProjBaseTemplate + "\\table_treat", true, strProjTemplate + "\\table_scaled_load");
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);

                    }
                    else
                    {
                        // Neither dataset found: only the seven shared values are sent.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, null, null, null, 3550, 4010, strProjBaseTemplate + "\\table_treat");
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);

                    }
                }

            });
        }



    }
}
