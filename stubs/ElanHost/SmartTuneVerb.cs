// Stand-in for the native instrument application's part in the SmartTune results viewer (020): it stores the results
// file where the viewer reads it, creates SmartTuneResultsView, hands it the optimisations of that file and a summary,
// and answers OnSetDacValueToInstrument as the instrument would. WPF: it compiles here and runs on Windows only.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using CommonControls;
using CommonControls.XmlSerialization;
using DRALAREN.PelsaRa;
using SmartTuneResults;

namespace ElanHost
{
    /// <summary>
    /// Verb "smarttune &lt;results.xml&gt; [uct]": shows the results of the file in the viewer until its window is
    /// closed. A DAC value that the user picks on a chart is printed, set on the instrument (here: taken as set)
    /// and handed back to the viewer with SetDacValue.
    /// </summary>
    internal static class SmartTuneVerb
    {
        public static int Run(string[] args)
        {
            // WPF windows need a single-threaded apartment.
            int exitCode = 0;
            Thread ui = new Thread(delegate() { exitCode = Show(args); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            return exitCode;
        }

        private static int Show(string[] args)
        {
            if (args.Length == 0 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: ElanHost smarttune <SmartTuneResults.xml> [uct]");
                return 2;
            }

            // The viewer reads SmartTuneResults.xml from the program directory, where the application keeps it.
            string resultsFile = Path.GetFullPath(Path.Combine(PelsaraRegistry.GetProgramDirectory() ?? "", "SmartTuneResults.xml"));
            if (!string.Equals(Path.GetFullPath(args[0]), resultsFile, StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(args[0], resultsFile, true);
            }

            OptimizationResultsData data = (OptimizationResultsData)XmlSerialization.Deserialize(resultsFile, typeof(OptimizationResultsData)) ?? new OptimizationResultsData();
            Collection<OptimizationWithName> optimizations = new Collection<OptimizationWithName>();
            StringBuilder summary = new StringBuilder();
            foreach (OptimizationResult result in data.Results)
            {
                Optimization optimization = result.Optimization;
                string name = optimization.GasDac == null ? optimization.Id.ToString() : string.Format("{0} ({1} {2} {3})", optimization.Id, optimization.GasDac.Name, optimization.GasDac.Mode, optimization.GasDac.Dac);
                optimizations.Add(new OptimizationWithName(optimization.Id, optimization.GasDac, name));
                summary.AppendLine(name + ": " + result.Status);
            }

            SmartTuneResultsView view = new SmartTuneResultsView();
            view.OnSetDacValueToInstrument += delegate(Optimization optimization, double dacValue)
            {
                Console.WriteLine("set DAC {0} = {1}", optimization.Id, dacValue);
                view.SetDacValue(optimization, dacValue);
            };
            view.SetOptimizations(args.Length > 1 && args[1] == "uct", optimizations);
            view.SetSummary(summary.ToString());
            view.ShowHeader(true);
            view.SelectOptimizationDetailsTab();
            foreach (OptimizationWithName optimization in optimizations)
            {
                Console.WriteLine("{0}: {1}", optimization.Name, view.GetStatus(optimization));
            }

            Window window = new Window { Title = "SmartTune", Content = view, Width = 900, Height = 700 };
            return new Application().Run(window);
        }
    }
}
