using System.Collections.Generic;

namespace DRALAREN.PelsaRa.ElanServices.RealTime
{
    /// <summary>
    /// This class supports the RealTime check.
    /// </summary>
    public class RealTime
    {
        /// <summary>
        /// All three results are created pointing back at this instance, so they share its counts
        /// from the start.
        /// </summary>
        public RealTime()
        {
            Analytes = new List<Analyte>();
            Analog = new RealTimeDetectorResult(this);
            Pulse = new RealTimeDetectorResult(this);
            Dual = new RealTimeDetectorResult(this);
        }

        /// <summary>
        /// Collection of analytes used in the realtime check.
        /// </summary>
        public IList<Analyte> Analytes { get; set; }

        /// <summary>
        /// Number of replicates.
        /// </summary>
        public int ReplicateCount { get; set; }

        /// <summary>
        /// Number of readings.
        /// </summary>
        public int ReadingCount { get; set; }

        /// <summary>
        /// Result for the analog detector.
        /// </summary>
        public RealTimeDetectorResult Analog { get; set; }

        /// <summary>
        /// Result for the pulse detector.
        /// </summary>
        public RealTimeDetectorResult Pulse { get; set; }

        /// <summary>
        /// Result for the dual detector.
        /// </summary>
        public RealTimeDetectorResult Dual { get; set; }

        /// <summary>
        /// Return a list of the result for all detectors.
        /// </summary>
        public IList<RealTimeDetectorResult> Detectors
        {
            get
            {
                // Builds a new list on every call, in the order Pulse, Analog, Dual. A detector
                // property set to null appears as a null entry.
                return new List<RealTimeDetectorResult>() { Pulse, Analog, Dual };
            }
        }
    }
}
