/*
 * Abstracts reading, writing and existence checks of whole text files by path.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public interface IFileOperation
    {
        string Read(string fileName);
        void Write(string fileName, string text);
        bool Exists(string fileName);
    }
}
