// Stand-in for ArcGIS Pro's framework SDK: buttons, modules, dock panes, message boxes and the
// queued worker, with only the members the add-in calls.
using System.Reflection;
using System.Xml.Linq;

namespace ArcGIS.Desktop.Framework.Contracts
{
    /// <summary>A ribbon button; the host creates the DAML's className and calls OnClick.</summary>
    public class Button
    {
        protected internal virtual void OnClick()
        {
        }
    }

    /// <summary>An add-in module; the host initializes it once and unloads it at the end.</summary>
    public class Module
    {
        protected internal virtual bool Initialize()
        {
            return true;
        }

        protected internal virtual bool CanUnload()
        {
            return true;
        }

        protected internal virtual void Uninitialize()
        {
        }
    }

    public class DockPane
    {
        private readonly string _id;

        internal DockPane(string id)
        {
            _id = id;
        }

        public void Hide()
        {
            Console.WriteLine("Pane hidden: " + _id);
        }
    }
}

namespace ArcGIS.Desktop.Framework
{
    using ArcGIS.Desktop.Framework.Contracts;

    public class DockPaneManager
    {
        public DockPane Find(string id)
        {
            return new DockPane(id);
        }
    }

    public static class FrameworkApplication
    {
        /// <summary>The folder holding Config.daml and the add-in assembly.</summary>
        internal static string AddInFolder = AppContext.BaseDirectory;

        private static XElement _daml;
        private static Assembly _addIn;
        private static readonly Dictionary<string, Module> _modules = new Dictionary<string, Module>();

        public static DockPaneManager DockPaneManager { get; } = new DockPaneManager();

        /// <summary>The add-in's manifest, read once from the add-in folder.</summary>
        internal static XElement Daml
        {
            get { return _daml ?? (_daml = XElement.Load(Path.Combine(AddInFolder, "Config.daml"))); }
        }

        /// <summary>Gives the module registered under the id, initialized once; null when no module has that id.</summary>
        public static Module FindModule(string id)
        {
            if (_modules.TryGetValue(id, out Module module))
                return module;
            XElement entry = Daml.Descendants(Daml.Name.Namespace + "insertModule")
                .FirstOrDefault(m => (string)m.Attribute("id") == id);
            if (entry == null)
                return null;
            module = (Module)CreateAddInObject((string)entry.Attribute("className"));
            module.Initialize();
            _modules[id] = module;
            return module;
        }

        /// <summary>Creates defaultNamespace + "." + className from the DAML's defaultAssembly.</summary>
        internal static object CreateAddInObject(string className)
        {
            _addIn ??= Assembly.LoadFrom(Path.Combine(AddInFolder, (string)Daml.Attribute("defaultAssembly")));
            Type type = _addIn.GetType((string)Daml.Attribute("defaultNamespace") + "." + className, true);
            return Activator.CreateInstance(type, true);
        }
    }
}

namespace ArcGIS.Desktop.Framework.Dialogs
{
    public static class MessageBox
    {
        public static void Show(string messageText, string caption)
        {
            Console.WriteLine(caption + ": " + messageText);
        }
    }
}

namespace ArcGIS.Desktop.Framework.Threading.Tasks
{
    public static class QueuedTask
    {
        /// <summary>Runs the work at once on the calling thread; a failure is held in the task.</summary>
        public static Task Run(Action action)
        {
            Task task = new Task(action);
            task.RunSynchronously();
            return task;
        }
    }
}
