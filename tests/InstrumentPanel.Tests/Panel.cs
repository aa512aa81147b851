/*
 * Provides one temporary program folder shared by every test in the Panel collection. The
 * constructor creates the folder and points Module1.ProgramDirectory and the registry's
 * Program.Directory value at it. Start clears the folder's XML files and reloads the panel from
 * panel.txt before a test. Dispose puts back the registry value that was there before and deletes
 * the folder.
 */
using System;
using System.IO;
using ElanHost;
using Microsoft.Win32;
using Xunit;

namespace InstrumentPanel.Tests
{
    [CollectionDefinition("Panel")]
    public class PanelCollection : ICollectionFixture<Panel>
    {
    }

    /// <summary>
    /// The instrument application's program folder for the whole run (the custom maintenance
    /// storage fixes its path on first use): a temporary folder, named to Module1 and, for
    /// Pelsara.xml, in Mono's registry. Start sets the panel up afresh from panel.txt.
    /// </summary>
    public class Panel : IDisposable
    {
        private const string Key = @"SOFTWARE\GalleVan Torsano\PelsaRa\CurrentVersion";
        private const string Value = "Program.Directory";
        private readonly object previous;

        public Panel()
        {
            Folder = Path.Combine(Path.GetTempPath(), "panel-tests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Folder);
            // The registry path is set only when none is set yet, so a path already chosen for
            // this process stays; otherwise the registry sits inside the scratch folder and is
            // deleted with it.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            }
            Module1.ProgramDirectory = Folder;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                // The earlier value, null when there was none, is kept so Dispose can put it back.
                previous = key.GetValue(Value);
                key.SetValue(Value, Folder);
            }
        }

        public string Folder { get; private set; }

        public void Start()
        {
            // Only XML files at the top of the folder go, so settings saved by one test do not
            // reach the next; subfolders such as the registry stay.
            foreach (string file in Directory.GetFiles(Folder, "*.xml"))
            {
                File.Delete(file);
            }
            PanelHost.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "panel.txt"));
            DRALAREN.PelsaRa.InstrumentPanel.DeviceManager.Instance.IsAcquiring = false;
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                // Null means the value was absent before, so it is removed rather than written;
                // false keeps DeleteValue from throwing when it is already gone.
                if (previous == null)
                {
                    key.DeleteValue(Value, false);
                }
                else
                {
                    key.SetValue(Value, previous);
                }
            }
            Directory.Delete(Folder, true);
        }
    }
}
