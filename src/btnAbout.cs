/*
 * Opens the about form as a modal dialog owned by the Pro main window. A reference is kept while
 * the form is open, so a repeated click returns at once until its Closing event clears the
 * reference.
 */
using System.ComponentModel;
using System.Windows;
using ArcGIS.Desktop.Framework.Contracts;

namespace PTMAppPro
{
    internal class btnAbout : Button
    {
        private frmAbout _dlg = null;

        protected override void OnClick()
        {
            if (_dlg != null)
                return;

            _dlg = new frmAbout();
            _dlg.Closing += new CancelEventHandler(ProWinAbout_Closing);
            _dlg.Owner = Application.Current.MainWindow;
            _dlg.ShowDialog();
       }

        private void ProWinAbout_Closing(object sender, CancelEventArgs e)
        {
            _dlg = null;
        }

    }
}
