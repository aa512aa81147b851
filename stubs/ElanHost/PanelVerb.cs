// Stand-in for the native instrument application's showing of the instrument panel (021): after PanelHost
// has filled the services and DeviceManager, it shows the panel's views in one window. WPF: it compiles here
// and runs on Windows only.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using DRALAREN.PelsaRa.InstrumentPanel.Properties;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Devices;
using DRALAREN.PelsaRa.InstrumentPanel.Views.Diagnostics;

namespace ElanHost
{
    /// <summary>
    /// Verb "panel FILE": sets the instrument up from FILE (see PanelHost) and shows the panel's
    /// views until the window is closed.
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
            Thread thread = new Thread(() => Show(args[0]));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return 0;
        }

        private static void Show(string inputFile)
        {
            PanelHost.Start(inputFile);
            TabControl tabs = new TabControl();
            tabs.Items.Add(new TabItem { Header = Resources.DevicesPumpTabTitle, Content = new PeristalticView() });
            tabs.Items.Add(new TabItem { Header = Resources.DevicesAutosamplerTabTitle, Content = new AutoSamplerView() });
            tabs.Items.Add(new TabItem { Header = Resources.DevicesPC3TabTitle, Content = new PC3View() });
            tabs.Items.Add(new TabItem { Header = Resources.SchematicPanelTitle, Content = new SchematicView() });
            Window window = new Window { Title = Resources.InstrumentControlPanelTitle, Content = tabs, Width = 800, Height = 600 };
            new Application().Run(window);
        }
    }
}
