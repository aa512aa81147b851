using System;
using System.IO;

namespace HardwareConfiguration.Tests
{
    /// <summary>
    /// A scratch program directory holding the "Hardware Configuration" data shipped with 006 and the
    /// "FW Utility Files\Configuration" folder the table is written to. Path ends with a separator,
    /// as the builders expect.
    /// </summary>
    internal sealed class ProgramFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N")) + System.IO.Path.DirectorySeparatorChar;

        public ProgramFolder()
        {
            string data = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hardware Configuration");
            foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                string target = Path + file.Substring(AppDomain.CurrentDomain.BaseDirectory.Length).TrimStart(System.IO.Path.DirectorySeparatorChar);
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Directory.CreateDirectory(System.IO.Path.Combine(Path, "FW Utility Files", "Configuration"));
        }

        public string Read(params string[] parts)
        {
            return File.ReadAllText(System.IO.Path.Combine(Path, System.IO.Path.Combine(parts)));
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
