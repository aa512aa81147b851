// Stand-in for the instrument application's part in the acquisition environment editor (015): it
// sets the audit trail service, creates AcquisitionEnvironmentController, loads it with the
// environments of a file, shows its view in a window (015 itself asks for added environments and
// confirms removals), and writes the environments and the audit trail when the window closes.
// WPF: compiles here, runs on Windows only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using CommonControls;
using CommonControls.EnhancedSecurity;
using DRALAREN.Lanritro.AcquisitionEnvironment;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;
using DRALAREN.PelsaRa.Utility;

namespace ElanHost
{
    /// <summary>
    /// Verb "acqenv &lt;InstrumentType&gt; &lt;gas channels&gt; &lt;input file&gt; [output file]". The file holds
    /// "delays;pressurize;exhaust;channel" and one environment a line,
    /// "id;name;gas;channel;mode;flow;flow delay;RPa;RPq;default QID;DACs linked;settling delay"
    /// (an empty flow is none; no environment lines give the defaults), and "audit REASON|reject" as
    /// the upgrade verb takes it (enhanced security on, each change challenged and answered with
    /// REASON or rejected; without the line security is off). Closing the window writes
    /// the environments in the same form (to the output file, else to the console) and the audit
    /// trail, or, when they have errors, discards the audit trail and writes nothing. An I_SeriesSQ
    /// has no gas cell and the editor loads nothing for it, so the verb refuses it (exit code 2).
    /// </summary>
    internal static class AcqEnvVerb
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static int Run(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: ElanHost acqenv <InstrumentType> <gas channels> <input file> [output file]");
                return 2;
            }
            var instrumentType = (InstrumentType)Enum.Parse(typeof(InstrumentType), args[0]);
            if (instrumentType == InstrumentType.I_SeriesSQ)
            {
                Console.Error.WriteLine("acqenv: an I_SeriesSQ has no gas cell; the acquisition environment editor loads nothing for it.");
                return 2;
            }
            var numGasChannels = int.Parse(args[1], Invariant);
            var delays = new[] { 60, 60, 60 };
            var items = new List<AcqEnvItemModel>();
            string audit = null;
            foreach (var line in File.ReadAllLines(args[2]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                var f = line.Split(';');
                if (line.StartsWith("audit "))
                    audit = line.Substring("audit ".Length).Trim();
                else if (f[0] == "delays")
                    delays = f.Skip(1).Select(d => int.Parse(d, Invariant)).ToArray();
                else
                    items.Add(new AcqEnvItemModel(int.Parse(f[0], Invariant), f[1], f[2],
                        (ChannelEnum)Enum.Parse(typeof(ChannelEnum), f[3]), (Mode)Enum.Parse(typeof(Mode), f[4]),
                        f[5].Length == 0 ? (double?)null : double.Parse(f[5], Invariant), int.Parse(f[6], Invariant),
                        double.Parse(f[7], Invariant), double.Parse(f[8], Invariant), bool.Parse(f[9]), bool.Parse(f[10]),
                        int.Parse(f[11], Invariant)));
            }
            var output = args.Length > 3 ? args[3] : null;
            AuditTrailServiceLocator.AuditTrailService = HostAuditTrailService.For(audit, Console.Out);

            var result = 0;
            var ui = new Thread(() => result = Edit(instrumentType, numGasChannels, delays, items, output));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            return result;
        }

        private static int Edit(InstrumentType instrumentType, int numGasChannels, int[] delays,
            List<AcqEnvItemModel> items, string output)
        {
            var controller = new AcquisitionEnvironmentController(instrumentType, numGasChannels);
            var types = new AcqEnvTypeList();
            types.Merge(new AcqEnvTypeList(items.Select(i => new AcqEnvType(i.AcqEnvId, i.AcqName)).ToList()));
            controller.SetAcquisitionEnvironmentData(delays[0], delays[1], delays[2], items, types);

            var viewModel = controller.AcquisitionEnvironmentViewModel;
            var window = new Window { Title = "Acquisition environments", Content = controller.AcquisitionEnvironmentView, Width = 900, Height = 600 };
            viewModel.OnGasDelaysChanged += (pressurize, exhaust, channel, flowDelays) =>
                Console.WriteLine("delays: {0} {1} {2}; flow delays: {3}", pressurize, exhaust, channel,
                    string.Join(", ", flowDelays.Select(d => d.Key + " " + d.Value)));
            viewModel.OnAssigedGasesChanged += assigned =>
                Console.WriteLine("assigned: " + string.Join(", ", assigned.Select(i => i.AcqName + " " + i.Channel)));
            window.Closing += (s, e) => controller.ForceUpdates();
            new Application().Run(window);

            var save = !controller.HasErrors;
            controller.WriteAuditTrails(save);
            if (!save)
            {
                Console.Error.WriteLine("The environments have errors; nothing written.");
                return 1;
            }
            var data = controller.GetAcqEnvItemData;
            var lines = new List<string> { string.Format(Invariant, "delays;{0};{1};{2}", data.PressurizeDelay, data.ExhaustDelay, data.ChannelDelay) };
            lines.AddRange(data.AcqEnvItems.Select(i => string.Format(Invariant, "{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}",
                i.AcqEnvId, i.AcqName, i.GasName, i.Channel, i.Mode, i.Flow, i.Delay, i.Rpa, i.Rpq, i.DefaultQid, i.DacsLinked, i.SettlingDelay)));
            if (output == null)
                lines.ForEach(Console.WriteLine);
            else
                File.WriteAllLines(output, lines);
            return 0;
        }
    }
}
