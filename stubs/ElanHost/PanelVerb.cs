// Stand-in for the native instrument application's showing of the instrument panel (021): after PanelHost
// has filled the services and DeviceManager, it shows the panel's views in one window, a tab each: the
// instrument window, the devices (pump, autosampler, PC3, FIAS), the schematic, the torch, maintenance,
// diagnostics (a double click opens an item's details) and the system status; once the window shows, the input's
// acquisitions run. WPF: it compiles here and runs on Windows only.
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Devices;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Diagnostics;
using DRALAREN.PelsaRa.InstrumentPanel.Views.InstrumentWindow;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Maintenance;
using DRALAREN.PelsaRa.InstrumentPanel.Views.SystemStatus;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Torch;

namespace ElanHost
{
    /// <summary>
    /// Verb "panel FILE": sets the instrument up from FILE (see PanelHost) and shows the panel's
    /// views until the window is closed; input PanelHost refuses is reported and nothing is shown.
    /// </summary>
    internal static class PanelVerb
    {
        public static int Run(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ElanHost panel FILE");
                return 2;
            }
            int result = 0;
            Thread thread = new Thread(() => result = Show(args[0]));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return result;
        }

        private static int Show(string inputFile)
        {
            try
            {
                PanelHost.Start(inputFile);
            }
            catch (InvalidDataException e)
            {
                Console.Error.WriteLine("{0}: {1}", inputFile, e.Message);
                return 1;
            }
            TabControl tabs = new TabControl();
            tabs.Items.Add(new TabItem { Header = "Instrument", Content = new InstrumentWindowView() });
            tabs.Items.Add(new TabItem { Header = Resources.Devices, Content = new DevicesView() });
            tabs.Items.Add(new TabItem { Header = Resources.SchematicPanelTitle, Content = new SchematicView() });
            tabs.Items.Add(new TabItem { Header = Resources.TorchPositionPanelTitle, Content = new TorchView() });
            tabs.Items.Add(new TabItem { Header = Resources.MaintenancePanelTitle, Content = new MaintenanceView() });
            tabs.Items.Add(new TabItem { Header = Resources.DiagnosticsPanelTitle, Content = new DiagnosticsView() });
            tabs.Items.Add(new TabItem { Header = Resources.SystemStatusPanelTitle, Content = new SystemStatusView() });
            Window window = new Window { Title = Resources.InstrumentControlPanelTitle, Content = tabs, Width = 800, Height = 600 };
            window.ContentRendered += (sender, e) => new Thread(PanelHost.Acquire) { IsBackground = true }.Start();
            new Application().Run(window);
            return 0;
        }
    }
}
