/*
 * Packages the add-in's local files into a dated zip archive and can open an Outlook draft with
 * that archive attached. The Loaded handler fills the e-mail address, zip folder and e-mail
 * checkbox from user settings and turns on validation; text edits re-run ValidateFormLog. The
 * Create Zip and Send Email buttons both go through BuildZip. BuildZip copies the source folder
 * into a temporary directory, zips it into the chosen folder and records the archive path in
 * ZipResults for the e-mail step. Closing writes the address and folder back to settings whether
 * or not they are valid.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.IO.Compression;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Net.Mail;
using System.IO;
using System.Text;
using System.Windows.Media;
using Forms = System.Windows.Forms;

namespace PTMAppPro
{
    public partial class frmLog : Window
    {
        public frmLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Full path of the archive from the last successful BuildZip; it stays empty until one
        /// succeeds, and btnSendEmail_Click attaches it only if the file exists.
        /// </summary>
        string ZipResults = "";

        #region Form Events
        private void frmLog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                txtEmail.Text = Properties.Settings.Default.strEmailLog;
                txtZipLog.Text = Properties.Settings.Default.strZip;
                // The e-mail group is enabled here only when the saved flag is true.
                if (Properties.Settings.Default.blnEmail == true)
                {
                    grpEmail.IsEnabled = true;
                    chkEmail.IsChecked = true;
                }
                // Set before the first check so empty or invalid saved values are flagged as soon
                // as the window opens.
                _blnLoaded = true;
                ValidateFormLog();
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }
        private void frmLog_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Saved without validation, so an invalid address or missing folder is kept for
                // next time.
                Properties.Settings.Default.strZip = txtZipLog.Text;
                Properties.Settings.Default.strEmailLog = txtEmail.Text;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }
        private void btnSendEmail_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new zip is built on each send, so the attachment holds the files as they are
                // at that moment.
                bool blnHasAttachment = BuildZip();
                if ((blnHasAttachment == true))
                {
                    Outlook.Application outlookApp;
                    Outlook.MailItem mailItem;

                    // Grab info from settings
                    // Start Outlook using COM interop
                    outlookApp = new Outlook.Application();
                    if ((outlookApp != null))
                    {
                        // The address is saved first because the recipient below is read back from
                        // the settings.
                        Properties.Settings.Default.strEmailLog = txtEmail.Text;
                        Properties.Settings.Default.Save();

                        string strdate = " - " + System.DateTime.Now.ToString("MM/dd/yyyy");
                        mailItem = (Outlook.MailItem)outlookApp.CreateItem(Outlook.OlItemType.olMailItem);
                        mailItem.To = Properties.Settings.Default.strEmailLog;
                        mailItem.Subject = "PTMApp Desktop Toolbar - Error Information - " + strdate;

                        // The body is an HTML template of four headings, each followed by blank
                        // lines, for the user to fill in.
                        StringBuilder body = new StringBuilder();
                        body.AppendLine("<font size=4>Error Description:</font><br><br><br>");
                        body.AppendLine("<font size=4>Project Details:</font><br><br><br>");
                        body.AppendLine("<font size=4>Provide Data:</font><br><br><br>");
                        body.AppendLine("<font size=4>Screenshots:</font><br><br><br>");
                        // Attach the ZIP
                        if (File.Exists(ZipResults))
                        {
                            mailItem.Attachments.Add(ZipResults, Type.Missing, Type.Missing, Type.Missing);
                        }
                        mailItem.HTMLBody = body.ToString();
                        // Display opens the draft for the user to review and send; nothing is sent
                        // from here.
                        mailItem.Display(Type.Missing);
                    }
                    else
                    {
                        MessageBox.Show(
                            "MicroSoft Outlook is required for this feature.  This application was not found on your machine.",
                            "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Zip file email attachment packaging failed!", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, then shown with a hint to choose another folder.
                modCommon.LogError(ex, false);
                MessageBox.Show(ex.Message + " - Try a different path with proper permissions.", "PTMApp Toolbar",
                       MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        private void btnCreateZip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // On failure BuildZip has already shown its own error, so the user sees two
                // messages.
                if (BuildZip() == true)
                {
                    MessageBox.Show("Zip file created!", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Zip file creation failed!", "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, false);
                MessageBox.Show(ex.Message + " - Try a different path with proper permissions.", "PTMApp Toolbar",
                                        MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        private void btnFolderPath_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Forms.FolderBrowserDialog dlg = new Forms.FolderBrowserDialog();
                dlg.Description = "Select the directory to place the zip file ...";
                dlg.RootFolder = System.Environment.SpecialFolder.Desktop;
                dlg.SelectedPath = txtZipLog.Text;
                // Only a confirmed choice replaces the path. The text box value reaches strZip in
                // frmLog_Closing, because this Save does not store it.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtZipLog.Text = dlg.SelectedPath;
                    Properties.Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }
        private void textEmailEvent(object sender, TextChangedEventArgs args)
        {
            // Re-checked on each text change once the window has loaded.
            ValidateFormLog();
        }
        private void textZipEvent(object sender, TextChangedEventArgs args)
        {
            ValidateFormLog();
        }
        private void chkChecked(object sender, RoutedEventArgs e)
        {
            // Toggling the checkbox saves the flag at once, independent of the save done on
            // closing.
            grpEmail.IsEnabled = true;
            Properties.Settings.Default.blnEmail = true;
            Properties.Settings.Default.Save();
        }
        private void chkUnchecked(object sender, RoutedEventArgs e)
        {
            grpEmail.IsEnabled = false;
            Properties.Settings.Default.blnEmail = false;
            Properties.Settings.Default.Save();
        }
        private void btnCloseLog_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }
        #endregion

        #region Event Support Routines
        private bool IsValidEmail(string email)
        {
            try
            {
                // MailAddress throws on text it cannot parse, including an empty string, and the
                // catch returns false. The Address comparison also rejects input that parses but
                // holds more than the bare address: with a display name in front of angle
                // brackets, Address is only the part inside them.
                MailAddress address = new MailAddress(email);
                return (address.Address == email);
            }
            catch
            {
                return false;
            }
        }
        private bool _blnLoaded;
        /// <summary>
        /// Never cleared in this class, so after the first failure every later check resets the
        /// indicators of fields that have become valid.
        /// </summary>
        private bool _invalidFound = false;
        private void ValidateFormLog()
        {
            if (_blnLoaded == true)
            {
                if ((IsValidEmail(txtEmail.Text) == false))
                {
                    _invalidFound = true;
                    txtEmail.BorderBrush = Brushes.Red;
                    grdEmailError.Visibility = Visibility.Visible;
                    grdEmailErrorTxt.Visibility = Visibility.Visible;
                }
                else if (_invalidFound == true)
                {
                    txtEmail.BorderBrush = Brushes.Black;
                    grdEmailError.Visibility = Visibility.Hidden;
                    grdEmailErrorTxt.Visibility = Visibility.Hidden;
                }
                // Directory.Exists returns false for an empty box, so the zip folder must be set
                // and must already exist.
                if ((Directory.Exists(txtZipLog.Text) == false))
                {
                    _invalidFound = true;
                    txtZipLog.BorderBrush = Brushes.Red;
                    grdZipError.Visibility = Visibility.Visible;
                    grdZipErrorTxt.Visibility = Visibility.Visible;
                }
                else if (_invalidFound == true)
                {
                    txtZipLog.BorderBrush = Brushes.Black;
                    grdZipError.Visibility = Visibility.Hidden;
                    grdZipErrorTxt.Visibility = Visibility.Hidden;
                }
            }
        }

        private bool BuildZip()
        {
            // Create a new Zip file and call below folders with files to add to the Zip file
            string strFile = txtZipLog.Text + "\\" + "PTMAppPro_Error_File_" + System.DateTime.Now.ToString("yyyyMMdd") +
                             ".zip";
            // A GUID-named folder under the system temp path gives each run its own staging area.
            // The archive name holds only the date in yyyyMMdd form.
            string tempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            try
            {
                // Create a temporary directory to copy the files
                Directory.CreateDirectory(tempDir);

                // Define source and destination paths
                string strAppdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // ApplicationData is the roaming folder, so ".." steps up to its parent and
                // "Local" selects the folder beside it; the last part is modPermissions.version,
                // so the source depends on the running version. If the folder is missing, GetFiles
                // throws and the method returns false.
                string sourceDirectory = Path.Combine(
                    strAppdata,
                    "..",
                    "Local",
                    "ESRI",
                    "PTMAppProtyb.msTUg0tyOHuoR0i_ejxzg",
                    modPermissions.version.ToString()
                );

                // Copy files to temporary directory using File.Copy
                foreach (string filePath in Directory.GetFiles(sourceDirectory, "*.*", SearchOption.TopDirectoryOnly))
                {
                    // Only the top-level files of the source folder are copied in this loop.
                    string destFilePath = Path.Combine(tempDir, Path.GetFileName(filePath));
                    File.Copy(filePath, destFilePath, true); // overwrite existing files if any
                }

                // Optionally copy subdirectories if needed
                foreach (string subDirPath in Directory.GetDirectories(sourceDirectory, "*.*", SearchOption.AllDirectories))
                {
                    // Each nested folder, however deep, is recreated directly under the staging
                    // folder by its own name, so the tree is flattened. A file at sub\inner\x.log
                    // lands at inner\x.log, and folders that share a name are merged, with later
                    // files overwriting earlier ones.
                    string destSubDirPath = Path.Combine(tempDir, Path.GetFileName(subDirPath));
                    Directory.CreateDirectory(destSubDirPath);
                    foreach (string filePath in Directory.GetFiles(subDirPath, "*.*", SearchOption.TopDirectoryOnly))
                    {
                        string destFilePath = Path.Combine(destSubDirPath, Path.GetFileName(filePath));
                        File.Copy(filePath, destFilePath, true); // overwrite existing files if any
                    }
                }

                // Create the ZIP file from the temporary directory; the name holds only the date,
                // so a zip built earlier the same day is replaced.
                File.Delete(strFile);
                // CreateFromDirectory fails if the target exists, hence the delete above, which
                // does nothing when no file is there. Setting includeBaseDirectory to true places
                // every entry under the GUID-named folder inside the archive.
                ZipFile.CreateFromDirectory(tempDir, strFile, CompressionLevel.Optimal, true);

                // Recorded only on success, so a failed run leaves the path from any earlier
                // success in place.
                ZipResults = strFile;
                return true;
            }
            catch (Exception e)
            {
                // Handle error conditions and log if necessary
                MessageBox.Show("Error creating ZIP file: " + e.Message, "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                // Both callers show their own warning when this returns false.
                return false;
            }
            finally
            {
                // Clean up temporary directory
                if (Directory.Exists(tempDir))
                {
                    try
                    {
                        // The recursive delete removes the staged copies whether the zip succeeded
                        // or not; a cleanup failure is only reported and does not change the
                        // return value.
                        Directory.Delete(tempDir, true);
                    }
                    catch (Exception e)
                    {
                        // Log any errors that occur during cleanup
                        MessageBox.Show("Error deleting temporary directory: " + e.Message, "PTMApp Toolbar", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }

        #endregion
    }
}
