/*
 * Test host for the reporter: each Host swaps the global enhanced-security service for a stub that
 * reports every security feature off, and it restores the previous service on Dispose, so tests
 * wrap their work in a using block. The static builders create analytes whose intensities and
 * concentrations are all derived from one raw value. They also create samples with a fixed dataset
 * name and acquisition time. The lookups find grid columns by the start of their multi-line
 * captions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DRALAREN.PelsaRa.ElanServices;
using Reporter;

namespace Reporter.Tests
{
    /// <summary>
    /// The host's side of the reporter in the tests: hands in the security service, creates the
    /// controller, and builds samples as the instrument application fills them.
    /// </summary>
    public class Host : IDisposable
    {
        public readonly ReporterController Controller = new ReporterController(false);
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the service that is
        /// in place before the stub replaces it.
        /// </summary>
        private readonly IEnhancedSecurityService _previous = ServiceLocator.EnhancedSecurityService;

        public Host()
        {
            ServiceLocator.EnhancedSecurityService = new SecurityOff();
        }

        public void Dispose()
        {
            // ServiceLocator is static, so a Host left undisposed keeps the stub in place for any
            // later code.
            ServiceLocator.EnhancedSecurityService = _previous;
        }

        /// <summary>
        /// Derives every figure from raw: with raw 10100, NetIntensity is 10000, Concentration is
        /// 10.1 and UnfactoredConcentration is 5.05; the RSDs are fixed at 2.0, 2.5 and 3.0.
        /// </summary>
        public static AnalyteData Analyte(string name, double mass, double raw, ModeType mode = ModeType.ModeStandard,
                                          string acqEnv = "Std", int order = 0, string acqEnvOrder = null)
        {
            return new AnalyteData(new HeaderData(mass, name, "cps", "ppb", acqEnvOrder, null, acqEnv, "", null, mode, order))
            {
                RawIntensity = raw,
                NetIntensity = raw - 100,
                RawIntensityRSD = 2.0,
                NetIntensityRSD = 2.5,
                Concentration = raw / 1000,
                ConcentrationRSD = 3.0,
                UnfactoredConcentration = raw / 2000,
                UnfactoredConcentrationRSD = 3.0,
            };
        }

        public static SampleDataModel Sample(string id, string method, params AnalyteData[] analytes)
        {
            var sample = new SampleDataModel { SampleId = id, MethodFileName = method, DatasetFileName = "Run.dat", AcquisitionTime = new DateTime(2026, 12, 13) };
            sample.Analytes.AddRange(analytes);
            return sample;
        }

        public static DataTable Table(DataSet dataSet, string name)
        {
            return dataSet.Tables[name];
        }

        /// <summary>Values of a column, by caption prefix (e.g. "Cu 63"), row by row.</summary>
        public static List<object> Column(DataTable table, string captionStart)
        {
            // Matches by prefix because captions span lines, as in "Cu 63\nKED He\n(cps)"; First
            // takes the earliest match and throws if no column matches.
            var column = table.Columns.Cast<DataColumn>().First(c => c.Caption.StartsWith(captionStart));
            return table.Rows.Cast<DataRow>().Select(r => r[column]).ToList();
        }

        public static string Caption(DataTable table, string captionStart)
        {
            return table.Columns.Cast<DataColumn>().First(c => c.Caption.StartsWith(captionStart)).Caption;
        }

        /// <summary>
        /// Every flag is false and the folder and user are empty strings; GenerateDbPassword throws
        /// NotSupportedException.
        /// </summary>
        private class SecurityOff : IEnhancedSecurityService
        {
            public bool IsSecurityEnabled { get { return false; } }
            public bool IsQCSignoffEnabled { get { return false; } }
            public bool IsChallengingEnabled { get { return false; } }
            public string ProjectFolder { get { return ""; } }
            public void EnableUI() { }
            public void DisableUI() { }
            public string GenerateDbPassword() { throw new NotSupportedException(); }
            public string GetLoggedInUser() { return ""; }
            public bool SvcBrowseForFolderEs(ref string selectedFolder, string initialPath) { return false; }
            public bool SvcBrowseForFilesEs(ref string selectedFile, string initialPath, string filter) { return false; }
        }
    }
}
