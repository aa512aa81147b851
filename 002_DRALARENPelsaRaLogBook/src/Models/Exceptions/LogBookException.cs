/*
 * Exception types for storage and versioning failures, all deriving directly from Exception with
 * no extra state; StorageFileInvalidException and NotExistingException accept a message and an
 * inner exception, while InvalidVersionException has only a parameterless constructor.
 */
using System;

namespace DRALAREN.PelsaRa.LogBook.Models.Exceptions
{
    public class StorageFileInvalidException : Exception
    {
        public StorageFileInvalidException() : base() { }

        public StorageFileInvalidException(string errorMsg) : base(errorMsg) { }

        public StorageFileInvalidException(string errorMsg, Exception innerException)
            : base(errorMsg, innerException) { }

    }

    public class InvalidVersionException : Exception
    {
        public InvalidVersionException() : base() { }
    }

    public class NotExistingException : Exception
    {
        public NotExistingException() : base() { }
        public NotExistingException(string errorMsg) : base(errorMsg) { }

        public NotExistingException(string errorMsg, Exception innerException) : base(errorMsg, innerException) { }
    }
}
