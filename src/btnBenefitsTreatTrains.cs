/*
 * Opens the BenefitsTreatmentTrains tool dialog from the add-in's toolbox, prefilled with
 * Processing.gdb and two table paths inside it. After the folder check, it probes the geodatabase
 * on Pro's worker thread for the table_scaled_load table and the lakes_route feature class. The
 * two results set the fifth and sixth parameters, giving four possible lists.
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
    internal class btnBenefitsTreatTrains : Button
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
                await ExecutePythonTool("BenefitsTreatmentTrains");
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true, "");

            }
        }


        /// <summary>
        /// The method returns early with a warning if Processing.gdb is missing. Otherwise the
        /// dialog opens inside the queued probe.
        /// </summary>
        private async System.Threading.Tasks.Task ExecutePythonTool(string strTool)
        {
            var strProjTemplate = Properties.Settings.Default.strProjTemplate + "\\Processing.gdb";

            bool fGdbExists = Directory.Exists(strProjTemplate);
            if (!fGdbExists)
            {
                MessageBox.Show("The processing geodatabase was not found at this location - " + strProjTemplate + "  Please verify your settings.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            string _toolboxPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Files\\Toolbox\\PTMApp.atbx";
            var _toolPath = _toolboxPath + "\\" + strTool;


            // Geodatabase access runs on Pro's worker thread via QueuedTask, and the dialog call
            // is made from inside the same work.
            await QueuedTask.Run(() =>
            {

                using (Geodatabase geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(strProjTemplate))))
                {
                    var fSLR = false;
                    // Opening the table is only an existence test. Any exception leaves the flag
                    // false, and the table is disposed immediately.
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
                    // The same test is applied to lakes_route; a failure of any kind counts as
                    // absent.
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

                    // The first four values are shared by every branch: the geodatabase, a null,
                    // table_treat_train_catch and table_treat_train_p_res. Position five follows
                    // the scaled-load flag and position six follows the lakes_route flag.
                    IReadOnlyList<string> parameters2;
                    if (fLakesRoute && fSLR)
                    {
                        // Both datasets found: positions five and six are both true.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, null, strProjTemplate + "\\table_treat_train_catch", strProjTemplate + "\\table_treat_train_p_res", true, true) ;
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);

                    }
                    else if (fLakesRoute )
                    {
                        // Only lakes_route found: a null holds position five so that true lands in
                        // position six.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, null, strProjTemplate + "\\table_treat_train_catch", strProjTemplate + "\\table_treat_train_p_res", null, true);
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);

 
                    }
                    else if (fSLR )
                    {
                        // Only table_scaled_load found: position five is true and position six is
                        // null.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, null, strProjTemplate + "\\table_treat_train_catch", strProjTemplate + "\\table_treat_train_p_res", true, null);
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);
                    }
                    else 
                    {

                        // Neither dataset found: only the four shared values are sent.
                        parameters2 = Geoprocessing.MakeValueArray(strProjTemplate, null, strProjTemplate + "\\table_treat_train_catch", strProjTemplate + "\\table_treat_train_p_res");
                        Geoprocessing.OpenToolDialog(_toolPath, parameters2);                    }
                }

            });

        }
    }
}
