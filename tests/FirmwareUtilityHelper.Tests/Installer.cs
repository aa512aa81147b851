using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace FirmwareUtilityHelper.Tests
{
    /// <summary>
    /// Runs FirmwareUtilityHelper's Main as the installer does: in a scratch working directory, reading back
    /// ReturnCode.txt (null when the run wrote none).
    /// </summary>
    internal sealed class Installer : IDisposable
    {
        private static readonly MethodInfo Main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly string _previousDirectory = Environment.CurrentDirectory;
        private readonly System.Threading.SynchronizationContext _previousContext = System.Threading.SynchronizationContext.Current;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "fuh-" + Guid.NewGuid().ToString("N"));

        public Installer()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            // As in the program: no synchronization context. Under xunit's, the command client's background workers
            // (the link monitor never ends) would count as pending operations and the test would never finish.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
        }

        public string Run(params string[] args)
        {
            File.Delete(PathOf("ReturnCode.txt"));
            Assert.Equal(0, (int)Main.Invoke(null, new object[] { args }));
            return File.Exists(PathOf("ReturnCode.txt")) ? File.ReadAllText(PathOf("ReturnCode.txt")).Trim() : null;
        }

        public string PathOf(params string[] parts)
        {
            return Path.Combine(Folder, Path.Combine(parts));
        }

        public string Read(params string[] parts)
        {
            return File.ReadAllText(PathOf(parts));
        }

        public string Write(string name, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(name)));
            File.WriteAllText(PathOf(name), text);
            return PathOf(name);
        }

        /// <summary>A shell script standing in for the firmware utility: records its arguments, exits with the code given.</summary>
        public string FirmwareUtility(int exitCode)
        {
            var script = Write("fwutil.sh", "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"" + PathOf("fwutil-args.txt") + "\"\nexit " + exitCode + "\n");
            using (var chmod = System.Diagnostics.Process.Start("chmod", "+x " + script))
                chmod.WaitForExit();
            return script;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previousDirectory;
            System.Threading.SynchronizationContext.SetSynchronizationContext(_previousContext);
            Directory.Delete(Folder, true);
        }
    }
}
