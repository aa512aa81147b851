/*
 * Opens and saves method files, writes pump timings into a given method file, and exposes
 * replicate values and the FIAS flag with its change event.
 */
using System;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IMethodService
    {
        bool UseFias { get; }
        /// <summary>
        /// Replicate can only be set; the replicate time is read back as a string.
        /// </summary>
        int Replicate { set; }
        string ReplicateTime { get; }

        void OpenMethod(string methodFilePath);
        void SaveCurrentMehtod();
        void SaveMethod(string filePath);
        void SetPumpSetting(string methodFilePath, int sampleFlushTime, int readDelayTime, int washTime);
        event EventHandler<EventArgs> UseFiasChanged;
    }
}
