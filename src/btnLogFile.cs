using ArcGIS.Desktop.Framework.Contracts;
using System.ComponentModel;

namespace PTMAppPro
{
    /// <summary>
    /// Opens the log window modally; the field keeps a second click from creating another window.
    /// </summary>
    internal class btnLogFile : Button
    {
        private frmLog _dlg;
        protected override void OnClick()
        {

            /* If a dialog has already been created, return without creating
             * a new one.
             */
            if (_dlg != null) return;

            /* Instantiate a new dialog and hook the event that is fired
             * when the dialog is closed.
             */
            _dlg = new frmLog();
            // The field is cleared on Closing, so the next click can create a fresh window.
            _dlg.Closing += ProWinLog_Closing;
            _dlg.Owner = System.Windows.Application.Current.MainWindow;

            // ShowDialog blocks until the window closes.
            _dlg.ShowDialog();

        }

        private void ProWinLog_Closing(object sender, CancelEventArgs e)
        {
            // Set the dialog variable to null.
            _dlg = null;
        }
    }

}
