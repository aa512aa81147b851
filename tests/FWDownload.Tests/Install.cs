using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace FWDownload.Tests
{
    /// <summary>
    /// A scratch install tree laid out as 013's run.sh does it (013's install files, 006's Hardware
    /// Configuration) and PelsaraRegistry's values pointing at it, in a registry of this test run.
    /// </summary>
    internal sealed class Install : IDisposable
    {
        private static readonly string Repo = FindRepo();
        private static readonly string Registry = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "fwd-" + Guid.NewGuid().ToString("N")) + "/";

        static Install()
        {
            // Mono reads its registry folder at the first registry access; the programs started below inherit it.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
        }

        public Install()
        {
            Copy(Path.Combine(Repo, "006_DRALARENPelsaRaHardwareConfigura", "Hardware Configuration"), Folder + "Hardware Configuration");
            Copy(Path.Combine(Repo, "013_DRALARENFWDownload", "install"), Folder);
            // The simulated instrument logs its commands into the install folder.
            File.WriteAllText(Simulation, File.ReadAllText(Path.Combine(Repo, "013_DRALARENFWDownload", "simulation.xml"))
                .Replace(">simulation-commands.txt<", ">" + Folder + "simulation-commands.txt<"));
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\GalleVan Torsano\PelsaRa\CurrentVersion"))
            {
                key.SetValue("Program.Directory", Folder);
                key.SetValue("Instrument.Type", "X");
                key.SetValue("Instrument.Family", "300");
                key.SetValue("Instrument.Model", "350x");
            }
        }

        public string Simulation
        {
            get { return Folder + "simulation.xml"; }
        }

        /// <summary>The commands the simulated instrument logged (written when it disconnects).</summary>
        public string SimulatedCommands
        {
            get { return Read("simulation-commands.txt"); }
        }

        public string Read(string relativePath)
        {
            return File.ReadAllText(Folder + relativePath);
        }

        public void Write(string relativePath, string text)
        {
            File.WriteAllText(Folder + relativePath, text);
        }

        /// <summary>Runs FWDownload.exe (or another program of the build) in the install folder; returns its exit code.</summary>
        public int Run(string program, params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " +
                                                     string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                WorkingDirectory = Folder
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(120000), program + " did not end");
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Pumps this thread's messages until done holds, answering the program's modal windows on the way: a
        /// message box with Yes/OK, the download-ready dialog with Start.
        /// </summary>
        public static void PumpUntil(Func<bool> done)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm" || form is DRALAREN.FWDownload.DownloadReadyDialog)
                        form.DialogResult = form is DRALAREN.FWDownload.DownloadReadyDialog ? DialogResult.OK : DialogResult.Yes;
                }
            };
            timer.Start();
            var end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            timer.Stop();
            Assert.True(done(), "timed out");
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        private static void Copy(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        private static string FindRepo()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "013_DRALARENFWDownload")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}
