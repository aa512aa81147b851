/*
 * Runs the external Terrapin program against an in-process Nexus server and checks which command
 * types come back acknowledged. One NexusServer is shared by all tests in the port-1234
 * collection, which xUnit runs one at a time. It hosts the server on its own STA thread with a
 * WinForms message loop so the diagnostics window can work. Each Terrapin.Run writes the commands
 * to a temporary file, runs the program to completion and parses the acknowledgements from its
 * output. A previous run's disconnect can appear as an extra client-gone acknowledgement, which
 * the tests remove.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ElanHost;
using Torsano.Elan.MNexusLayer;
using Xunit;

namespace Nexus.Tests
{
    /// <summary>
    /// Every test that binds port 1234 (the Nexus server) belongs here.
    /// </summary>
    [CollectionDefinition("Nexus port 1234")]
    public class NexusPortCollection : ICollectionFixture<NexusServer>
    {
    }

    /// <summary>
    /// The instrument application's side, started as ElanHost's nexus verb starts it, with the
    /// diagnostics window and a message loop of its own.
    /// </summary>
    public sealed class NexusServer : IDisposable
    {
        /// <summary>
        /// The STA thread that owns the host's forms and runs their message loop; host is assigned
        /// on that thread.
        /// </summary>
        private readonly Thread ui;
        private NexusHost host;

        public NexusServer()
        {
            ManualResetEvent started = new ManualResetEvent(false);
            // Creates and starts the host on the UI thread, signals, then blocks in
            // Application.Run until ExitThread is called there.
            ui = new Thread(delegate()
            {
                host = new NexusHost(TextWriter.Null);
                host.Start(true);
                started.Set();
                Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // The constructor returns only once the host has started, so no test connects too
            // early.
            started.WaitOne();
        }

        public Form Diagnostics
        {
            // Looks the window up by name among the application's open forms; the result is null
            // if no form by that name is open.
            get { return Application.OpenForms["MNexusDiagnostic"]; }
        }

        public void Dispose()
        {
            // ExitThread has to run on the UI thread, so it is marshalled through the form; Join
            // then waits for Application.Run to return before the host is disposed.
            Diagnostics.Invoke(new MethodInvoker(Application.ExitThread));
            ui.Join();
            host.Dispose();
        }
    }

    /// <summary>
    /// The remote-test host: Terrapin, a process of its own, sends the commands of a file.
    /// </summary>
    public static class Terrapin
    {
        /// <summary>
        /// Runs Terrapin on the given command lines; gives the command types that the responses
        /// it printed acknowledge.
        /// </summary>
        public static List<int> Run(params string[] commands)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, commands);
            // Terrapin.exe is run with mono from the test output folder, with the file path in
            // quotes in case it contains spaces.
            ProcessStartInfo start = new ProcessStartInfo("mono", "Terrapin.exe \"" + file + "\"");
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process terrapin = Process.Start(start))
            {
                // All output is read before WaitForExit, so a full output pipe cannot stall the
                // child process while the test waits.
                string output = terrapin.StandardOutput.ReadToEnd();
                terrapin.WaitForExit();
                File.Delete(file);
                // A non-zero exit fails the test with Terrapin's output as the message.
                Assert.True(terrapin.ExitCode == 0, output);
                List<int> acknowledged = new List<int>();
                // Numbers are collected in the order the responses were printed.
                foreach (Match m in Regex.Matches(output, "<AcknowledgeCmdType>(\\d+)</AcknowledgeCmdType>"))
                {
                    acknowledged.Add(int.Parse(m.Groups[1].Value));
                }
                return acknowledged;
            }
        }
    }

    [Collection("Nexus port 1234")]
    public class NexusLoopbackTests
    {
        private readonly NexusServer server;

        public NexusLoopbackTests(NexusServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// List.Remove drops only the first occurrence of this number.
        /// </summary>
        private const int Gone = (int)EnumCommandType.cmdRemoteClientGone;

        [Fact]
        public void EachCommandOfTheFileIsAnswered()
        {
            List<int> acknowledged = Terrapin.Run("cmdStartPump 20", "cmdStopPump", "cmdStartAcquisition", "test cmdTSTGetPlasmaState");
            acknowledged.Remove(Gone); // a Terrapin run before this one is gone
            // Every line is acknowledged in file order, and the prefixed test line is acknowledged
            // with its own command number.
            Assert.Equal(new[] { 3, 4, 1, (int)EnumCommandType.cmdTSTGetPlasmaState }, acknowledged);
        }

        [Fact]
        public void TestCommandIsRefusedOnTheRegularPathOnly()
        {
            List<int> acknowledged = Terrapin.Run("cmdTSTGetPlasmaState", "cmdStopPump", "test cmdTSTGetPlasmaState");
            acknowledged.Remove(Gone);
            // The bare test command gets no acknowledgement, while the same command with the test
            // prefix does.
            Assert.Equal(new[] { 4, (int)EnumCommandType.cmdTSTGetPlasmaState }, acknowledged);
        }

        [Fact]
        public void ClosedTerrapinIsReportedGoneAndTheNextIsServed()
        {
            Terrapin.Run("cmdStopPump");
            List<int> acknowledged = Terrapin.Run("cmdStartPump", "cmdStopPump");
            // The first run's closing has to appear as a Gone acknowledgement in the second run's
            // output; the rest are the second run's own two commands.
            Assert.True(acknowledged.Remove(Gone));
            Assert.Equal(new[] { 3, 4 }, acknowledged);
        }

        [Fact]
        public void DiagnosticsWindowListsTheResponses()
        {
            Form diagnostics = server.Diagnostics;
            Assert.NotNull(diagnostics);
            Assert.Contains(6, Terrapin.Run("cmdStopPlasma"));
            // Controls belong to the UI thread, so the text is read through Invoke; a hidden
            // window yields null, which fails the check that follows.
            string listed = (string)diagnostics.Invoke(new Func<string>(() => diagnostics.Visible ? diagnostics.Controls["inputXML"].Text : null));
            Assert.Contains("<AcknowledgeCmdType>6</AcknowledgeCmdType>", listed);
        }
    }
}
