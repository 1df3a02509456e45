/*
 * Checks that the manifest and the add-in assembly agree on buttons. Each className under controls
 * must resolve to a PTMAppPro type deriving from Button, and the type names beginning with btn,
 * read from the assembly's metadata, must match that list exactly and number 38.
 */
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace PTMAppPro.Tests
{
    public class ConfigDamlTests
    {
        [Fact]
        public void EveryButtonInTheManifestIsAnAddInButtonAndEveryButtonIsRegistered()
        {
            XElement daml = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Config.daml"));
            XNamespace ns = daml.Name.Namespace;
            List<string> registered = daml.Descendants(ns + "controls").Elements(ns + "button")
                .Select(b => (string)b.Attribute("className")).ToList();
            Assembly addIn = typeof(Module1).Assembly;

            foreach (string className in registered)
            {
                // GetType without throwOnError gives null for an unknown name, so a missing class
                // fails the assert with its className as the message.
                Type type = addIn.GetType("PTMAppPro." + className);
                Assert.True(type != null && type.IsSubclassOf(typeof(ArcGIS.Desktop.Framework.Contracts.Button)), className);
            }
            // Only the names are read, so the WPF windows beside them are never loaded.
            using (var reader = new System.Reflection.PortableExecutable.PEReader(File.OpenRead(addIn.Location)))
            {
                var metadata = System.Reflection.Metadata.PEReaderExtensions.GetMetadataReader(reader);
                List<string> buttons = metadata.TypeDefinitions
                    .Select(t => metadata.GetString(metadata.GetTypeDefinition(t).Name))
                    .Where(n => n.StartsWith("btn")).ToList();
                Assert.Equal(38, buttons.Count);
                // Both lists are sorted before the element-by-element comparison, so order is
                // ignored but a duplicate or missing className still fails.
                Assert.Equal(buttons.OrderBy(n => n), registered.OrderBy(n => n));
            }
        }
    }
}
