/*
 * Opens the BenefitsGenerateTables tool dialog from the add-in's toolbox, prefilled with
 * Processing.gdb and two table paths inside it. After the folder check, it probes the geodatabase
 * on Pro's worker thread for the lakes_route feature class. It adds a trailing true to the
 * parameter list only when that feature class opens.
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
    internal class btnBenefitsGenBen : Button
    {
        /// <summary>
        /// OnClick returns void, so the override is async void in order to await the tool call.
        /// </summary>
        protected override async void OnClick()
        {
            try
            {
                // The returned task is awaited, so exceptions thrown inside the queued task
                // reach this catch too.
                await ExecutePythonTool("BenefitsGenerateTables");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true, "");
            }
        }

        /// <summary>
        /// The method returns early with a warning when Processing.gdb is missing. Otherwise the
        /// dialog opens from inside the queued probe.
        /// </summary>
        private async System.Threading.Tasks.Task ExecutePythonTool(string strTool)
        {
            var strProjTemplate = Properties.Settings.Default.strProjTemplate + "\\Processing.gdb";

            // A file geodatabase is a folder on disk, so Directory.Exists is the existence test.
            bool fGdbExists = Directory.Exists(strProjTemplate);
            if (!fGdbExists)
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string _toolboxPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            var _toolPath = _toolboxPath + "\\" + strTool;

            // Opening the geodatabase runs on Pro's worker thread through QueuedTask, and the
            // dialog is opened from within that work.
            await QueuedTask.Run(() =>
            {

                using (Geodatabase geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(strProjTemplate))))
                {
                    var fLakesRoute = false;
                    // Opening lakes_route is only an existence test. Any exception leaves the flag
                    // false, and the feature class is disposed right away.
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

                    IReadOnlyList<string> parameters2 ;
                    // Both branches share the first three values: the geodatabase,
                    // table_ba_bmp_all and table_ba_load_red. The found case adds true as a fourth
                    // value.
                    if (fLakesRoute)
                    {
                         parameters2 = Geoprocessing.MakeValueArray(strProjTemplate , strProjTemplate + "\\table_ba_bmp_all", strProjTemplate + "\\table_ba_load_red", true);
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);
                    }
                    else
                    {
                        // Without lakes_route, only the three shared values are sent.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, strProjTemplate + "\\table_ba_bmp_all", strProjTemplate + "\\table_ba_load_red");
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);
                    }
                }

            });
        }



    }
}
