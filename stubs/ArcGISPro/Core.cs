// Stand-in for ArcGIS Pro's core SDK: project events and the geoprocessing tool dialog.
using System.Globalization;

namespace ArcGIS.Desktop.Core.Events
{
    public class ProjectEventArgs : EventArgs
    {
    }

    /// <summary>Subscribers of one project event; each event class keeps its own list.</summary>
    public abstract class ProjectEvent<TEvent> where TEvent : ProjectEvent<TEvent>
    {
        private static readonly List<Action<ProjectEventArgs>> _subscribers = new List<Action<ProjectEventArgs>>();

        public static void Subscribe(Action<ProjectEventArgs> action)
        {
            _subscribers.Add(action);
        }

        public static void Unsubscribe(Action<ProjectEventArgs> action)
        {
            _subscribers.Remove(action);
        }

        /// <summary>Raised by the host part when a project opens or closes.</summary>
        public static void Publish(ProjectEventArgs args)
        {
            foreach (Action<ProjectEventArgs> action in _subscribers.ToList())
                action(args);
        }
    }

    public sealed class ProjectOpenedEvent : ProjectEvent<ProjectOpenedEvent>
    {
    }

    public sealed class ProjectClosedEvent : ProjectEvent<ProjectClosedEvent>
    {
    }
}

namespace ArcGIS.Desktop.Core.Geoprocessing
{
    public static class Geoprocessing
    {
        /// <summary>Gives each value as invariant-culture text, null as empty.</summary>
        public static IReadOnlyList<string> MakeValueArray(params object[] args)
        {
            return args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture) ?? "").ToList();
        }

        /// <summary>The tool dialog: shows the tool and the values it opens with, in order.</summary>
        public static void OpenToolDialog(string toolPath, IEnumerable<string> values)
        {
            Console.WriteLine("Tool dialog: " + toolPath);
            int position = 0;
            foreach (string value in values)
                Console.WriteLine("  " + ++position + ": " + value);
        }
    }
}
