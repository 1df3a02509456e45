// Stand-in for ArcGIS Pro, the host program: `ArcGISPro <add-in folder>` loads the add-in from its
// Config.daml, opens a project, clicks each button id read from standard input (one a line), and at
// the end of input closes the project and unloads the add-in's modules.
using System.Xml.Linq;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;

if (args.Length > 0)
    FrameworkApplication.AddInFolder = Path.GetFullPath(args[0]);

XElement daml = FrameworkApplication.Daml;
XNamespace ns = daml.Name.Namespace;

List<Module> modules = new List<Module>();
foreach (XElement entry in daml.Descendants(ns + "insertModule").Where(m => (string)m.Attribute("autoLoad") == "true"))
{
    modules.Add(FrameworkApplication.FindModule((string)entry.Attribute("id")));
    Console.WriteLine("Module loaded: " + (string)entry.Attribute("id"));
}

Dictionary<string, string> buttons = daml.Descendants(ns + "controls").Elements(ns + "button")
    .ToDictionary(b => (string)b.Attribute("id"), b => (string)b.Attribute("className"));

ProjectOpenedEvent.Publish(new ProjectEventArgs());
Console.WriteLine("Project opened.");

string line;
while ((line = Console.ReadLine()) != null)
{
    string id = line.Trim();
    if (id == "")
        continue;
    if (!buttons.TryGetValue(id, out string className))
    {
        Console.WriteLine("No button has the id " + id);
        continue;
    }
    try
    {
        ((Button)FrameworkApplication.CreateAddInObject(className)).OnClick();
    }
    catch (Exception ex)
    {
        Console.WriteLine(id + " failed: " + ex);
    }
}

ProjectClosedEvent.Publish(new ProjectEventArgs());
Console.WriteLine("Project closed.");

foreach (Module module in modules)
{
    if (module.CanUnload())
        module.Uninitialize();
}
Console.WriteLine("Add-in unloaded.");
