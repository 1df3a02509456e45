/*
 * Code-behind for a WPF window whose constructor only loads its XAML-defined content.
 */
using System.Windows;

namespace PTMAppPro
{
    public partial class frmAbout : Window
    {
        public frmAbout()
        {
            // constructor
            InitializeComponent();
        }
    }

}
