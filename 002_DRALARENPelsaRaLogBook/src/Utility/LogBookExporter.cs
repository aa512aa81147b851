using System;
using DRALAREN.PelsaRa.LogBook.ViewModels;

namespace DRALAREN.PelsaRa.LogBook.Utility
{
    /// <summary>
    /// Writes the log book's modes to a file: each mode is exported, then the whole is saved.
    /// </summary>
    internal abstract class LogBookExporter : IDisposable
    {
        public abstract void ExportModeData(LogBookModeViewModel modeViewModel);

        public abstract void Save(string fileName);

        public abstract void Dispose();
    }
}
