using System.Text;
using ArcGIS.Desktop.Core.Events;
using Xunit;

namespace PTMAppPro.Tests
{
    /// <summary>
    /// Module1 as the host joins it: found through Config.daml, then driven by the project events.
    /// Its paths end in backslashes, so on Linux each names one file beside the output folder.
    /// </summary>
    public class Module1Tests : IDisposable
    {
        private static readonly string AddInFolder = Path.GetDirectoryName(typeof(Module1).Assembly.Location);
        private static readonly string VersionFile = AddInFolder + @"\Files\HEIversion.py";
        private static readonly string TokenFile = AddInFolder + @"\Files\HEIloadcorepro30.py";

        /// <summary>
        /// A new GUID for each test instance keeps each test's error log apart, which lets the
        /// Single asserts expect exactly one log file.
        /// </summary>
        private readonly string _home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public Module1Tests()
        {
            // ApplicationData follows XDG_CONFIG_HOME here, so the error log lands under _home.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_home, "Roaming"));
            Assert.NotNull(Module1.Current);
        }

        public void Dispose()
        {
            if (Directory.Exists(_home))
                Directory.Delete(_home, true);
        }

        private static string LogFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "..", "Local", "ESRI",
                    "PTMAppProtyb.msTUg0tyOHuoR0i_ejxzg", modPermissions.version.ToString());
            }
        }

        private static void OpenProjectWithLine11(string line)
        {
            File.WriteAllLines(VersionFile, Enumerable.Range(1, 10).Select(i => "# line " + i).Append(line).Append("version=9.9"));
            ProjectOpenedEvent.Publish(new ProjectEventArgs());
        }

        [Fact]
        public void ProjectOpenWritesTheTokenOfLine11AndTheNextOpenRewritesIt()
        {
            OpenProjectWithLine11("version=2.5.1");
            // The second open with the same line checks that the token is rewritten, not appended.
            OpenProjectWithLine11("version=2.5.1");

            string expected = Convert.ToBase64String(Encoding.UTF8.GetBytes("<KEY_PREFIX_PLACEHOLDER>" + "2.5.1" + "<KEY_SUFFIX_PLACEHOLDER>"));
            Assert.Equal(expected, File.ReadAllText(TokenFile));
        }

        [Fact]
        public void ALine11ShorterThanEightCharactersLeavesTheTokenEmptyAndLogsTheError()
        {
            OpenProjectWithLine11("v=1");

            Assert.Equal("", File.ReadAllText(TokenFile));
            string log = File.ReadAllText(Assert.Single(Directory.GetFiles(LogFolder)));
            Assert.Contains("OnStartup", log);
        }

        [Fact]
        public void ProjectCloseDeletesTheTokenFile()
        {
            OpenProjectWithLine11("version=1.0");
            Assert.True(File.Exists(TokenFile));

            ProjectClosedEvent.Publish(new ProjectEventArgs());

            Assert.False(File.Exists(TokenFile));
        }

        [Fact]
        public void LogErrorLogsEveryErrorAndShowsOnlyThoseItIsAskedTo()
        {
            // MessageBox.Show writes the caption and text to the console, so redirecting
            // Console.Out captures exactly what is shown; finally restores it even if LogError
            // throws.
            TextWriter console = Console.Out;
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                modCommon.LogError(new InvalidOperationException("quiet failure"), false);
                modCommon.LogError(new InvalidOperationException("loud failure"), true, "while zipping");
            }
            finally
            {
                Console.SetOut(console);
            }

            // Only the second call shows a message, but both errors go to the one log file.
            Assert.Equal("PTMApp Toolbar: loud failure while zipping" + Environment.NewLine, shown.ToString());
            string log = File.ReadAllText(Assert.Single(Directory.GetFiles(LogFolder)));
            Assert.Contains("quiet failure", log);
            Assert.Contains("loud failure while zipping", log);
        }
    }
}
