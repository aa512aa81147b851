// Stand-in for the native instrument application's part in a real-time acquisition: it hands 022's
// ElanRealTimeService to the ServiceLocator, registers an observer, and replays an acquisition
// through the statics that the native code calls while it acquires.
using System;
using System.Globalization;
using System.IO;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.ElanServices.RealTime;

namespace ElanHost
{
    /// <summary>
    /// Verb "realtime FILE": one native call per line of FILE (numbers invariant, '#' starts a
    /// comment):
    ///   started | changed | stopped
    ///   signal   mode xTime yIntensity analyteIdx replicate reading totalReadings totalReplicates name mass
    ///   numeric  (the same fields as signal)
    ///   summary  mode analyteIdx mass name average sd rsd
    ///   spectral mode xMass yIntensity replicate totalReadings totalReplicates
    /// Prints what the observer receives, then the RealTimeSerializer XML of the run and whether it
    /// reads back the same.
    /// </summary>
    internal static class RealTimeVerb
    {
        public static int Run(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ElanHost realtime FILE");
                return 2;
            }
            string[] lines = File.ReadAllLines(args[0]);
            HostServices.Start();
            ElanRealTimeService service = new ElanRealTimeService();
            ServiceLocator.RealTimeService = service;
            service.AddObserver(new Observer(Console.Out));
            foreach (string line in lines)
            {
                Replay(line);
            }

            RealTimeList list = new RealTimeList();
            list.Items.Add(service.CurrentRealTime);
            string xml = RealTimeSerializer.Serialize(list);
            Console.WriteLine(xml);
            bool same = RealTimeSerializer.Serialize(RealTimeSerializer.Deserialize(xml)) == xml;
            Console.WriteLine("read back: " + (same ? "same" : "differs"));
            return same ? 0 : 1;
        }

        private static void Replay(string line)
        {
            int hash = line.IndexOf('#');
            string[] f = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 0)
            {
                return;
            }
            switch (f[0])
            {
                case "started": ElanRealTimeService.OnStarted(); break;
                case "changed": ElanRealTimeService.OnChanged(); break;
                case "stopped": ElanRealTimeService.OnStopped(); break;
                case "signal":
                    ElanRealTimeService.InjectData(new SignalData(Int(f[1]), Number(f[2]), Number(f[3]), Int(f[4]), Int(f[5]), Int(f[6]), Int(f[7]), Int(f[8]), f[9], Number(f[10])));
                    break;
                case "numeric":
                    ElanRealTimeService.InjectData(new NumericData(Int(f[1]), Number(f[2]), Number(f[3]), Int(f[4]), Int(f[5]), Int(f[6]), Int(f[7]), Int(f[8]), f[9], Number(f[10])));
                    break;
                case "summary":
                    ElanRealTimeService.InjectData(new NumericDataSummary(Int(f[1]), Int(f[2]), Number(f[3]), f[4], Number(f[5]), Number(f[6]), Number(f[7])));
                    break;
                case "spectral":
                    ElanRealTimeService.InjectData(new SpectralData(Int(f[1]), Number(f[2]), Number(f[3]), Int(f[4]), Int(f[5]), Int(f[6])));
                    break;
                default:
                    throw new FormatException("unknown call: " + line);
            }
        }

        private static int Int(string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        private static double Number(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>Prints each call it gets, with what the current real-time check holds then.</summary>
        private class Observer : IRealTimeServiceObserver
        {
            private readonly TextWriter output;

            public Observer(TextWriter output)
            {
                this.output = output;
            }

            public void OnRealTimeStarted()
            {
                Print("started");
            }

            public void OnRealTimeChanged()
            {
                Print("changed");
            }

            public void OnRealTimeStopped()
            {
                Print("stopped");
            }

            private void Print(string call)
            {
                RealTime realTime = ServiceLocator.RealTimeService.CurrentRealTime;
                output.WriteLine("{0}: {1} analytes, {2} replicates, {3} readings", call,
                    realTime.Analytes.Count, realTime.ReplicateCount, realTime.ReadingCount);
                Detector("pulse", realTime.Pulse);
                Detector("analog", realTime.Analog);
                Detector("dual", realTime.Dual);
            }

            private void Detector(string name, RealTimeDetectorResult result)
            {
                if (result.SignalValues == null && result.TableValues == null && result.SpectralValues == null && result.AnalyteAverageIntensity == null)
                {
                    return;
                }
                output.Write("  {0}:", name);
                // An analyte acquired on another detector leaves an empty (null) slot here.
                for (int a = 0; result.SignalValues != null && a < result.SignalValues.Count; a++)
                {
                    if (result.SignalValues[a] != null) output.Write(" signal[{0}]={1}", a, string.Join(",", result.GetAnalyteReadings(a)));
                }
                for (int a = 0; result.TableValues != null && a < result.TableValues.Count; a++)
                {
                    if (result.TableValues[a] != null) output.Write(" table[{0}]={1}", a, string.Join(",", result.TableValues[a]));
                }
                if (result.AnalyteAverageIntensity != null)
                {
                    output.Write(" average={0} sd={1} rsd={2}", string.Join(",", result.AnalyteAverageIntensity),
                        string.Join(",", result.AnalyteStdDev), string.Join(",", result.AnalyteRSD));
                }
                for (int r = 0; result.SpectralValues != null && r < result.SpectralValues.Count; r++)
                {
                    output.Write(" spectrum[{0}]={1} points", r, result.SpectralValues[r].Count);
                }
                output.WriteLine();
            }
        }
    }
}
