/*
 * Loads the log book file once, on the first call that needs the checks, into one observable
 * collection per mode, and rewrites the whole file after every add, delete, undo or update.
 * Deletions are pushed as batches of (former index, check) pairs onto a per-mode stack held only
 * in memory. Undo pops the last batch and reinserts it, and both delete and undo raise
 * CanUndoChanged with the mode's new state. Read and write failures come out as
 * StorageFileAccessException, while a file that does not parse is deleted and reported as
 * StorageFileInvalidException. A failed load caches nothing, so the next call tries again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using DRALAREN.PelsaRa.LogBook.Models.Comparers;
using DRALAREN.PelsaRa.LogBook.Models.Exceptions;
using DRALAREN.PelsaRa.LogBook.Models.Operators;
using DRALAREN.PelsaRa.LogBook.Properties;
using DRALAREN.PelsaRa.PelsaRaSettings;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    /// <summary>
    /// Keeps the performance checks of every mode in one XML storage file, newest first, at most
    /// Pelsara.xml's LogBookMaxRecordsEachMode per mode. Deletions can be undone per mode until the
    /// log book closes.
    /// </summary>
    public class PerformanceCheckManager
    {
        /// <summary>
        /// Created with the type, but reads nothing yet; its file sits under the user's local
        /// application data folder in PelsaRa\LogBook.
        /// </summary>
        private static readonly PerformanceCheckManager _instance = new PerformanceCheckManager(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PelsaRa", "LogBook", "PerformanceChecks.xml"));

        private readonly string _storageFile;
        /// <summary>
        /// Null until Checks first loads it; once set, every mode has an entry.
        /// </summary>
        private Dictionary<PerformanceCheckMode, ObservableCollection<PerformanceCheck>> _checks;
        /// <summary>
        /// For each mode, a stack of deletion batches, each a list of (index the check had, check)
        /// pairs with the highest index first. Never written to the storage file.
        /// </summary>
        private readonly Dictionary<PerformanceCheckMode, Stack<List<KeyValuePair<int, PerformanceCheck>>>> _deleted =
            new Dictionary<PerformanceCheckMode, Stack<List<KeyValuePair<int, PerformanceCheck>>>>();

        /// <summary>
        /// Only keeps the path; the file is first read when a method needs the checks.
        /// </summary>
        public PerformanceCheckManager(string storageFile)
        {
            _storageFile = storageFile;
        }

        public static PerformanceCheckManager Instance
        {
            get { return _instance; }
        }

        public event EventHandler<CanUndoChangedEventArg> CanUndoChanged;

        public string StorageFile
        {
            get { return _storageFile; }
        }

        /// <summary>
        /// The mode's checks, newest first. The same collection is returned on every call and
        /// follows every later change.
        /// </summary>
        public ObservableCollection<PerformanceCheck> GetPerformanceChecks(PerformanceCheckMode mode)
        {
            // The first call may load the file and so throw either storage exception.
            return Checks[mode];
        }

        /// <summary>
        /// The instrument application's entry: records a check that has just run. The mode's
        /// oldest checks go once the mode holds more than Pelsara.xml's LogBookMaxRecordsEachMode.
        /// </summary>
        public void AddPerformanceCheck(PerformanceCheck performanceCheck)
        {
            var checks = Checks[performanceCheck.PerformanceCheckMode];
            // Inserted at the front to keep the newest first.
            checks.Insert(0, performanceCheck);
            int max = PelsaraXmlWriter.Instance.LogBookMaxRecordsEachMode;
            // Trims from the end, which holds the oldest. With a maximum of 3 and 3 checks held,
            // the insert makes 4 and one is removed. A maximum of 0 or less removes every check,
            // the new one too, and the Count > 0 test ends the loop. Trimmed checks cannot be
            // undone.
            while (checks.Count > max && checks.Count > 0)
            {
                checks.RemoveAt(checks.Count - 1);
            }

            Save();
        }

        public void DeletePerformanceCheck(IEnumerable<PerformanceCheck> performanceChecks, PerformanceCheckMode mode)
        {
            // Distinct keeps a check passed twice from being removed twice. IndexOf compares
            // references, since PerformanceCheck does not override Equals, and gives -1 for checks
            // not in this mode, which are dropped.
            var checks = Checks[mode];
            // Kept with their places, highest first, so that undo puts each back where it was.
            var removed = performanceChecks.Distinct().Select(x => new KeyValuePair<int, PerformanceCheck>(checks.IndexOf(x), x))
                .Where(x => x.Key >= 0).OrderByDescending(x => x.Key).ToList();
            // Nothing of this mode was passed, so there is no save, no undo entry and no event.
            if (removed.Count == 0)
            {
                return;
            }

            // Removing the highest index first keeps the lower indices valid: with checks at 1 and
            // 3, removing 1 first would move the other to 2.
            foreach (var item in removed)
            {
                checks.RemoveAt(item.Key);
            }

            // The batch is pushed only after the save returns, so a failed save leaves nothing to
            // undo.
            Save();
            UndoStack(mode).Push(removed);
            RaiseCanUndoChanged(mode);
        }

        public bool CanUndoDelete(PerformanceCheckMode mode)
        {
            // Asking creates the mode's empty stack if it has none.
            return UndoStack(mode).Count > 0;
        }

        /// <summary>
        /// Puts back the mode's last deleted checks.
        /// </summary>
        public void UndoDeletePerformanceCheck(PerformanceCheckMode mode)
        {
            var stack = UndoStack(mode);
            if (stack.Count == 0)
            {
                return;
            }

            var checks = Checks[mode];
            // Reinserted lowest index first so each lands where it was. From A,B,C,D,E with B (1)
            // and D (3) deleted, A,C,E gets B at 1, giving A,B,C,E, then D at 3, giving A,B,C,D,E.
            // Indices are the places at deletion time; if the mode has shrunk since, Math.Min puts
            // the check at the end instead.
            foreach (var item in stack.Pop().OrderBy(x => x.Key))
            {
                checks.Insert(Math.Min(item.Key, checks.Count), item.Value);
            }

            // Undo does not trim the mode to LogBookMaxRecordsEachMode.
            Save();
            RaiseCanUndoChanged(mode);
        }

        /// <summary>
        /// Writes a check's changed note or statistics flag to the storage file.
        /// </summary>
        public void UpdatePerformanceCheck(PerformanceCheck performanceCheck)
        {
            // The check has already been changed in place, so only its membership is tested, by
            // reference, in its own mode's collection; then the whole file is written.
            if (!Checks[performanceCheck.PerformanceCheckMode].Contains(performanceCheck))
            {
                throw new NotExistingException(performanceCheck.SampleId);
            }

            Save();
        }

        private Dictionary<PerformanceCheckMode, ObservableCollection<PerformanceCheck>> Checks
        {
            get
            {
                // Left null when Load throws, so the next access loads again; after a corrupt file
                // was deleted, that load starts empty.
                if (_checks == null)
                {
                    _checks = Load();
                }

                return _checks;
            }
        }

        private Stack<List<KeyValuePair<int, PerformanceCheck>>> UndoStack(PerformanceCheckMode mode)
        {
            Stack<List<KeyValuePair<int, PerformanceCheck>>> stack;
            if (!_deleted.TryGetValue(mode, out stack))
            {
                stack = new Stack<List<KeyValuePair<int, PerformanceCheck>>>();
                _deleted[mode] = stack;
            }

            return stack;
        }

        private void RaiseCanUndoChanged(PerformanceCheckMode mode)
        {
            // Copied first so the handler cannot become null between the test and the call; the
            // args carry the state after the change.
            var handler = CanUndoChanged;
            if (handler != null)
            {
                handler(this, new CanUndoChangedEventArg(mode, CanUndoDelete(mode)));
            }
        }

        #region Storage file

        /// <summary>
        /// A missing file is an empty log book. A file that cannot be read is an access failure;
        /// one that is not a log book is deleted, so that the next load starts empty.
        /// </summary>
        private Dictionary<PerformanceCheckMode, ObservableCollection<PerformanceCheck>> Load()
        {
            // An empty collection for every mode, so lookups by mode find an entry even when the
            // file is missing or holds none of that mode.
            var checks = Enum.GetValues(typeof(PerformanceCheckMode)).Cast<PerformanceCheckMode>()
                .ToDictionary(x => x, x => new ObservableCollection<PerformanceCheck>());
            try
            {
                if (!File.Exists(_storageFile))
                {
                    return checks;
                }

                XDocument document;
                // Others may read the file meanwhile; the stream is closed before the elements are
                // turned into checks.
                using (var stream = new FileStream(_storageFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    document = XDocument.Load(stream);
                }

                // A wrong root goes to the corrupt-file branch below, like any parse error.
                if (document.Root.Name != "LogBook")
                {
                    throw new XmlException(document.Root.Name.ToString());
                }

                // Each check goes to the collection its Mode attribute names, in file order; Save
                // writes each mode newest first, so that order comes back.
                foreach (var element in document.Root.Elements("PerformanceCheck"))
                {
                    var check = ReadPerformanceCheck(element);
                    checks[check.PerformanceCheckMode].Add(check);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Access failures leave the file in place.
                throw new StorageFileAccessException(string.Format(Resources.AccessStorageFileFailureFormat, _storageFile), e);
            }
            catch (Exception e) when (e is XmlException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                // Bad numbers, unknown enum names, unresolved analyte names and attributes missing
                // where a value is parsed all land here. The file is deleted, and a failed delete
                // is ignored so the invalid-file exception still goes out.
                try
                {
                    File.Delete(_storageFile);
                }
                catch (Exception deleteError) when (deleteError is IOException || deleteError is UnauthorizedAccessException)
                {
                }

                throw new StorageFileInvalidException(string.Format(Resources.StorageFileIsCorruptFormat, e.Message), e);
            }

            return checks;
        }

        private void Save()
        {
            // The whole document is built before the file is opened, since XElement enumerates its
            // content at once, so an error while building leaves the old file untouched. Modes
            // follow in the dictionary's order, each newest first.
            var root = new XElement("LogBook",
                Checks.Values.SelectMany(x => x).Select(WritePerformanceCheck));
            try
            {
                // GetFullPath makes sure even a bare file name yields a folder to create;
                // CreateDirectory does nothing when the folder exists.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_storageFile)));
                // Create truncates an existing file, and no one else may open it while it is
                // written.
                using (var stream = new FileStream(_storageFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    new XDocument(root).Save(stream);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new StorageFileAccessException(string.Format(Resources.AccessStorageFileFailureFormat, _storageFile), e);
            }
        }

        /// <summary>
        /// Null strings are written as empty ones, so a null SampleId, Method or Note comes back as
        /// an empty string. The time uses the round-trip format, kept with its Kind. Condition
        /// values are joined with ';', with an empty part for null, so {1.5, null, 2} becomes
        /// "1.5;;2". Diagnostic values become invariant text and come back as strings.
        /// CustomResolution is left out when null, since XElement skips null content.
        /// </summary>
        private static XElement WritePerformanceCheck(PerformanceCheck check)
        {
            return new XElement("PerformanceCheck",
                new XAttribute("Mode", check.PerformanceCheckMode),
                new XAttribute("SampleId", check.SampleId ?? string.Empty),
                new XAttribute("AcquisitionTime", check.AcquisitionTime.ToString("o", CultureInfo.InvariantCulture)),
                new XAttribute("Method", check.Method ?? string.Empty),
                new XAttribute("Note", check.Note ?? string.Empty),
                new XAttribute("ExcludedFromStatistics", check.IsExcludedFromStatistics),
                check.Analytes.Select(x => new XElement("Analyte",
                    new XAttribute("Name", x.Name), new XAttribute("DisplayName", x.DisplayName ?? string.Empty),
                    new XAttribute("Unit", x.Unit ?? string.Empty), new XAttribute("Intensity", Number(x.Intensity)))),
                check.AnalysisResults.Select(WriteAnalysisResult),
                check.Conditions.Select(x => new XElement("Condition",
                    new XAttribute("Name", x.Name), new XAttribute("DisplayName", x.DisplayName ?? string.Empty),
                    new XAttribute("Unit", x.Unit ?? string.Empty),
                    new XAttribute("Value", string.Join(";", x.Value.Select(v => v.HasValue ? Number(v.Value) : string.Empty))))),
                check.Diagnostics.Select(x => new XElement("Diagnostic",
                    new XAttribute("Name", x.Name), new XAttribute("Value", Convert.ToString(x.Value, CultureInfo.InvariantCulture) ?? string.Empty))),
                check.MassCalibration.Select(x => new XElement("MassCalibration",
                    new XAttribute("Mass", Number(x.Mass)), new XAttribute("MeasuredMass", Number(x.MeasuredMass)),
                    new XAttribute("MeasuredPeakWidth", Number(x.MeasuredPeakWidth)), new XAttribute("MassCalDacValue", Number(x.MassCalDacValue)),
                    new XAttribute("ResolutionDacValue", Number(x.ResolutionDacValue)),
                    x.CustomResolution.HasValue ? new XAttribute("CustomResolution", Number(x.CustomResolution.Value)) : null)));
        }

        /// <summary>
        /// Expression results store their two analytes by name and the operator by OperatorType
        /// name. Any other result is cast to IntensityAnalysisResult, so a different subclass would
        /// throw InvalidCastException. Comparers are stored by ComparerType name and targets as
        /// round-trip text.
        /// </summary>
        private static XElement WriteAnalysisResult(AnalysisResult result)
        {
            var expression = result as ExpressionAnalysisResult;
            var element = new XElement(expression != null ? "ExpressionResult" : "IntensityResult",
                new XAttribute("Name", result.Name), new XAttribute("DisplayName", result.DisplayName ?? string.Empty));
            if (expression != null)
            {
                element.Add(new XAttribute("Left", expression.LeftAnalyte.Name), new XAttribute("Operator", expression.Operator.OperatorType),
                    new XAttribute("Right", expression.RightAnalyte.Name));
            }
            else
            {
                element.Add(new XAttribute("Analyte", ((IntensityAnalysisResult)result).Analyte.Name));
            }

            element.Add(result.Criterias.Select(x => new XElement("Criteria",
                new XAttribute("Comparer", x.Comparer.ComparerType), new XAttribute("Target", Number(x.Target)))));
            return element;
        }

        /// <summary>
        /// The Parse calls throw on a missing attribute, while plain string attributes just become
        /// null.
        /// </summary>
        private static PerformanceCheck ReadPerformanceCheck(XElement element)
        {
            var check = new PerformanceCheck
            {
                PerformanceCheckMode = ParseEnum<PerformanceCheckMode>((string)element.Attribute("Mode")),
                SampleId = (string)element.Attribute("SampleId"),
                AcquisitionTime = DateTime.Parse((string)element.Attribute("AcquisitionTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                Method = (string)element.Attribute("Method"),
                Note = (string)element.Attribute("Note"),
                IsExcludedFromStatistics = bool.Parse((string)element.Attribute("ExcludedFromStatistics"))
            };

            // Analytes are read first because results look up their analytes by name in
            // check.Analytes.
            foreach (var x in element.Elements("Analyte"))
            {
                check.Analytes.Add(new Analyte
                {
                    Name = (string)x.Attribute("Name"), DisplayName = (string)x.Attribute("DisplayName"),
                    Unit = (string)x.Attribute("Unit"), Intensity = ParseNumber((string)x.Attribute("Intensity"))
                });
            }

            // Both result kinds are taken in one pass, so their mixed order in the file is kept.
            foreach (var x in element.Elements().Where(e => e.Name == "IntensityResult" || e.Name == "ExpressionResult"))
            {
                check.AnalysisResults.Add(ReadAnalysisResult(x, check));
            }

            foreach (var x in element.Elements("Condition"))
            {
                // An empty part becomes null and the rest become numbers; an empty attribute gives
                // one null, so an empty array comes back as a single null value.
                check.Conditions.Add(new Condition
                {
                    Name = (string)x.Attribute("Name"), DisplayName = (string)x.Attribute("DisplayName"), Unit = (string)x.Attribute("Unit"),
                    Value = ((string)x.Attribute("Value")).Split(';').Select(v => v.Length == 0 ? (double?)null : ParseNumber(v)).ToArray()
                });
            }

            foreach (var x in element.Elements("Diagnostic"))
            {
                check.Diagnostics.Add(new Diagnostic { Name = (string)x.Attribute("Name"), Value = (string)x.Attribute("Value") });
            }

            foreach (var x in element.Elements("MassCalibration"))
            {
                // An absent attribute means no custom resolution.
                var customResolution = (string)x.Attribute("CustomResolution");
                check.MassCalibration.Add(new MassCalibrationEntry
                {
                    Mass = ParseNumber((string)x.Attribute("Mass")), MeasuredMass = ParseNumber((string)x.Attribute("MeasuredMass")),
                    MeasuredPeakWidth = ParseNumber((string)x.Attribute("MeasuredPeakWidth")),
                    MassCalDacValue = ParseNumber((string)x.Attribute("MassCalDacValue")),
                    ResolutionDacValue = ParseNumber((string)x.Attribute("ResolutionDacValue")),
                    CustomResolution = customResolution == null ? (double?)null : ParseNumber(customResolution)
                });
            }

            return check;
        }

        /// <summary>
        /// Results point at the check's own Analyte objects, not copies, and each criteria points
        /// back at its result.
        /// </summary>
        private static AnalysisResult ReadAnalysisResult(XElement element, PerformanceCheck check)
        {
            AnalysisResult result;
            if (element.Name == "ExpressionResult")
            {
                result = new ExpressionAnalysisResult
                {
                    LeftAnalyte = FindAnalyte(check, (string)element.Attribute("Left")),
                    Operator = LogBookOperator.GetOperator(ParseEnum<OperatorType>((string)element.Attribute("Operator"))),
                    RightAnalyte = FindAnalyte(check, (string)element.Attribute("Right"))
                };
            }
            else
            {
                result = new IntensityAnalysisResult { Analyte = FindAnalyte(check, (string)element.Attribute("Analyte")) };
            }

            result.Name = (string)element.Attribute("Name");
            result.DisplayName = (string)element.Attribute("DisplayName");
            foreach (var x in element.Elements("Criteria"))
            {
                result.Criterias.Add(new Criteria
                {
                    AnalysisResult = result,
                    Comparer = LogBookComparer.GetComparer(ParseEnum<ComparerType>((string)x.Attribute("Comparer"))),
                    Target = ParseNumber((string)x.Attribute("Target"))
                });
            }

            return result;
        }

        /// <summary>
        /// An unknown name throws FormatException, which Load treats as a corrupt file.
        /// </summary>
        private static Analyte FindAnalyte(PerformanceCheck check, string name)
        {
            var analyte = check.Analytes[name];
            if (analyte == null)
            {
                throw new FormatException(name);
            }

            return analyte;
        }

        private static T ParseEnum<T>(string text)
        {
            // Case-sensitive; it accepts the enum names Save writes, and numbers too.
            return (T)Enum.Parse(typeof(T), text);
        }

        private static double ParseNumber(string text)
        {
            // Invariant culture, so '.' is the decimal point whatever the user's locale.
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string Number(double value)
        {
            // "R" gives text that parses back to the same double, for example 0.1 as "0.1".
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
