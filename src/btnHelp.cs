using ArcGIS.Desktop.Framework.Contracts;
using System.ComponentModel;

namespace PTMAppPro
{
    /// <summary>
    /// Opens the help window modally; the field keeps a second click from creating another window.
    /// </summary>
    internal class btnHelp : Button
    {
        private frmHelp _dlg;
        protected override void OnClick()
        {

            /* If a dialog has already been created, return without creating
             * a new one.
             */
            if (_dlg != null) return;

            /* Instantiate a new dialog and hook the event that is fired
             * when the dialog is closed.
             */
            _dlg = new frmHelp();
            // The field is cleared on Closing, so the next click can create a fresh window.
            _dlg.Closing += ProWin_Closing;
            _dlg.Owner = System.Windows.Application.Current.MainWindow;

            // ShowDialog blocks until the window closes.
            _dlg.ShowDialog();

        }

        private void ProWin_Closing(object sender, CancelEventArgs e)
        {
            // Set the dialog variable to null.
            _dlg = null;
        }
    }

}
