using System;

namespace DRALAREN.PelsaRa.InstrumentPanel.Exceptions
{
    /// <summary>
    /// A storage file could not be read or written.
    /// </summary>
    public class StorageFileAccessException : Exception
    {
        public StorageFileAccessException(string message)
            : base(message)
        {
        }
    }
}
