/*
 * Shows the help window: hyperlinks open through the operating system shell, and two buttons open
 * PDF manuals from the Files folder beside the add-in assembly in their associated viewer.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Navigation;

namespace PTMAppPro
{
    /// <summary>
    /// Interaction logic for frmHelp.xaml
    /// </summary>
    public partial class frmHelp : Window
    {
        public frmHelp()
        {
            InitializeComponent();
        }
        private void OnNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the shell pick the program for the link; marking the event
            // handled stops the window from navigating itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
        private void btnHelpPDF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The path is built from the assembly's folder, so the PDF must ship in its Files
                // subfolder; if Start throws, the catch logs the error.
                string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "Files" + "\\" + "PTMAppHelpPro.pdf";

                Process pdfprocess = new Process();
                // For an absolute path, the Uri's LocalPath gives back the plain file path that is
                // handed to the shell.
                Uri pdfUri = new Uri(strPath, UriKind.RelativeOrAbsolute);

                pdfprocess.StartInfo.FileName = pdfUri.LocalPath;
                pdfprocess.StartInfo.UseShellExecute = true;
                pdfprocess.Start();
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }
        private void btnErrorSub_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps as btnHelpPDF_Click, for the second PDF.
                string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "Files" + "\\" + "PTMAppErrorPro.pdf";

                Process pdfprocess = new Process();
                Uri pdfUri = new Uri(strPath, UriKind.RelativeOrAbsolute);

                pdfprocess.StartInfo.FileName = pdfUri.LocalPath;
                pdfprocess.StartInfo.UseShellExecute = true;
                pdfprocess.Start();
            }
            catch (Exception ex)
            {
                modCommon.LogError(ex, true);
            }
        }
    }
}
