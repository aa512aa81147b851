/*
 * Exception for failures accessing a storage file, with the standard empty, message, and
 * message-plus-inner-exception constructors and no extra state.
 */
using System;

namespace DRALAREN.PelsaRa.LogBook.Models.Exceptions
{
    public class StorageFileAccessException : Exception
    {
        public StorageFileAccessException() : base() { }

        public StorageFileAccessException(string errorMsg) : base(errorMsg) { }

        public StorageFileAccessException(string errorMsg, Exception innerException)
            : base(errorMsg, innerException) { }
    }
}
