using System.Collections.Generic;
using System.Linq;

namespace DRALAREN.PelsaRa.ElanServices.RealTime
{
    /// <summary>
    /// Holds one detector's data for a realtime check. Reading and replicate counts are not stored
    /// here; they are read live from the owning RealTime.
    /// </summary>
    public class RealTimeDetectorResult
    {
        public RealTimeDetectorResult(RealTime realTime)
        {
            this.RealTime = realTime;
        }

        /// <summary>
        /// Back reference to the owning check. ReadingCount and ReplicateCount follow any later
        /// change to it.
        /// </summary>
        public RealTime RealTime { get; private set; }

        public int ReadingCount
        {
            get { return this.RealTime.ReadingCount; }
        }

        public int ReplicateCount
        {
            get { return this.RealTime.ReplicateCount; }
        }

        /// <summary>
        /// Intensity for each analyte for all readings/replicates.
        /// </summary>
        public IList<double[,]> SignalValues { get; set; }

        /// <summary>
        /// Keys are unique within each dictionary. Loading builds these with ToDictionary, which
        /// throws on a repeated key.
        /// </summary>
        public IList<IDictionary<double, double>> SpectralValues { get; set; }

        /// <summary>
        /// Reading timings for the result.
        /// </summary>
        public IList<double> Times { get; set; }

        /// <summary>
        /// Each inner list is saved and loaded as a separate group, so an inner list may have any
        /// length.
        /// </summary>
        public IList<IList<double>> TableValues { get; set; }

        /// <summary>
        /// The average intensity for each analyte across all replicates.
        /// </summary>
        public IList<double> AnalyteAverageIntensity { get; set; }

        /// <summary>
        /// The standard deviation for each analyte across all replicates.
        /// </summary>
        public IList<double> AnalyteStdDev { get; set; }

        /// <summary>
        /// The relative standard deviation for each analyte across all replicates.
        /// </summary>
        public IList<double> AnalyteRSD { get; set; }

        /// <summary>
        /// Return a list of all readings for the specified analyte and replicate.
        /// </summary>
        /// <param name="analyteIndex">Analyte index.</param>
        /// <param name="replicateIndex">Replicate index.</param>
        /// <returns>List of readings</returns>
        public IEnumerable<double> GetAnalyteReadings(int analyteIndex, int replicateIndex)
        {
            // SignalValues[analyteIndex] is indexed [replicate, reading]. The sequence is lazy, so
            // SignalValues is read only when enumerated. An index past the array bounds throws
            // then.
            return Enumerable.Range(0, this.ReadingCount).Select(x => SignalValues[analyteIndex][replicateIndex, x]);
        }

        /// <summary>
        /// Return a list of all readings for the specified analyte.
        /// </summary>
        /// <param name="analyteIndex">Analyte index.</param>
        /// <returns>List of readings</returns>
        public IEnumerable<double> GetAnalyteReadings(int analyteIndex)
        {
            // Readings come replicate by replicate. For example, 2 replicates of 3 readings give 6
            // values: replicate 0's three, then replicate 1's.
            return Enumerable.Range(0, this.ReplicateCount).SelectMany(x => GetAnalyteReadings(analyteIndex, x));
        }
    }
}
