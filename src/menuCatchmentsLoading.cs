/*
 * Declares three ArcGIS Pro framework button classes for this menu; each OnClick override has an
 * empty body, so a click runs no code here.
 */
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace PTMAppPro
{
    internal class menuCatchmentsLoading_button1 : Button
    {
        protected override void OnClick()
        {
        }
    }
    internal class menuCatchmentsLoading_button2 : Button
    {
        protected override void OnClick()
        {
        }
    }
    internal class menuCatchmentsLoading_button3 : Button
    {
        protected override void OnClick()
        {
        }
    }
}
