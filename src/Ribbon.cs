/*
 * Declares two ribbon button classes; both OnClick overrides are empty, so clicking either does
 * nothing.
 */
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace PTMAppPro
{
	internal class menuRanking_button2 : Button
	{
		protected override void OnClick()
		{
		}
	}
	internal class menuRanking_button3 : Button
	{
		protected override void OnClick()
		{
		}
	}
}
