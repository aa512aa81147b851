/*
 * Implements IFileOperation by calling System.IO.File directly, so failures such as a missing file
 * or denied access reach the caller as exceptions.
 */
using System.IO;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class FileOperation : IFileOperation
    {
        public string Read(string fileName)
        {
            return File.ReadAllText(fileName);
        }

        public void Write(string filePath, string text)
        {
            File.WriteAllText(filePath, text);
        }

        public bool Exists(string fileName)
        {
            return File.Exists(fileName);
        }
    }
}
