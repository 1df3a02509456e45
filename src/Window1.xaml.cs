/*
 * Code-behind for Window1; its constructor only builds the XAML-defined layout.
 */
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace PTMAppPro
{
    public partial class Window1
    {
        public Window1()
        {
			InitializeComponent();
        }
	}
}
