/*
 * Opens the admin settings form as a modal dialog owned by the Pro main window. A reference is
 * kept while the form is open, so a repeated click returns at once until its Closing event clears
 * the reference.
 */
using System.ComponentModel;
using System.Windows;
using ArcGIS.Desktop.Framework.Contracts;

namespace PTMAppPro
{
    internal class btnAdminSettings : Button
    {
        private frmAdmin _dlg = null;

        protected override void OnClick()
        {
            if (_dlg != null)
                return;

            _dlg = new frmAdmin();
            _dlg.Closing += new CancelEventHandler(ProWinAdmin_Closing);
            _dlg.Owner = Application.Current.MainWindow;
            _dlg.ShowDialog();
       }

        private void ProWinAdmin_Closing(object sender, CancelEventArgs e)
        {
            _dlg = null;
        }

    }
}
