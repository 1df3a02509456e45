/*
 * Add-in module that hooks the project open and close events once the framework initializes it. On
 * each project open it rebuilds a file in the add-in's Files folder from scratch, holding a Base64
 * string built around a version fragment read from another script. On project close it deletes
 * that file only when no other ArcGIS Pro process is running. Exceptions in either handler are
 * passed to modCommon.LogError and not rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Dialogs;
using System.Reflection;

namespace PTMAppPro
{
	internal class Module1 : ArcGIS.Desktop.Framework.Contracts.Module
	{
		#region Constructors
		/// <summary>
		/// Cached instance, filled on first access to Current.
		/// </summary>
		static Module1 _this = null;

		/// <summary>
		/// Retrieve the singleton instance to this module here
		/// </summary>
		public static Module1 Current
		{

			get
			{
				// Looks the module up by its id only while the cache is null; later calls return
				// the stored reference.
				return _this ?? (_this = (Module1)FrameworkApplication.FindModule("PTMAppPro_Module"));
			}
		}
		#endregion
		protected override bool CanUnload()
		{
			//return false to ~cancel~ Application close
			return true;
		}
		protected override bool Initialize()
		{
			// Uninitialize removes these same two handlers, so both lists must stay in step.
			ProjectOpenedEvent.Subscribe(OnStartup);
			ProjectClosedEvent.Subscribe(OnShutdown);
			return base.Initialize();
		}
		private void OnStartup(ProjectEventArgs obj)
		{
			try
			{
				string toolboxFile3 = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Files\HEIloadcorepro30.py";

				// Delete and recreate leaves an empty file, so the append-mode writer below starts
				// from nothing.
				if (File.Exists(toolboxFile3)) { File.Delete(toolboxFile3); }
				File.Create(toolboxFile3).Dispose();
				StreamWriter sw22 = new StreamWriter(toolboxFile3, true);
				// modCommon.ReadALine picks the line; the meaning of 15 and 11 is defined there.
				string strversion1 = modCommon.ReadALine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Files\HEIversion.py", 15, 11);
				// Drops the first eight characters; a shorter line throws and ends up in the
				// catch.
				strversion1 = strversion1.Substring(8);
				string base64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(@"<KEY_PREFIX_PLACEHOLDER>" + strversion1 + @"<KEY_SUFFIX_PLACEHOLDER>"));
				sw22.Write(base64String);
				sw22.Close();
			}
			catch (Exception ex)
			{
				modCommon.LogError(ex, true);
			}
		}
		private void OnShutdown(ProjectEventArgs obj)
		{
			try
			{
				// Fewer than two processes means this is the last Pro instance, so the shared file
				// in the add-in folder can go.
				if (Process.GetProcessesByName("ArcGISPro").Length < 2)
				{
					string toolboxFile3 = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Files\HEIloadcorepro30.py";
					if (File.Exists(toolboxFile3)) { File.Delete(toolboxFile3); }
				}
			}
			catch (Exception ex)
			{
				modCommon.LogError(ex, true);
			}
		}
		protected override void Uninitialize()
		{
			ProjectOpenedEvent.Unsubscribe(OnStartup);
			ProjectClosedEvent.Unsubscribe(OnShutdown);
		}
		private void InitializePythonLib()
		{
			try
			{
				// The install script runs only while this file is absent from the Pro ArcPy
				// folder.
				if (!File.Exists(@"C:\Program Files\ArcGIS\Pro\Resources\ArcPy\HEIcommon.py"))
				{
					string toolboxFile3 = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Files";

					string pythonPath = @"C:\Users\jdoe\AppData\Local\ESRI\conda\envs\arcgispro-py3-clone";
					// The outer quote pair around the whole command lets cmd /c keep the inner
					// quoted paths intact.
					string arguments = string.Format("/c \"\"{0}\" \"{1}\"\"", System.IO.Path.Combine(pythonPath, "python.exe"), System.IO.Path.Combine(toolboxFile3, "HEIinstallpro.py"));
					ProcessStartInfo processInfo = new ProcessStartInfo("cmd", arguments);
					processInfo.RedirectStandardOutput = true;
					processInfo.RedirectStandardError = true;
					processInfo.UseShellExecute = false;
					processInfo.CreateNoWindow = true;
					// Overwrites the arguments set above, appending "0.1" after the script path.
					processInfo.Arguments = string.Format("{0} {1}", arguments, "0.1");
					Process process = new Process();
					process.StartInfo = processInfo;
					process.Start();
					string result = "";
					// Redirect the standard output of the process to the string variable
					using (Process process1 = Process.Start(processInfo))
					{
						using (StreamReader reader = process1.StandardOutput)
						{
							// Reads the whole of standard output before the using block disposes
							// the process.
							result = reader.ReadToEnd().Trim();
						}
					}

					process.WaitForExit();
					process.Close();
				}
			}
			catch (Exception ex)
			{
				modCommon.LogError(ex, true);
			}
		}
		#region Overrides

		#endregion
	}
}
