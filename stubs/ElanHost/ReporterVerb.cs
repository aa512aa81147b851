// Stand-in for the native instrument application's part in the sample reporter (019), headless:
// it creates the ReporterController, reads the samples in the reporter's own data format
// (ReporterXmlSerializer), sets on them what the application works out itself (each sample's index,
// a QC sample's parent, the analytes' QC results: read from the same file), injects them one by one
// and prints the tables that the engine built.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DRALAREN.PelsaRa.ElanServices;
using Reporter;

namespace ElanHost
{
    /// <summary>
    /// Verb "reporter SAMPLES.xml [security] [user NAME] [ACTION...]". "security" turns enhanced
    /// security and challenging on (the screen's sign-off buttons); "user NAME" is the signed-in user,
    /// who signs each sample as it is injected and answers the screen's sign-off challenges. Each
    /// Sample element of SAMPLES.xml may hold Parent (the position, from 1, of the sample a QC sample
    /// was made from), each Analyte element the QC results named in QcResults. The saved sort order
    /// (Reporter.xml) is handed to the controller before the samples are injected, as the reporter
    /// screen does. Then the actions run in turn, each followed by the tables again:
    ///   sort analyte|mass|mode|method   saves the order in Reporter.xml and sorts the tables
    ///   sign ROW REVIEWER STATUS        a sign-off on the sample of row index ROW, through UpdateSampleData
    ///   clear                           clears the reporter
    ///   review|qcreview|approve|reject ROW[,ROW...] USER   the sign-off buttons on the rows: ESignatureArgs
    ///                                   to the host (ReporterSignOff), which answers with UpdateSampleData
    ///   view                            shows the reporter screen and calibration panel (WPF, Windows only)
    /// </summary>
    internal static class ReporterVerb
    {
        private static readonly Dictionary<string, SortOrder> SortOrders = new Dictionary<string, SortOrder>
        {
            { "analyte", SortOrder.AnalyteAscending },
            { "mass", SortOrder.MassAscending },
            { "mode", SortOrder.Mode },
            { "method", SortOrder.AsDefinedInMethod },
        };

        private static readonly Dictionary<string, Action<AnalyteData, double>> QcResults = new Dictionary<string, Action<AnalyteData, double>>
        {
            { "QcStdPercentRecovery", (analyte, value) => analyte.QcStdPercentRecovery = value },
            { "SpikePercentRecovery", (analyte, value) => analyte.SpikePercentRecovery = value },
            { "SpikePercentDifference", (analyte, value) => analyte.SpikePercentDifference = value },
            { "DuplicatePercentDifference", (analyte, value) => analyte.DuplicatePercentDifference = value },
            { "DilutionPercentDifference", (analyte, value) => analyte.DilutionPercentDifference = value },
        };

        public static int Run(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ElanHost reporter SAMPLES.xml [security] [user NAME] [sort analyte|mass|mode|method] [sign ROW REVIEWER STATUS] [review|qcreview|approve|reject ROWS USER] [clear] [view]");
                return 2;
            }
            HostServices.Start();
            EnhancedSecurityService security = (EnhancedSecurityService)ServiceLocator.EnhancedSecurityService;
            string user = null;
            int i = 1;
            for (; i < args.Length && (args[i] == "security" || args[i] == "user"); i++)
            {
                if (args[i] == "user")
                {
                    user = args[++i];
                }
                else
                {
                    security.IsSecurityEnabled = true;
                    security.IsChallengingEnabled = true;
                }
            }
            ReporterController controller = new ReporterController(false);
            ReporterXmlWriter settingsFile = new ReporterXmlWriter();
            ReporterPersistenceType settings;
            settingsFile.Read(out settings);
            controller.CurrentSortOrder = (SortOrder)settings.CurrentSortOrder;

            SampleDataModel[] samples = ReporterXmlSerializer.Deserialize(args[0]);
            Console.WriteLine("{0} samples read from {1}; sort order {2}; security {3}, user {4}", samples.Length, args[0],
                controller.CurrentSortOrder, controller.EnhancedSecurity ? "on" : "off", user ?? "none");
            if (samples.Length > 0)
            {
                ReadHostValues(args[0], samples);
            }
            foreach (SampleDataModel sample in samples)
            {
                sample.SignedBy = user;
                controller.InjectData(sample);
            }
            Print(controller);
            ReporterSignOff signOff = new ReporterSignOff(controller) { User = user };

            for (; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "sort":
                        settings.CurrentSortOrder = (int)SortOrders[args[++i]];
                        settingsFile.Write(settings);
                        controller.SortReporter((SortOrder)settings.CurrentSortOrder);
                        Console.WriteLine("== sorted by {0}, saved in Reporter.xml", controller.CurrentSortOrder);
                        break;
                    case "sign":
                        Sign(controller, int.Parse(args[i + 1], CultureInfo.InvariantCulture), args[i + 2], args[i + 3]);
                        i += 3;
                        break;
                    case "review":
                    case "qcreview":
                    case "approve":
                    case "reject":
                        SignOff(controller, signOff, args[i], args[i + 1], args[i + 2]);
                        i += 2;
                        break;
                    case "view":
                        ReporterScreen.Show(controller);
                        break;
                    case "clear":
                        controller.ClearReporter();
                        Console.WriteLine("== cleared");
                        break;
                    default:
                        Console.Error.WriteLine("unknown action " + args[i]);
                        return 2;
                }
                Print(controller);
            }
            return 0;
        }

        /// <summary>
        /// What the instrument application hands in with each sample beside the reporter's data format:
        /// its index (here its position, from 1), a QC sample's parent and the analytes' QC results.
        /// </summary>
        private static void ReadHostValues(string file, SampleDataModel[] samples)
        {
            XElement[] xSamples = XDocument.Load(file).Root.Elements("Sample").ToArray();
            for (int s = 0; s < samples.Length; s++)
            {
                samples[s].SampleIndex = (short)(s + 1);
                samples[s].ParentIndex = (short)((int?)xSamples[s].Element("Parent") ?? 0);
                XElement[] xAnalytes = xSamples[s].Elements("Analyte").ToArray();
                for (int a = 0; a < xAnalytes.Length; a++)
                {
                    foreach (KeyValuePair<string, Action<AnalyteData, double>> result in QcResults)
                    {
                        XElement value = xAnalytes[a].Element(result.Key);
                        if (value != null)
                        {
                            result.Value(samples[s].Analytes[a], (double)value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The host's answer to a sign-off: the sample as the reporter screen describes its row (table,
        /// position in it, row index), with the reviewer and status the host collected.
        /// </summary>
        private static void Sign(ReporterController controller, int rowIndex, string reviewer, string status)
        {
            SampleDataModel sample = ReporterSignOff.RowSample(controller, rowIndex);
            if (sample == null)
            {
                Console.WriteLine("== no sample at row {0}", rowIndex);
                return;
            }
            sample.ReviewedBy = reviewer;
            sample.QCReviewedBy = reviewer;
            sample.ApprovalStatus = status;
            controller.UpdateSampleData(sample);
            Console.WriteLine("== row {0} signed by {1}: {2}", rowIndex, reviewer, status);
        }

        /// <summary>A sign-off button pressed on the selected rows, as ReporterControl raises it.</summary>
        private static void SignOff(ReporterController controller, ReporterSignOff signOff, string button, string rows, string user)
        {
            signOff.User = user;
            ESignatureArgs selection = ReporterSignOff.Selection(controller, rows.Split(',').Select(r => int.Parse(r, CultureInfo.InvariantCulture)));
            switch (button)
            {
                case "review":
                    controller.AddReviewSignatures(selection);
                    break;
                case "qcreview":
                    controller.AddQCReviewSignatures(selection);
                    break;
                case "approve":
                    controller.AddApproveSignatures(selection);
                    break;
                default:
                    controller.AddRejectSignatures(selection);
                    break;
            }
        }

        private static void Print(ReporterController controller)
        {
            Console.WriteLine("==== Samples");
            PrintTables(controller.GridDataSource);
            foreach (SampleReporterTableType type in new[] { SampleReporterTableType.Intensities, SampleReporterTableType.Concentrations })
            {
                controller.SelectTableType(type);
                PrintCalibrations(controller);
            }
            controller.SelectTableType(SampleReporterTableType.Intensities);
            Console.WriteLine("==== QC");
            PrintTables(controller.QcDataSource);
            Console.WriteLine("==== Internal standards (% recovery per sample)");
            PrintTable(controller.GraphLineSource.Data);
        }

        private static void PrintTables(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                if (table.TableName != SampleReporterDataSource.Root)
                {
                    PrintTable(table);
                }
            }
        }

        private static void PrintTable(DataTable table)
        {
            // Row ids and relation keys (Guids) are left out.
            Guid id;
            List<DataColumn> columns = table.Columns.Cast<DataColumn>()
                .Where(c => c.ColumnName != SampleReporterDataSource.TableIdColumn &&
                            !table.Rows.Cast<DataRow>().Any(r => r[c] is Guid || Guid.TryParse(Convert.ToString(r[c]), out id)))
                .ToList();
            Console.WriteLine("-- {0} ({1} rows)", table.TableName, table.Rows.Count);
            Console.WriteLine(string.Join(" | ", columns.Select(c => Guid.TryParse(c.Caption, out id) ? "(" + c.Ordinal + ")" : c.Caption.Replace("\n", " "))));
            foreach (DataRow row in table.Rows)
            {
                Console.WriteLine(string.Join(" | ", columns.Select(c => Text(row[c]))));
            }
        }

        /// <summary>
        /// The calibration queries of the reporter's calibration panel, for every cell that has a calibration.
        /// </summary>
        private static void PrintCalibrations(ReporterController controller)
        {
            foreach (DataRelation relation in controller.GridDataSource.Relations)
            {
                DataTable table = relation.ChildTable;
                foreach (DataRow row in table.Rows)
                {
                    object index = row[SampleTableDefinitions.RowIndexNumberColumn];
                    if (!(index is int))
                    {
                        continue;
                    }
                    for (int c = SampleTableDefinitions.AnalyteDataColumn; c < table.Columns.Count; c++)
                    {
                        string caption = table.Columns[c].Caption;
                        if (!controller.CellHasCalibration((int)index, caption, table.TableName))
                        {
                            continue;
                        }
                        int i = (int)index;
                        Console.WriteLine("calibration row {0} {1}: slope {2} intercept {3} r {4} BEC {5} DL {6} units {7} internal std {8} points {9}",
                            i, caption,
                            Text(controller.GetCalibrationSlope(i, caption, table.TableName)),
                            Text(controller.GetCalibrationIntercept(i, caption, table.TableName)),
                            Text(controller.GetCorrelationCoefficient(i, caption, table.TableName)),
                            Text(controller.GetBackgroundEquivalentConcentration(i, caption, table.TableName)),
                            Text(controller.GetDetectionLimit(i, caption, table.TableName)),
                            controller.GetCalibrationUnits(i, caption, table.TableName),
                            controller.GetMethodHasInternalStd(i, caption, table.TableName),
                            string.Join(" ", controller.GetCalibrationPoints(i, caption, table.TableName)
                                .Select(p => "(" + Text(p.Concentration) + ", " + Text(p.Intensity) + ")")));
                    }
                }
            }
        }

        private static string Text(object value)
        {
            if (value is double)
            {
                double d = (double)value;
                return double.IsNaN(d) ? "-" : d.ToString("G6", CultureInfo.InvariantCulture);
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
