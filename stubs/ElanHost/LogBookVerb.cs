// Stand-in for the native instrument application's part in the log book (002): it sets the system
// information and diagnostic parameter providers (the filter list's edits answered from the input
// file), opens its current condition and mass calibration files, initialises the instrument parameter
// manager with 022's applier, records the performance checks of an input file as it does after each
// check, and shows LogBookView. WPF: runs on Windows only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DRALAREN.PelsaRa.LogBook.Models;
using DRALAREN.PelsaRa.LogBook.Models.Comparers;
using DRALAREN.PelsaRa.LogBook.Models.Operators;
using DRALAREN.PelsaRa.PelsaRaSettings;

namespace ElanHost
{
    /// <summary>
    /// Verb "logbook FILE": one item per line of FILE (names without spaces, numbers invariant, '#'
    /// starts a comment):
    ///   system     gamax(true|false) reportFolder optimizeFolder tuningFolder
    ///   parameter  mnemonic displayName unit              (a diagnostic parameter)
    ///   filter     name mnemonic...                       (a diagnostic parameter filter)
    ///   edit       n [name mnemonic...]                   (a filter of the list as the user's n-th edit
    ///                                                      of the filter list leaves it; "edit n"
    ///                                                      alone: it leaves none; an edit without
    ///                                                      such lines is cancelled)
    ///   files      conditionFile massCalFile              (the application's current .dac and .tun,
    ///                                                      found from FILE's folder)
    ///   check      mode(Std|Ked|Drc|Lab) sampleId time(ISO 8601) method   (starts a record)
    ///   analyte    name displayName unit intensity
    ///   intensity  name displayName analyte [comparer target]...
    ///   expression name displayName leftAnalyte operator rightAnalyte [comparer target]...
    ///   condition  name displayName unit std ked drc      ('-' for no value)
    ///   diagnostic name value
    ///   masscal    mass measuredMass measuredPeakWidth massCalDac resolutionDac
    ///   note       text...
    /// Comparers and operators are named as in ComparerType and OperatorType.
    /// </summary>
    internal static class LogBookVerb
    {
        public static int Run(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ElanHost logbook FILE");
                return 2;
            }

            HostServices.Start();
            // The application's settings, from Pelsara.xml in its folder (the working directory) where
            // there is one; LogBookMaxRecordsEachMode caps the records of each mode.
            if (File.Exists(PelsaraXmlWriter.PelsaraXmlFileName))
            {
                PelsaraXmlWriter.Instance.Deserialize(Path.GetFullPath(PelsaraXmlWriter.PelsaraXmlFileName));
            }
            var systemInfo = new SystemInfoProvider { IsUctType = true, IsInstrumentControlSession = true };
            var diagnostics = new DiagnosticParameterProvider();
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            int written = 0;
            PerformanceCheck check = null;
            foreach (string line in File.ReadAllLines(args[0]))
            {
                int hash = line.IndexOf('#');
                string[] f = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                {
                    continue;
                }
                if (f[0] == "check" && check != null)
                {
                    PerformanceCheckManager.Instance.AddPerformanceCheck(check);
                    written++;
                }
                check = Read(f, check, systemInfo, diagnostics, folder);
            }
            if (check != null)
            {
                PerformanceCheckManager.Instance.AddPerformanceCheck(check);
                written++;
            }
            Console.WriteLine("{0} performance checks recorded in {1}", written, PerformanceCheckManager.Instance.StorageFile);

            SystemInfo.Instance.SetSystemInfoProvider(systemInfo);
            DiagnosticParameterManager.Instance.SetDiagnosticParameterProvider(diagnostics);
            InstrumentParameterManager.Instance.Initialize(new DRALAREN.PelsaRa.LogBook.Models.InstrumentParameterApplier());

            // WPF wants a single-threaded apartment.
            var ui = new Thread(ShowLogBook);
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            return 0;
        }

        private static void ShowLogBook()
        {
            var window = new System.Windows.Window
            {
                Title = "LogBook",
                Width = 1000,
                Height = 700,
                Content = new DRALAREN.PelsaRa.LogBook.Views.LogBookView()
            };
            new System.Windows.Application().Run(window);
        }

        private static PerformanceCheck Read(string[] f, PerformanceCheck check, SystemInfoProvider systemInfo, DiagnosticParameterProvider diagnostics, string folder)
        {
            switch (f[0])
            {
                case "system":
                    systemInfo.IsGamaX = bool.Parse(f[1]);
                    systemInfo.ReportOutputFolder = f[2];
                    systemInfo.OptimizeFolder = f[3];
                    systemInfo.TuningFolder = f[4];
                    break;
                case "parameter":
                    diagnostics.Parameters[f[1]] = new DiagnosticParameter { Name = f[1], DisplayName = f[2], Unit = f[3] };
                    break;
                case "filter":
                    diagnostics.Filters.Add(Filter(f.Skip(1)));
                    break;
                case "edit":
                    int edit = int.Parse(f[1], CultureInfo.InvariantCulture);
                    if (!diagnostics.Edits.ContainsKey(edit))
                    {
                        diagnostics.Edits[edit] = new List<DiagnosticParameterFilter>();
                    }
                    if (f.Length > 2)
                    {
                        diagnostics.Edits[edit].Add(Filter(f.Skip(2)));
                    }
                    break;
                case "files":
                    LoadFile(ELANFILE_TYPE.ELANFILE_CONDITION, Path.Combine(folder, f[1]));
                    LoadFile(ELANFILE_TYPE.ELANFILE_MASSCAL, Path.Combine(folder, f[2]));
                    break;
                case "check":
                    return new PerformanceCheck
                    {
                        PerformanceCheckMode = (PerformanceCheckMode)Enum.Parse(typeof(PerformanceCheckMode), f[1]),
                        SampleId = f[2],
                        AcquisitionTime = DateTime.Parse(f[3], CultureInfo.InvariantCulture),
                        Method = f[4]
                    };
                case "analyte":
                    check.Analytes.Add(new Analyte { Name = f[1], DisplayName = f[2], Unit = f[3], Intensity = Number(f[4]) });
                    break;
                case "intensity":
                    AddResult(check, new IntensityAnalysisResult { Analyte = check.Analytes[f[3]] }, f, 4);
                    break;
                case "expression":
                    AddResult(check, new ExpressionAnalysisResult
                    {
                        LeftAnalyte = check.Analytes[f[3]],
                        Operator = LogBookOperator.GetOperator((OperatorType)Enum.Parse(typeof(OperatorType), f[4])),
                        RightAnalyte = check.Analytes[f[5]]
                    }, f, 6);
                    break;
                case "condition":
                    check.Conditions.Add(new Condition
                    {
                        Name = f[1], DisplayName = f[2], Unit = f[3],
                        Value = f.Skip(4).Select(x => x == "-" ? (double?)null : Number(x)).ToArray()
                    });
                    break;
                case "diagnostic":
                    check.Diagnostics.Add(new Diagnostic { Name = f[1], Value = f[2] });
                    break;
                case "masscal":
                    check.MassCalibration.Add(new MassCalibrationEntry
                    {
                        Mass = Number(f[1]), MeasuredMass = Number(f[2]), MeasuredPeakWidth = Number(f[3]),
                        MassCalDacValue = Number(f[4]), ResolutionDacValue = Number(f[5])
                    });
                    break;
                case "note":
                    check.Note = string.Join(" ", f.Skip(1));
                    break;
                default:
                    throw new FormatException("unknown line: " + string.Join(" ", f));
            }
            return check;
        }

        private static void LoadFile(ELANFILE_TYPE fileType, string fileName)
        {
            if (!Module1.LoadFile(fileType, fileName))
            {
                Console.WriteLine("{0} could not be loaded: {1}", fileType, fileName);
            }
        }

        private static DiagnosticParameterFilter Filter(IEnumerable<string> nameAndMnemonics)
        {
            var filter = new DiagnosticParameterFilter { Name = nameAndMnemonics.First() };
            foreach (string mnemonic in nameAndMnemonics.Skip(1))
            {
                filter.ContainedParameterMnemonics.Add(mnemonic);
            }
            return filter;
        }

        private static void AddResult(PerformanceCheck check, AnalysisResult result, string[] f, int criteriaStart)
        {
            result.Name = f[1];
            result.DisplayName = f[2];
            for (int i = criteriaStart; i + 1 < f.Length; i += 2)
            {
                result.Criterias.Add(new Criteria
                {
                    AnalysisResult = result,
                    Comparer = LogBookComparer.GetComparer((ComparerType)Enum.Parse(typeof(ComparerType), f[i])),
                    Target = Number(f[i + 1])
                });
            }
            check.AnalysisResults.Add(result);
        }

        private static double Number(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
