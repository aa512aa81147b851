using System.Collections.Generic;
using System.IO;
using System.Linq;

// Stand-in for the native instrument application's current condition (.dac) and mass calibration
// (.tun) tables. Plain: such a file holds one "Key=Value" line per value. The table of a type is
// read from its current file (the one LoadFile last loaded) when it is first set, is changed value
// by value, and SaveFile writes it back to that file.
public static partial class Module1
{
    private static readonly Dictionary<ELANFILE_TYPE, SortedDictionary<string, string>> parameterTables =
        new Dictionary<ELANFILE_TYPE, SortedDictionary<string, string>>();

    /// <summary>Sets one value of the current table of the type.</summary>
    public static void SetFileValue(ELANFILE_TYPE fileType, string key, string value)
    {
        ParameterTable(fileType)[key] = value;
    }

    private static SortedDictionary<string, string> ParameterTable(ELANFILE_TYPE fileType)
    {
        SortedDictionary<string, string> table;
        if (!parameterTables.TryGetValue(fileType, out table))
        {
            table = new SortedDictionary<string, string>();
            string fileName;
            if (currentFiles.TryGetValue(fileType, out fileName) && File.Exists(fileName))
            {
                foreach (string[] pair in File.ReadAllLines(fileName).Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2))
                {
                    table[pair[0].Trim()] = pair[1].Trim();
                }
            }
            parameterTables[fileType] = table;
        }
        return table;
    }

    /// <summary>Writes the current table of the type to the file, or with a null name to its current file.</summary>
    private static bool SaveParameterTable(ELANFILE_TYPE fileType, string fileName)
    {
        if (fileName == null && !currentFiles.TryGetValue(fileType, out fileName))
        {
            return false;
        }
        File.WriteAllLines(fileName, ParameterTable(fileType).Select(x => x.Key + "=" + x.Value));
        currentFiles[fileType] = fileName;
        return true;
    }
}
