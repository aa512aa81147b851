using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

// Stand-in for the native instrument application's file loading and its current method, with the
// CElanMethodData and CPumpSettings accessors that 022 calls. Plain: a method file holds one
// "Key=Value" line per value of CElanMethodData (UseFias, Replicates, ReplicateTime,
// SampleFlushTime, ReadDelayTime, WashTime; invariant numbers); loading it makes it the current
// method, saving writes the current method back. Other file types are only remembered.
public static unsafe partial class Module1
{
    /// <summary>The method that is open in the application; null until one is loaded.</summary>
    public static CElanMethodData* g_pElanMethodCurrent;

    /// <summary>
    /// The application's handling of a newly loaded method (it tells the managed layer that the
    /// method's FIAS use may have changed). The host program sets it.
    /// </summary>
    public static Action MethodLoadedHandler;

    private static readonly Dictionary<ELANFILE_TYPE, string> currentFiles = new Dictionary<ELANFILE_TYPE, string>();

    /// <summary>Loads the file as the current file of its type; false when it can't be read.</summary>
    public static bool LoadFile(ELANFILE_TYPE fileType, string fileName)
    {
        if (!File.Exists(fileName))
        {
            return false;
        }
        if (fileType == ELANFILE_TYPE.ELANFILE_METHOD)
        {
            CElanMethodData method = new CElanMethodData();
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length == 2)
                {
                    SetMethodValue(&method, pair[0].Trim(), pair[1].Trim());
                }
            }
            if (g_pElanMethodCurrent == null)
            {
                g_pElanMethodCurrent = (CElanMethodData*)Marshal.AllocHGlobal(sizeof(CElanMethodData));
            }
            *g_pElanMethodCurrent = method;
            currentFiles[fileType] = fileName;
            Action handler = MethodLoadedHandler;
            if (handler != null)
            {
                handler();
            }
            return true;
        }
        currentFiles[fileType] = fileName;
        return true;
    }

    /// <summary>
    /// Saves the current method to the file, or with a null name to the file it was loaded from or
    /// last saved to; false when no method is open. Only methods are saved.
    /// </summary>
    public static bool SaveFile(ELANFILE_TYPE fileType, string fileName)
    {
        if (fileType != ELANFILE_TYPE.ELANFILE_METHOD || g_pElanMethodCurrent == null)
        {
            return false;
        }
        if (fileName == null && !currentFiles.TryGetValue(fileType, out fileName))
        {
            return false;
        }
        CElanMethodData* m = g_pElanMethodCurrent;
        File.WriteAllLines(fileName, new[]
        {
            "UseFias=" + m->UseFias,
            "Replicates=" + m->Replicates,
            "ReplicateTime=" + m->ReplicateTime.ToString("R", CultureInfo.InvariantCulture),
            "SampleFlushTime=" + m->PumpSettings.SampleFlushTime,
            "ReadDelayTime=" + m->PumpSettings.ReadDelayTime,
            "WashTime=" + m->PumpSettings.WashTime,
        });
        currentFiles[fileType] = fileName;
        return true;
    }

    /// <summary>Closes the current method and forgets the current files.</summary>
    public static void CloseFiles()
    {
        if (g_pElanMethodCurrent != null)
        {
            Marshal.FreeHGlobal((IntPtr)g_pElanMethodCurrent);
            g_pElanMethodCurrent = null;
        }
        currentFiles.Clear();
    }

    private static void SetMethodValue(CElanMethodData* m, string key, string value)
    {
        switch (key)
        {
            case "UseFias": m->UseFias = int.Parse(value, CultureInfo.InvariantCulture); break;
            case "Replicates": m->Replicates = int.Parse(value, CultureInfo.InvariantCulture); break;
            case "ReplicateTime": m->ReplicateTime = double.Parse(value, CultureInfo.InvariantCulture); break;
            case "SampleFlushTime": m->PumpSettings.SampleFlushTime = int.Parse(value, CultureInfo.InvariantCulture); break;
            case "ReadDelayTime": m->PumpSettings.ReadDelayTime = int.Parse(value, CultureInfo.InvariantCulture); break;
            case "WashTime": m->PumpSettings.WashTime = int.Parse(value, CultureInfo.InvariantCulture); break;
        }
    }

    public static int CElanMethodData_GetUseFias(CElanMethodData* pThis)
    {
        return pThis->UseFias;
    }

    public static void CElanMethodData_SetReplicates(CElanMethodData* pThis, int replicates)
    {
        pThis->Replicates = replicates;
    }

    public static double CElanMethodData_GetReplicateTime(CElanMethodData* pThis)
    {
        return pThis->ReplicateTime;
    }

    public static CPumpSettings* CElanMethodData_GetPumpSettings(CElanMethodData* pThis)
    {
        return &pThis->PumpSettings;
    }

    public static void CPumpSettings_SetSampleFlushTime(CPumpSettings* pThis, int seconds)
    {
        pThis->SampleFlushTime = seconds;
    }

    public static void CPumpSettings_SetReadDelayTime(CPumpSettings* pThis, int seconds)
    {
        pThis->ReadDelayTime = seconds;
    }

    public static void CPumpSettings_SetWashTime(CPumpSettings* pThis, int seconds)
    {
        pThis->WashTime = seconds;
    }
}
