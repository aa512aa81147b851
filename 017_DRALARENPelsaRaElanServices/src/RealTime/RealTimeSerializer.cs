/*
 * Converts a list of realtime checks to and from an XML string that carries a version attribute on
 * the root. Each check stores its counts and analytes as attributes and elements, and stores each
 * detector result as child elements whose numeric content is packed into delimited text. Writing
 * and reading walk the same shape: the list, then each check, then the Analog, Pulse and Dual
 * results. Reading needs a check's ReplicateCount and ReadingCount before its results, because
 * those counts fix the shape of each signal array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DRALAREN.PelsaRa.ElanServices.RealTime
{
    /// <summary>
    /// Serialize/deserialize data from realtime checks.  See RealTimeList.
    /// </summary>
    public static class RealTimeSerializer
    {
        /// <summary>
        /// Deserialize rejects any other value, so a list written with a different value cannot be
        /// read back.
        /// </summary>
        private const int Version_Current = 1;

        public static string Serialize(RealTimeList realTimeList)
        {
            var xList = new XElement("RealTimeList", new XAttribute("Version", Version_Current));
            // Each check becomes one RealTime child, in the order of Items.
            xList.Add(realTimeList.Items.Select(x => Serialize(x)));
            return xList.ToString();
        }

        private static XElement Serialize(RealTime realTime)
        {
            // DeserializeResult uses these two counts to size every signal array, so they must
            // match the data written below.
            var element = new XElement("RealTime", new XAttribute("ReplicateCount", realTime.ReplicateCount), new XAttribute("ReadingCount", realTime.ReadingCount));
            element.Add(
                realTime.Analytes.Select(x =>
                    new XElement("Analyte", new XAttribute("DisplayName", x.DisplayName), new XAttribute("Mass", x.Mass))));
            // A null detector result is still written as an empty element, which reads back as a
            // result with every list null.
            element.Add(Serialize(realTime.Analog, "Analog"));
            element.Add(Serialize(realTime.Pulse, "Pulse"));
            element.Add(Serialize(realTime.Dual, "Dual"));
            return element;
        }

        private static XElement Serialize(RealTimeDetectorResult result, string name)
        {
            var element = new XElement(name);
            if (result != null)
            {
                // Arrays are joined by "||" and cells within an array by "|". Numbers use the
                // current culture both when written and when parsed, so the two must agree. An
                // analyte with no data on this detector (a null slot) is written empty.
                if (result.SignalValues != null) element.Add(new XElement("SignalValues", string.Join("||", result.SignalValues.Select(x => x == null ? "" : Convert(x, "|")))));
                // Each dictionary becomes key>value pairs joined by "|"; an empty dictionary
                // writes nothing and reads back as an empty dictionary.
                if (result.SpectralValues != null) element.Add(new XElement("SpectralValues", string.Join("||", result.SpectralValues.Select(x => Convert(x, "|", ">")))));
                if (result.Times != null) element.Add(new XElement("Times", string.Join("|", result.Times)));
                // A null inner list and an empty one both write nothing, and both read back as
                // null.
                if (result.TableValues != null) element.Add(new XElement("TableValues", string.Join("||", result.TableValues.Select(x => x == null ? "" : string.Join("|", x)))));
                if (result.AnalyteAverageIntensity != null) element.Add(new XElement("AnalyteAverageIntensity", string.Join("|", result.AnalyteAverageIntensity)));
                if (result.AnalyteStdDev != null) element.Add(new XElement("AnalyteStdDev", string.Join("|", result.AnalyteStdDev)));
                if (result.AnalyteRSD != null) element.Add(new XElement("AnalyteRSD", string.Join("|", result.AnalyteRSD)));
            }
            return element;
        }

        private static string Convert<T>(T[,] data, string separator)
        {
            // foreach walks a two-dimensional array row by row, so a [2,3] array writes
            // a00|a01|a02|a10|a11|a12, the same order ConvertBack fills.
            return string.Join(separator, GetEnumerable(data));
        }

        private static string Convert<TKey, TValue>(IDictionary<TKey, TValue> data, string separator, string keyValueSeparator)
        {
            // Pair order follows the dictionary's enumeration order; keys and values become text
            // through their default ToString.
            return string.Join(separator, data.Select(x => string.Join(keyValueSeparator, x.Key, x.Value)));
        }

        private static IEnumerable<T> GetEnumerable<T>(T[,] data)
        {
           foreach (T element in data)
           {
               yield return element;
           }
        }

        public static RealTimeList Deserialize(string data)
        {
            var xList = XElement.Parse(data);
            // A missing Version attribute makes this cast throw instead of failing the version
            // check.
            var version = (int)xList.Attribute("Version");
            if (version != Version_Current) throw new ArgumentException("Invalid version for realtime list data.");
            var list = new RealTimeList();
            // Only RealTime children are read; other elements under the root are skipped.
            foreach (var xRealTime in xList.Elements("RealTime"))
            {
                list.Items.Add(DeserializeRealTime(xRealTime));
            }
            return list;
        }

        private static RealTime DeserializeRealTime(XElement xRealTime)
        {
            // The counts are set here, before the detector results are read, because the results
            // read them through the parent when building signal arrays.
            var realTime = new RealTime()
            {
                ReplicateCount = (int)xRealTime.Attribute("ReplicateCount"),
                ReadingCount = (int)xRealTime.Attribute("ReadingCount"),
            };
            // A missing DisplayName reads as null, while a missing Mass makes the double cast
            // throw.
            realTime.Analytes = xRealTime.Elements("Analyte").Select(x => new Analyte()
            {
                DisplayName = (string)x.Attribute("DisplayName"),
                Mass = (double)x.Attribute("Mass")
            }).ToList();
            realTime.Analog = DeserializeResult(realTime, xRealTime.Element("Analog"));
            realTime.Pulse = DeserializeResult(realTime, xRealTime.Element("Pulse"));
            realTime.Dual = DeserializeResult(realTime, xRealTime.Element("Dual"));
            return realTime;
        }

        private static RealTimeDetectorResult DeserializeResult(RealTime realtime, XElement xResult)
        {
            // A missing detector element still yields a result object linked to the check, with
            // all lists left null.
            var result = new RealTimeDetectorResult(realtime);
            if (xResult != null)
            {
                var xSignalValues = xResult.Element("SignalValues");
                // Each block becomes a [ReplicateCount, ReadingCount] array, an empty one a null slot.
                // Too few parts throws, and extra parts are ignored.
                if (xSignalValues != null) result.SignalValues = ((string)xSignalValues).Split(new[] { "||" }, StringSplitOptions.None).Select(x => x.Length == 0 ? null : ConvertBack<double>(x, "|", realtime.ReplicateCount, realtime.ReadingCount)).ToList();
                var xSpectralValues = xResult.Element("SpectralValues");
                if (xSpectralValues != null) result.SpectralValues = ((string)xSpectralValues).Split(new[] { "||" }, StringSplitOptions.None).Select(x =>
                    (IDictionary<double, double>)x.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries).Select(y =>
                    {
                        var kv = y.Split(new[] { ">" }, StringSplitOptions.None);
                        // Keys must be unique within a block, since ToDictionary throws on a
                        // repeated key.
                        return new KeyValuePair<double, double>(double.Parse(kv[0]), double.Parse(kv[1]));
                    }).ToDictionary(y => y.Key, y => y.Value)).ToList();
                var xTimes = xResult.Element("Times");
                if (xTimes != null) result.Times = ((string)xTimes).Split(new[] { "|" }, StringSplitOptions.None).Select(x => double.Parse(x)).ToList();
                var xTableValues = xResult.Element("TableValues");
                if (xTableValues != null) result.TableValues = ((string)xTableValues).Split(new[] { "||" }, StringSplitOptions.None).Select(x => x.Length == 0 ? null : (IList<double>)x.Split(new[] { "|" }, StringSplitOptions.None).Select(y => double.Parse(y)).ToList()).ToList();
                var xAnalyteAverageIntensity = xResult.Element("AnalyteAverageIntensity");
                if (xAnalyteAverageIntensity != null) result.AnalyteAverageIntensity = ((string)xAnalyteAverageIntensity).Split(new[] { "|" }, StringSplitOptions.None).Select(x => double.Parse(x)).ToList();
                var xStdDev = xResult.Element("AnalyteStdDev");
                if (xStdDev != null) result.AnalyteStdDev = ((string)xStdDev).Split(new[] { "|" }, StringSplitOptions.None).Select(x => double.Parse(x)).ToList();
                var xRsd = xResult.Element("AnalyteRSD");
                if (xRsd != null) result.AnalyteRSD = ((string)xRsd).Split(new[] { "|" }, StringSplitOptions.None).Select(x => double.Parse(x)).ToList();
            }
            return result;
        }

        private static T[,] ConvertBack<T>(string data, string separator, int row, int column)
        {
            // Cells are filled row by row with the last index moving fastest; with 2 replicates
            // and 3 readings, parts 0-2 form replicate 0 and parts 3-5 form replicate 1.
            var result = new T[row, column];
            var parts = data.Split(new[] { separator }, StringSplitOptions.None);
            int i = 0;
            for (int x = 0; x < row; x++)
            {
                for (int y = 0; y < column; y++)
                {
                    // Convert.ChangeType parses with the current culture, matching how
                    // double.Parse reads the other lists.
                    result[x, y] = (T)System.Convert.ChangeType(parts[i++], typeof(T));
                }
            }
            return result;
        }
    }
}
