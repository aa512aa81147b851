/*
 * Tests ElanRealTimeService and RealTimeSerializer. The first test registers the service in
 * ServiceLocator inside a Host, drives acquisition through the static entry points (started, data,
 * changed, more data, stopped), checks the observer's calls and CurrentRealTime, then checks a
 * serialize, deserialize, serialize round trip. The other tests check that another data version is
 * refused and that numbers survive a comma-decimal culture. The tests share statics, so the
 * assembly runs them one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.ElanServices.RealTime;
using Xunit;

namespace ElanServices.Tests
{
    public class RealTimeTests
    {
        /// <summary>
        /// Keeps the observer callbacks as strings in arrival order, so one assertion can check
        /// both the set of calls and their order.
        /// </summary>
        private class Recorder : IRealTimeServiceObserver
        {
            public readonly List<string> Calls = new List<string>();

            public void OnRealTimeStarted() { Calls.Add("started"); }
            public void OnRealTimeChanged() { Calls.Add("changed"); }
            public void OnRealTimeStopped() { Calls.Add("stopped"); }
        }

        /// <summary>
        /// The serializer works on a RealTimeList, and Deserialize returns a sequence, so a single
        /// RealTime is wrapped here and read back with Single().
        /// </summary>
        private static RealTimeList List(RealTime realTime)
        {
            RealTimeList list = new RealTimeList();
            list.Items.Add(realTime);
            return list;
        }

        // Pb on the pulse detector, Cd on the analog one: each detector holds an empty slot for the other's analyte.
        [Fact]
        public void AcquisitionThroughTheNativeEntryPointsReachesTheObserverAndReadsBack()
        {
            using (new Host())
            {
                ElanRealTimeService service = new ElanRealTimeService();
                // Host.Dispose sets ServiceLocator.RealTimeService back to null, so this
                // registration ends with the test.
                ServiceLocator.RealTimeService = service;
                Recorder recorder = new Recorder();
                service.AddObserver(recorder);

                ElanRealTimeService.OnStarted();
                for (int replicate = 0; replicate < 2; replicate++)
                {
                    for (int reading = 0; reading < 2; reading++)
                    {
                        // The value 100 * replicate + reading gives Pb 0, 1, 100, 101, and 10 *
                        // replicate + reading gives Cd 0, 1, 10, 11, which the assertions expect
                        // in that order. The padded " Pb " is expected back as "Pb".
                        ElanRealTimeService.InjectData(new SignalData(0, reading, 100 * replicate + reading, 0, replicate, reading, 2, 2, " Pb ", 208));
                        ElanRealTimeService.InjectData(new SignalData(1, reading, 10 * replicate + reading, 1, replicate, reading, 2, 2, "Cd", 114));
                    }
                    // Gives one table value per replicate, 50 + replicate for Pb (50, 51) and 5 +
                    // replicate for Cd (5, 6).
                    ElanRealTimeService.InjectData(new NumericData(0, replicate, 50 + replicate, 0, replicate, 1, 2, 2, "Pb", 208));
                    ElanRealTimeService.InjectData(new NumericData(1, replicate, 5 + replicate, 1, replicate, 1, 2, 2, "Cd", 114));
                }
                ElanRealTimeService.OnChanged();
                ElanRealTimeService.InjectData(new NumericDataSummary(1, 0, 208, "Pb", 12.5, 0.5, 4));
                // Two points at mass 207.5, one for each replicate. The second point's 4.5 is
                // expected under Dual.SpectralValues[1].
                ElanRealTimeService.InjectData(new SpectralData(2, 207.5, 3.25, 0, 2, 2));
                ElanRealTimeService.InjectData(new SpectralData(2, 207.5, 4.5, 1, 2, 2));
                ElanRealTimeService.OnStopped();

                Assert.Equal(new[] { "started", "changed", "stopped" }, recorder.Calls);
                RealTime realTime = service.CurrentRealTime;
                Assert.Equal(new[] { "Pb", "Cd" }, realTime.Analytes.Select(x => x.DisplayName));
                Assert.Equal(new double[] { 0, 1, 100, 101 }, realTime.Pulse.GetAnalyteReadings(0));
                Assert.Equal(new double[] { 50, 51 }, realTime.Pulse.TableValues[0]);
                Assert.Equal(12.5, realTime.Analog.AnalyteAverageIntensity[0]);
                // Spectral replicates are zero-based like the others: two replicates count as two.
                Assert.Equal(2, realTime.ReplicateCount);
                Assert.Equal(4.5, realTime.Dual.SpectralValues[1][207.5]);

                // Serializing what was read back must give the same XML, so nothing is lost or
                // reordered in either direction.
                string xml = RealTimeSerializer.Serialize(List(realTime));
                RealTime back = RealTimeSerializer.Deserialize(xml).Single();
                Assert.Equal(new double[] { 0, 1, 100, 101 }, back.Pulse.GetAnalyteReadings(0));
                // After the round trip, the analog slot for Pb comes back null, not as an empty
                // array.
                Assert.Null(back.Analog.SignalValues[0]);
                Assert.Null(back.Analog.TableValues[0]);
                Assert.Equal(new double[] { 0, 1, 10, 11 }, back.Analog.GetAnalyteReadings(1));
                Assert.Equal(new double[] { 5, 6 }, back.Analog.TableValues[1]);
                Assert.Equal(xml, RealTimeSerializer.Serialize(List(back)));
            }
        }

        [Fact]
        public void DataOfAnotherVersionIsRefused()
        {
            // Rewrites only the version attribute of valid XML, so the refusal can come from
            // nothing but the version check.
            string xml = RealTimeSerializer.Serialize(List(new RealTime())).Replace("Version=\"1\"", "Version=\"2\"");
            Assert.Throws<ArgumentException>(() => RealTimeSerializer.Deserialize(xml));
        }

        [Fact]
        public void NumbersReadBackUnderACommaDecimalCulture()
        {
            // Kept so the finally block can restore it, and later tests on this thread do not run
            // under German formatting.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 207.5 as "207,5". Every value below has a fraction, so formatting or
            // parsing by culture would change it on the way back.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                RealTime realTime = new RealTime { ReplicateCount = 1, ReadingCount = 2 };
                realTime.Analytes.Add(new Analyte { DisplayName = "Pb", Mass = 207.5 });
                // One replicate row of two readings, matching ReadingCount = 2.
                // GetAnalyteReadings(0) should give 1.5, 2.25.
                realTime.Pulse.SignalValues = new List<double[,]> { new double[,] { { 1.5, 2.25 } } };
                // The second dictionary is empty, to check that an empty spectrum is still read
                // back as an entry of its own.
                realTime.Pulse.SpectralValues = new List<IDictionary<double, double>> { new Dictionary<double, double> { { 207.5, 0.75 } }, new Dictionary<double, double>() };
                realTime.Pulse.Times = new List<double> { 0.125 };

                RealTime back = RealTimeSerializer.Deserialize(RealTimeSerializer.Serialize(List(realTime))).Single();

                Assert.Equal(207.5, back.Analytes[0].Mass);
                Assert.Equal(new[] { 1.5, 2.25 }, back.Pulse.GetAnalyteReadings(0));
                Assert.Equal(0.75, back.Pulse.SpectralValues[0][207.5]);
                Assert.Empty(back.Pulse.SpectralValues[1]);
                Assert.Equal(0.125, back.Pulse.Times[0]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
