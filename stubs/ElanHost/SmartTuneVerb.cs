// Stand-in for the native instrument application's part in the SmartTune results viewer (020): it stores the results
// file where the viewer reads it, creates SmartTuneResultsView, hands it the optimisations of that file and a summary,
// selects, clears and refreshes optimisations as its input says, and answers OnSetDacValueToInstrument as the
// instrument would. WPF: it compiles here and runs on Windows only.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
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
    /// Verb "smarttune RESULTS.xml [uct] [STEP...]": hands the viewer the optimisations of the file, runs the steps
    /// in turn, each printing "STEP NAME: status" (GetStatus of that optimisation), and shows the results until the
    /// window is closed. OPT is an optimisation's Id (the file's first optimisation with that Id):
    ///   select OPT              SetCurrentOptimization, as the application shows an optimisation's results
    ///   clear OPT               ClearCurrentOptimization, as the application starts that optimisation
    ///   refresh OPT RESULTS.xml the optimisation has finished: the new results file replaces the stored one, then
    ///                           RefreshCurrentOptimization
    /// Without steps each optimisation of the file is selected in turn. A DAC value that the user picks on a chart
    /// is printed, set on the instrument (here: taken as set) and handed back to the viewer with SetDacValue.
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
                Console.Error.WriteLine(Usage);
                return 2;
            }

            // The viewer reads SmartTuneResults.xml from the program directory, where the application keeps it.
            string resultsFile = Path.GetFullPath(Path.Combine(PelsaraRegistry.GetProgramDirectory() ?? "", "SmartTuneResults.xml"));
            StoreResults(args[0], resultsFile);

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
            bool uct = args.Length > 1 && args[1] == "uct";
            view.SetOptimizations(uct, optimizations);
            view.SetSummary(summary.ToString());
            view.ShowHeader(true);
            view.SelectOptimizationDetailsTab();
            List<string> steps = args.Skip(uct ? 2 : 1).ToList();
            if (steps.Count == 0)
            {
                foreach (OptimizationWithName optimization in optimizations)
                {
                    view.SetCurrentOptimization(optimization);
                    Console.WriteLine("select {0}: {1}", optimization.Name, view.GetStatus(optimization));
                }
            }

            for (int i = 0; i < steps.Count; i += 2)
            {
                string step = steps[i], id = i + 1 < steps.Count ? steps[i + 1] : "";
                OptimizationWithName optimization = optimizations.FirstOrDefault(o => o.Id.ToString() == id);
                if (optimization == null)
                {
                    Console.Error.WriteLine("no optimisation '{0}' in the file; {1}", id, Usage);
                    return 2;
                }

                switch (step)
                {
                    case "select":
                        view.SetCurrentOptimization(optimization);
                        break;
                    case "clear":
                        view.ClearCurrentOptimization(optimization);
                        break;
                    case "refresh" when i + 2 < steps.Count && File.Exists(steps[i + 2]):
                        StoreResults(steps[i + 2], resultsFile);
                        view.RefreshCurrentOptimization(optimization);
                        i++;
                        break;
                    default:
                        Console.Error.WriteLine(Usage);
                        return 2;
                }

                Console.WriteLine("{0} {1}: {2}", step, optimization.Name, view.GetStatus(optimization));
            }

            Window window = new Window { Title = "SmartTune", Content = view, Width = 900, Height = 700 };
            return new Application().Run(window);
        }

        private const string Usage = "usage: ElanHost smarttune RESULTS.xml [uct] [select OPT] [clear OPT] [refresh OPT RESULTS.xml] ...";

        /// <summary>Stores a results file where the viewer reads it, as the application does after an optimisation.</summary>
        private static void StoreResults(string file, string resultsFile)
        {
            if (!string.Equals(Path.GetFullPath(file), resultsFile, StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(file, resultsFile, true);
            }
        }
    }
}
