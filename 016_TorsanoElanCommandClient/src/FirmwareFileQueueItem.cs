/*
 * Wraps one firmware file type and reads each property through to the wrapped object on every
 * access, so nothing is cached and a null file type makes the reads throw.
 */
using System;
namespace Torsano.Elan.CommandClient
{
    public class FirmwareFileQueueItem
    {
        private readonly IFirmwareFileType _fileType;

        public FirmwareFileQueueItem(IFirmwareFileType fileType)
        {
            _fileType = fileType;
        }

        public IFirmwareFileType Type
        {
            get { return _fileType; }
        }

        public string FileName
        {
            get { return _fileType.FileName; }
        }
        public int Timeout
        {
            get { return _fileType.Timeout; }
        }

        public string StatusBarText
        {
            get { return _fileType.StatusBarText; }
        }
    }
}
