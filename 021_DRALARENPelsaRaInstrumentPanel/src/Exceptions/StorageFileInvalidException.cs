using System;

namespace DRALAREN.PelsaRa.InstrumentPanel.Exceptions
{
    /// <summary>
    /// A storage file is not well-formed.
    /// </summary>
    public class StorageFileInvalidException : Exception
    {
        public StorageFileInvalidException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
