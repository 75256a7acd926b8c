using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BayTagInit.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The program's hidden payload is not part of this source: the start must get as far as its first
        /// read, and the failure there must be written to the log by the unhandled-exception hook.
        /// </summary>
        [Fact]
        public void Start_StopsAtTheFirstReadOfTheHiddenPayload_AndLogsIt()
        {
            string program = new Uri(typeof(GalaxyTrack.Pridanor.BayTagInit.App).Assembly.CodeBase).LocalPath;
            var start = new ProcessStartInfo("mono", "\"" + program + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            using (Process run = Process.Start(start))
            {
                string log = run.StandardError.ReadToEnd();
                Assert.True(run.WaitForExit(30000));

                Assert.NotEqual(0, run.ExitCode);
                Assert.Contains("BayTagInit Exception: Unhandled exception: System.TypeInitializationException: The type initializer for 'App2.BinaryResource'", log);
                Assert.Contains("hidden payload", log);
            }
        }
    }
}
