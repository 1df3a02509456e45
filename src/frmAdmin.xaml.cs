/*
 * Lets the user view and change the two folder paths kept in the user settings strWorkspaceName
 * and strProjTemplate. On load it checks that a Files folder beside the add-in assembly can be
 * read, fills both text boxes from settings, then resets the change flag and the OK and Apply
 * buttons. Any text edit sets _changesMade and enables OK and Apply. OK, Apply and closing with
 * pending edits each re-run ValidateForm and ask for confirmation when a path does not exist. They
 * then call SaveSettings, which writes the settings and hides the geoprocessing toolboxes pane.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Forms = System.Windows.Forms;
using System.Reflection;
using ArcGIS.Desktop.Framework;

namespace PTMAppPro
{
    public partial class frmAdmin : Window
    {
        public frmAdmin()
        {
            InitializeComponent();
        }
 
        /// <summary>
        /// Set by the text-changed handlers and cleared by SaveSettings; while true, closing the
        /// window offers to save.
        /// </summary>
        private bool _changesMade;
        /// <summary>
        /// Set by ValidateForm when a path does not exist; OK, Apply and closing clear it first so
        /// it reflects only the check they start.
        /// </summary>
        private bool _invalidFound = false;
        /// <summary>
        /// Set once Apply saves and never cleared in this class, so any later save, from OK or
        /// closing, also takes SaveSettings' Apply branch.
        /// </summary>
        private bool _blnApply;
        /// <summary>
        /// ValidateForm does nothing while this is false, so no error indicators appear before the
        /// Loaded handler has filled the text boxes.
        /// </summary>
        private bool _blnLoaded;

        private void frmAdmin_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Check access to the Files directory
                try
                {
                    string strFilepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Files";
                    if (Directory.Exists(strFilepath))
                    {
                        // The result is discarded: listing the folder tree only serves to throw
                        // when it cannot be read, which the catch turns into a message and a close
                        // request. If the folder does not exist, the check is skipped.
                        Directory.GetFiles(strFilepath, "*ProfileHandler.cs", SearchOption.AllDirectories);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Access to the directory is denied! Please contact your administrator to allow access to the following path:" + System.Environment.NewLine + System.Environment.NewLine +
                                     Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Files",
                                    "PTMApp Toolbar", MessageBoxButton.OK);
                    // Close form
                    this.Close();
                }

                LoadGeneralSettings();

                // Default to no work
                _changesMade = false;
                // Only the text-changed handlers turn these buttons back on.
                btnOK.IsEnabled = false;
                btnApply.IsEnabled = false;

                // Set before the first check so missing paths are marked red as soon as the window
                // opens, including empty ones, because Directory.Exists returns false for an empty
                // string.
                _blnLoaded = true;
                ValidateForm();
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }

        private void frmAdmin_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Without pending changes the window closes with no prompt; SaveSettings clears
                // this flag, so the Close after OK's save does not ask again.
                if (_changesMade)
                {
                    // Save setting
                    if (MessageBox.Show(
                            "Do you want to save your changes before exiting?",
                            "PTMApp Toolbar", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        // Answering No lets the window close and drops the edits.
                        return;
                    }
                    _invalidFound = false;
                    ValidateForm();
                    if (_invalidFound)
                    {
                        if (MessageBoxResult.No == MessageBox.Show(
                                    "Some of the settings may be invalid.  Are you sure you want to save?", "PTMApp Toolbar",
                                    MessageBoxButton.YesNo))
                        {
                            // Cancelling the close keeps the dialog open so the user can correct
                            // the paths.
                            e.Cancel = true;
                            return;
                        }
                    }
                    // Else save
                    SaveSettings();
                }
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }

        /// <summary>
        /// Save the settings and close the dialog
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Check before exiting and saving.
                _invalidFound = false;
                ValidateForm();
                if (_invalidFound)
                {
                    if (MessageBoxResult.No == MessageBox.Show(
                    "Some of the settings may be invalid.  Are you sure you want to save?", "PTMApp Toolbar",
                    MessageBoxButton.YesNo))
                    {
                        return;
                    }
                }
                // SaveSettings runs before Close and clears _changesMade, which keeps
                // frmAdmin_Closing from asking a second time.
                SaveSettings();
                this.Close();
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Check before exiting and saving.
                _invalidFound = false;
                ValidateForm();
                if (_invalidFound)
                {
                    if (MessageBoxResult.No == MessageBox.Show(
                        "Some of the settings may be invalid. Are you sure you want to save?", "PTMApp Toolbar",
                        MessageBoxButton.YesNo))
                    {
                        return;
                    }
                }
                // Marks this save as an Apply so SaveSettings leaves OK enabled and the dialog
                // stays open.
                _blnApply = true;
                SaveSettings();
            }

            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }

        /// <summary>
        /// Close the dialog without saving
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Close raises frmAdmin_Closing, so if edits are pending the user is still asked
            // whether to save them.
            try
            {this.Close();}

            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }

        private void btnWorkspaceLocation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Forms.FolderBrowserDialog dlg = new Forms.FolderBrowserDialog();
                dlg.Description = "Select the Base.gdb for your project ...";
                dlg.RootFolder = System.Environment.SpecialFolder.Desktop;

                // The browser starts at the entered path when there is one; otherwise it opens at
                // the desktop root.
                if (txtMNWorkspace.Text != "")
                { dlg.SelectedPath = txtMNWorkspace.Text; }

                // The dialog result is not checked. After Cancel, SelectedPath still holds its
                // starting value, so the text box keeps its path or stays empty.
                dlg.ShowDialog();
                txtMNWorkspace.Text = dlg.SelectedPath;
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }

        private void btnClipWorkspace_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Forms.FolderBrowserDialog dlg = new Forms.FolderBrowserDialog();
                dlg.Description = "Select the Output folder location ...";
                dlg.RootFolder = System.Environment.SpecialFolder.Desktop;

                if (txtClipWorkspace.Text != "")
                { dlg.SelectedPath = txtClipWorkspace.Text; }

                // As with the workspace browser, the text box is set from SelectedPath whether or
                // not the user confirmed.
                dlg.ShowDialog();
                txtClipWorkspace.Text = dlg.SelectedPath;
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }

        #region Support methods
        private void LoadGeneralSettings()
        {
            // The workspace value is tested untrimmed, so a value of only spaces takes the else
            // branch, where Trim still leaves the box empty; the template value is trimmed before
            // its test.
            if (Properties.Settings.Default.strWorkspaceName == "")
            {
                txtMNWorkspace.Text = "";
            }
            else
            {
                txtMNWorkspace.Text = Properties.Settings.Default.strWorkspaceName.Trim();
            }
            if (Properties.Settings.Default.strProjTemplate.Trim() == "")
            {
                txtClipWorkspace.Text = "";
            }
            else
            {
                txtClipWorkspace.Text = Properties.Settings.Default.strProjTemplate.Trim();
            }
        }

        private void SaveSettings()
        {
            // Both values are trimmed before saving, so a path typed with leading or trailing
            // spaces is stored without them.
            Properties.Settings.Default.strWorkspaceName = txtMNWorkspace.Text.Trim();
            Properties.Settings.Default.strProjTemplate = txtClipWorkspace.Text.Trim();
            Properties.Settings.Default.Save();

            MessageBox.Show("Your settings have been saved.", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Information);

            // After Apply only Apply is disabled, so OK can still close the dialog; otherwise both
            // are disabled because nothing is left to save.
            if (_blnApply)
            {
                _changesMade = false;
                btnApply.IsEnabled = false;
            }
            else
            {
                _changesMade = false;
                btnOK.IsEnabled = false;
                btnApply.IsEnabled = false;
            }

            // Hide the geoprocessing toolboxes pane
            // The toolboxes pane is looked up by its framework ID and hidden after every save.
            FrameworkApplication.DockPaneManager.Find("esri_geoprocessing_toolBoxes").Hide();
        }


        /// <summary>
        /// Flag paths that do not exist.
        /// Hide/show the error icon/messages as needed
        /// </summary>
        private void ValidateForm()
        {
            // Each path must name an existing directory; an empty text box fails because
            // Directory.Exists returns false for it.
            if (_blnLoaded)
            {
                if ((Directory.Exists(txtMNWorkspace.Text) == false))
                {
                    _invalidFound = true;
                    txtMNWorkspace.BorderBrush = Brushes.Red;
                    grdMNError.Visibility = Visibility.Visible;
                    grdMNErrorTxt.Visibility = Visibility.Visible;
                }
                else if (_invalidFound == true)
                {
                    // The reset happens only while _invalidFound is already true. After an earlier
                    // failure the flag stays set, so a text edit that makes the path exist turns
                    // it black again. Right after OK or Apply clear the flag, a valid workspace
                    // path leaves its indicators as they were.
                    txtMNWorkspace.BorderBrush = Brushes.Black;
                    grdMNError.Visibility = Visibility.Hidden;
                    grdMNErrorTxt.Visibility = Visibility.Hidden;
                }

                // The second path is checked on its own, so both fields can be flagged in one
                // pass; a failure here also sets _invalidFound, which the callers read afterwards.
                if ((Directory.Exists(txtClipWorkspace.Text) == false))
                {
                    _invalidFound = true;
                    txtClipWorkspace.BorderBrush = Brushes.Red;
                    grdWorkspaceError.Visibility = Visibility.Visible;
                    grdWorkspaceErrorTxt.Visibility = Visibility.Visible;
                }
                else if (_invalidFound == true)
                {
                    // Same rule as for the workspace field: the indicators are cleared only while
                    // _invalidFound is true.
                    txtClipWorkspace.BorderBrush = Brushes.Black;
                    grdWorkspaceError.Visibility = Visibility.Hidden;
                    grdWorkspaceErrorTxt.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion

        private void textClipEvent(object sender, TextChangedEventArgs args)
        {
            // Any edit counts as a change, even one that restores the saved value, and it enables
            // OK and Apply.
            _changesMade = true;
            btnOK.IsEnabled = true;
            btnApply.IsEnabled = true;
            ValidateForm();
        }
        private void textMNWorkspaceEvent(object sender, TextChangedEventArgs args)
        {
            // Same as textClipEvent, for the workspace box: the path is re-validated on each text
            // change.
            _changesMade = true;
            btnOK.IsEnabled = true;
            btnApply.IsEnabled = true;
            ValidateForm();
        }

        private void KeyCloseEvent(object sender, KeyEventArgs e)
        {
            // Escape closes through the same path as Cancel, so frmAdmin_Closing still offers to
            // save pending edits.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
