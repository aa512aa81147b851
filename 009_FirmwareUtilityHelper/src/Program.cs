/*
 * Command-line entry point that runs one named command per invocation and reports the outcome by
 * writing an integer to ReturnCode.txt in the working directory. Main parses the first argument
 * into Command and dispatches to a handler. Each handler checks its argument count, returns 0 on a
 * mismatch, and otherwise returns its own code, which Main writes. Handlers call native
 * configuration and registry libraries through P/Invoke, query the instrument through
 * FirmwareHelper, launch the firmware utility, or change folders and registry keys directly.
 * Handlers that produce data write it to a result file named on the command line, or to
 * ReturnId.txt or GetOptions.txt in the working directory.
 */
using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
using System.Linq;

namespace FirmwareUtilityHelper
{
    public static class Program
    {
        private static readonly AutoResetEvent WaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Member names are matched against cmdLine[0] by a case-sensitive Enum.Parse, so renaming
        /// a member changes the string callers must pass. A numeric string also parses: "2" selects
        /// GetFpgaVersion. A number outside the defined values parses without error, matches no
        /// case, and leaves ReturnCode.txt unwritten.
        /// </summary>
        public enum Command
        {
            TestDotNet4,
            IsConnected,
            GetFpgaVersion,
            RunFirmwareUtility,
            SetOptions,
            GetOptions,
            GetPelsaRaDataPathForAllUsers,
            CalculateBackupSize,
            BackupDirectory,
            BackupProgramFiles,
            ExportLocalMachineRegistry,
            GetOSPublicDocumentsFolder,
            SetOwnerForDataFolderToCurrentUser,
            AppendSnippetToConfigTable,
            EnableFlexMode,
            GenerateDiagnosticsXml
        }
        private const string DefaultIpAddress = "192.168.0.2";

        // The appSettings key InstrumentIpAddress points the commands at another instrument address.
        private static string InstrumentIpAddress
        {
            // The fallback applies only when the key is absent; an empty configured value is used
            // as it is.
            get { return ConfigurationManager.AppSettings["InstrumentIpAddress"] ?? DefaultIpAddress; }
        }

        /// <summary>
        /// The native configuration functions take the config file path and return an int that the
        /// wrappers below pass back unchanged as the return code.
        /// </summary>
        [DllImport("ConfigurationFileu", CharSet = CharSet.Unicode)]
        internal static extern int GenerateDiagnosticsXml(string sConfigFile, bool bPlasmaAuxGas);

        [DllImport("ConfigurationFileu", CharSet = CharSet.Unicode)]
        internal static extern int SetOptions(string sConfigFile, bool bOxygenGas, bool bMakeupGas, bool bPlasmaAuxGas, bool bCellGasB, int nElevation, int pressurizeDelay, int exhaustDelay, int channelDelay, int flowDelay);

        [DllImport("ConfigurationFileu", CharSet = CharSet.Unicode)]
        internal static extern int GetOptions(string sConfigFile, ref bool bOxygenGas, ref bool bMakeupGas, ref bool bPlasmaAuxGas, ref bool bCellGasB, ref int nElevation, ref int pressurizeDelay, ref int exhaustDelay, ref int channelDelay, ref int flowDelay);

        [DllImport("ConfigurationFileu", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.LPTStr)]
        internal static extern string GenerateDigest(string sId1, string sId2);

        [DllImport("GetRegistryValueForAllUsersu", CharSet = CharSet.Unicode)]
        internal static extern string GetPelsaRaDataPathForAllUsers(string lanritroUserKey, string userPelsaRaDataFolderKey, string userPelsaRaDataFolderValue, string appendDataDir);

        /// <summary>
        /// The total comes back through the ref parameter rather than as a return value; the
        /// wrapper starts it at 0.
        /// </summary>
        [DllImport("GetRegistryValueForAllUsersu", CharSet = CharSet.Unicode)]
        internal static extern void CalculateBackupSize(string dataFolders, string installDirectory, int includeDataSets, ref long totalBackupSize);

        [DllImport("GetRegistryValueForAllUsersu", CharSet = CharSet.Unicode)]
        internal static extern string BackupDirectory(string sourceFolder, string targetFolder, int includeDataSets);

        [DllImport("GetRegistryValueForAllUsersu", CharSet = CharSet.Unicode)]
        internal static extern string BackupProgramFiles(string sourceFolder, string targetFolder);

        [STAThread]
        private static int Main(string[] cmdLine)
        {
            try
            {
                // An unknown or missing command name throws here and is caught below, which writes
                // a failure code to ReturnCode.txt for that run.
                switch ((Command)Enum.Parse(typeof(Command), cmdLine[0]))
                {
                    // Does no other work, so a 1 in ReturnCode.txt shows that this program started
                    // and reached the dispatch.
                    case Command.TestDotNet4:
                        OutputReturnCode(1);
                        break;
                    case Command.IsConnected:
                        OutputReturnCode(IsConnected());
                        break;
                    case Command.GetFpgaVersion:
                        OutputReturnCode(GetFpgaVersion(cmdLine));
                        break;
                    case Command.RunFirmwareUtility:
                        OutputReturnCode(RunFirmwareUtility(cmdLine));
                        break;
                    case Command.SetOptions:
                        OutputReturnCode(SetOptions(cmdLine));
                        break;
                    case Command.GetOptions:
                        OutputReturnCode(GetOptions(cmdLine));
                        break;
                    case Command.GetPelsaRaDataPathForAllUsers:
                        OutputReturnCode(GetPelsaRaDataPathForAllUsers(cmdLine));
                        break;
                    case Command.CalculateBackupSize:
                        OutputReturnCode(CalculateBackupSize(cmdLine));
                        break;
                    case Command.BackupDirectory:
                        OutputReturnCode(BackupDirectory(cmdLine));
                        break;
                    case Command.BackupProgramFiles:
                        OutputReturnCode(BackupProgramFiles(cmdLine));
                        break;
                    case Command.ExportLocalMachineRegistry:
                        OutputReturnCode(CopyRegistryKey(cmdLine));
                        break;
                    case Command.GetOSPublicDocumentsFolder:
                        OutputReturnCode(GetOSPublicDocumentFolder(cmdLine));
                        break;
                    case Command.SetOwnerForDataFolderToCurrentUser:
                        OutputReturnCode(SetOwnerForDataFolderToCurrentUser(cmdLine));
                        break;
                    case Command.AppendSnippetToConfigTable:
                        OutputReturnCode(AppendSnippetToConfigTable(cmdLine));
                        break;
                    case Command.EnableFlexMode:
                        OutputReturnCode(EnableFlexMode(cmdLine));
                        break;
                    case Command.GenerateDiagnosticsXml:
                        OutputReturnCode(GenerateDiagnosticsXml(cmdLine));
                        break;
                }
            }
            catch (Exception)
            {
                try
                {
                    // Nested try so that a failure to write ReturnCode.txt itself cannot escape
                    // Main.
                    OutputReturnCode(0);
                }
                catch (Exception)
                {
                }
            }

            // Always 0: callers must read ReturnCode.txt, and a thrown exception leaves a failure
            // code of 0 there.
            return 0;
        }

        // To work in flex mode, we need to supply the instrument with an additional number that does not exist on non-flex systems.
        // This is accomplished by taking the actual serial number and combining it with a random number that we create and then generating a digest code.
        private static int EnableFlexMode(string[] cmdLine)
        {
            // cmdLine[1] is the path of a text file. Only its first line is read and used as the
            // serial number.
            var instrId = cmdLine[1];
            var configFile = cmdLine[2];

            string instrSerialNo;
            using (TextReader tr = new StreamReader(instrId))
            {
                instrSerialNo = tr.ReadLine();
            }

            // A fresh GUID each run, so each call produces a different digest. It is saved to
            // ReturnId.txt so the caller can pair it with the digest stored in the config file.
            var randomNumberAsString = Guid.NewGuid().ToString();
            var digestCode = GenerateDigest(instrSerialNo, randomNumberAsString);

            using (var sw = new StreamWriter("ReturnId.txt"))
            {
                sw.WriteLine(randomNumberAsString);
            }

            var xmlDoc = XElement.Load(configFile);
            // SingleOrDefault throws when the root has more than one InstallAddress child, and
            // Main then records 0. When there is none, a new element is appended at the end of the
            // root.
            var installAddress = xmlDoc.Elements("InstallAddress").SingleOrDefault();
            if (installAddress == null)
            {
                installAddress = new XElement("InstallAddress");
                xmlDoc.Add(installAddress);
            }
            installAddress.SetValue(digestCode);
            xmlDoc.Save(configFile);
            return 0;
        } 

        private static int AppendSnippetToConfigTable(string[] cmdLine)
        {
            // Writes 0 before the update starts. If the utility hangs or this process is killed,
            // the file still shows failure; otherwise Main overwrites it with the final code.
            ClearResultFile();
            // The four arguments are the command name, the snippet file, the firmware utility path
            // and the temporary config table path.
            if (cmdLine.Length != 4)
            {
                 return 0;
            }

            var pathToSnippetFile = cmdLine[1];
            var pathToFwUtil = cmdLine[2];
            var pathToTempCfgTable = cmdLine[3];

            // Here 1 means success and 0 failure.
            var resultCode = SendConfigTableUpdateToInstrument(pathToTempCfgTable, pathToFwUtil, pathToSnippetFile) ? 1 : 0;
            if (resultCode == 0)
            {
                // The message box blocks, so the process does not exit and Main does not write the
                // code until the user dismisses it.
                System.Windows.Forms.MessageBox.Show("SendConfigTableUpdateToInstrument failed: ");
            }
            return resultCode;
        }

        // In case the user's ip address differs from the instrument's factory default ip address
        // we want to keep that setting.  That is why we will call Firmware Utility
        // to update the config table rather than create one from scratch.
        private static bool SendConfigTableUpdateToInstrument(string pathToTempCfgTable, string pathToFwUtil, string pathToSnippetFile)
        {
            // Index 0 is the executable. LaunchAndUpdateConfigTable quotes index 3, the temporary
            // config table path, and does not use index 4.
            var cmdLine = new[] { pathToFwUtil, "/silent", "/cfgtable", pathToTempCfgTable, pathToSnippetFile };
            return (new FirmwareHelper().LaunchAndUpdateConfigTable(cmdLine));
        }

        private static int SetOwnerForDataFolderToCurrentUser(string[] cmdLine)
        {
            if (cmdLine.Length != 2)
            {
                return 0;
            }

            var dataFolder = cmdLine[1];
            if (!Directory.Exists(dataFolder))
            {
                return 0;
            }

            // An access failure while changing ownership throws to Main, which records 0. A wrong
            // count or a missing folder returns 0 without changes.
            var user = WindowsIdentity.GetCurrent().User;
            SetOwnerForFolder(dataFolder, user);
            return 1;
        }

        /// <summary>
        /// Sets the owner on the folder, then on each file directly in it, then recurses into each
        /// subdirectory, so the whole tree ends up owned by identityRef. Example: with Data\a.txt
        /// and Data\Sub\b.txt, the order is Data, a.txt, Sub, b.txt.
        /// </summary>
        private static void SetOwnerForFolder(string dataFolder, IdentityReference identityRef)
        {
            if (string.IsNullOrEmpty(dataFolder) || identityRef == null)
            {
                return;
            }

            var directoryInfo = new DirectoryInfo(dataFolder);
            var directorySecurity = directoryInfo.GetAccessControl();
            directorySecurity.SetOwner(identityRef);
            directoryInfo.SetAccessControl(directorySecurity);

            foreach (var fileInfo in directoryInfo.GetFiles())
            {
                var fileSecurity = fileInfo.GetAccessControl();
                fileSecurity.SetOwner(identityRef);
                fileInfo.SetAccessControl(fileSecurity);
            }

            foreach (var dataSubDirInfo in directoryInfo.GetDirectories())
            {
                SetOwnerForFolder(dataSubDirInfo.FullName, identityRef);
            }
        }

        private static int BackupDirectory(string[] cmdLine)
        {
            if (cmdLine.Length != 5)
            {
                return 0;
            }

            string precluded;
            var resultFile = cmdLine[1];
            var sourceFolder = cmdLine[2];
            var targetFolder = cmdLine[3];
            // The four arguments are the result file, source, target and an integer flag.
            // Convert.ToInt32 runs outside the try, so a non-numeric flag throws to Main, which
            // records 0.
            var includeDataSets = Convert.ToInt32(cmdLine[4]);

            try
            {
                // Only a managed exception from the native call gives 0. The string it returns is
                // written as it is to the result file, with no newline.
                precluded = BackupDirectory(sourceFolder, targetFolder, includeDataSets);
            }
            catch (Exception)
            {
                return 0;
            }

            using (var sw = new StreamWriter(resultFile))
            {
                sw.Write(precluded);
            }
            return 1;
        }

        private static int BackupProgramFiles(string[] cmdLine)
        {
            if (cmdLine.Length != 4)
            {
                return 0;
            }

            string precluded;
            var resultFile = cmdLine[1];
            var sourceFolder = cmdLine[2];
            // Same shape as BackupDirectory but without the data-set flag, hence four arguments.
            var targetFolder = cmdLine[3];

            try
            {
                precluded = BackupProgramFiles(sourceFolder, targetFolder);
            }
            catch (Exception)
            {
                return 0;
            }

            using (var sw = new StreamWriter(resultFile))
            {
                sw.Write(precluded);
            }
            return 1;
        }

        private static int CopyRegistryKey(string[] cmdLine)
        {
            if (cmdLine.Length != 3)
            {
                return 0;
            }

            try
            {
                // Copies cmdLine[1] to cmdLine[2] under the local machine hive, then under the
                // current user hive. If the first copy succeeds and the second throws, the machine
                // copy stays in place and the result is 0.
                RegistryUtilities.CopyKey(Registry.LocalMachine, cmdLine[1], cmdLine[2]);
                RegistryUtilities.CopyKey(Registry.CurrentUser, cmdLine[1], cmdLine[2]);
            }
            catch (Exception)
            {
                return 0;
            }
            return 1;
        }

        private static int CalculateBackupSize(string[] cmdLine)
        {
            if (cmdLine.Length != 5)
            {
                return 0;
            }

            long sizeInBytes = 0;
            var resultFile = cmdLine[1];
            var dataFolder = cmdLine[2];
            var programFilesFolder = cmdLine[3];
            // Like BackupDirectory, a non-numeric flag throws before the try and reaches Main.
            var includeDataSets = Convert.ToInt32(cmdLine[4]);

            try
            {
                CalculateBackupSize(dataFolder, programFilesFolder, includeDataSets, ref sizeInBytes);
            }
            catch (Exception)
            {
                return 0;
            }

            using (var sw = new StreamWriter(resultFile))
            {
                // Written as decimal text with no newline, e.g. 1048576.
                sw.Write(sizeInBytes);
            }
            return 1;
        }

        /// <summary>
        /// Finds the location where the current user has stored their PelsaRa Data location 
        /// and returns it to the caller.
        /// </summary>
        private static int GetPelsaRaDataPathForAllUsers(string[] cmdLine)
        {
            if (cmdLine.Length != 6)
            {
                return 0;
            }

            string userPelsaRaDataFolder;
            var resultFile = cmdLine[1];
            var lanritroUserKey = cmdLine[2];
            var pelsaRaDataFolderKey = cmdLine[3];
            var pelsaRaDataFolderValue = cmdLine[4];
            var appendDataDir = cmdLine[5];

            try
            {
                // The bare catch also turns any exception from marshalling the returned string
                // into result 0.
                userPelsaRaDataFolder = GetPelsaRaDataPathForAllUsers(lanritroUserKey,
                                                        pelsaRaDataFolderKey,
                                                        pelsaRaDataFolderValue,
                                                        appendDataDir);
            }
            catch
            {
                return 0;
            }

            using (var sw = new StreamWriter(resultFile))
            {
                sw.Write(userPelsaRaDataFolder);
            }
            return 1;
        }

        private static void OutputReturnCode(int result)
        {
            // A relative path, so the file lands in the working directory. Each call replaces the
            // earlier content with the number and a line break.
            using (var sw = new StreamWriter("ReturnCode.txt"))
            {
                sw.WriteLine(result);
            }
        }

        private static int RunFirmwareUtility(string[] cmdLine)
        {
            // Seven arguments because LaunchFirmwareUtility reads cmdLine[1] as the executable and
            // CreateArguments reads indices 2 through 6.
            if (cmdLine.Length != 7)
            {
                return 0;
            }
            var pelsaRaFirmwareCommandHelper = new FirmwareHelper();
            pelsaRaFirmwareCommandHelper.LaunchFirmwareUtility(cmdLine);
            // Polls every 250 ms with no time limit, then returns the utility's own exit code
            // unchanged as this run's result.
            while (!pelsaRaFirmwareCommandHelper.Process.HasExited)
                    Thread.Sleep(250);
            return pelsaRaFirmwareCommandHelper.Process.ExitCode;
        }

        private static int GetFpgaVersion(string[] cmdLine)
        {
            if (cmdLine.Length != 2)
            {
                return 0;
            }
            var pelsaRaFirmwareCommandHelper = new FirmwareHelper();
            pelsaRaFirmwareCommandHelper.Connect(InstrumentIpAddress);
            // Fixed two-second waits are used instead of completion events: one before IsConnected
            // is read, and one after the version command before the stored reply is read.
            Thread.Sleep(2000);
            if (pelsaRaFirmwareCommandHelper.IsConnected)
            {
                var resultsFile = cmdLine[1];
                pelsaRaFirmwareCommandHelper.SendFirmwareCommand("rFWV ");

                Thread.Sleep(2000);  // Give the response time to process

                // A reply arriving after the wait leaves the stored version empty, so an empty
                // string is written and 1 is still returned.
                var response = pelsaRaFirmwareCommandHelper.GetFpgaVersion();
                using (var sw = new StreamWriter(resultsFile))
                {
                    sw.Write(response);
                }
                pelsaRaFirmwareCommandHelper.CloseConnection();
                return 1;
            }
            // When no connection is reported within the wait, the result file is not written and
            // CloseConnection is not called.
            return 0;
        }

        private static int IsConnected()
        {
            // Returns 1 only if ConnectionCompleted reported true within two seconds of Connect.
            var pelsaRaFirmwareCommandHelper = new FirmwareHelper();
            pelsaRaFirmwareCommandHelper.Connect(InstrumentIpAddress);
            Thread.Sleep(2000);

            if (pelsaRaFirmwareCommandHelper.IsConnected)
            {
                pelsaRaFirmwareCommandHelper.CloseConnection();
                return 1;
            }
            return 0;
        }

        // If file exists, it should be deleted, but since file creation has been giving us problems for years with 
        // other installers, let's create the file if it doesn't exist, then overwrite with a failure code. 
        // The end result will be a file with a failure code when any command here fails. "0" is considered a failure.
        private static void ClearResultFile()
        {
            OutputReturnCode(0);
        }

        private static int GenerateDiagnosticsXml(string[] cmdLine)
        {
            if (cmdLine.Length != 3)
            {
                return 0;
            }

            var configFile = cmdLine[1];
            var includePlasmaAux = cmdLine[2];
            // Convert.ToBoolean accepts "True" or "False" in any case. "1" or "0" throw
            // FormatException, which Main records as 0.
            return(GenerateDiagnosticsXml(configFile, Convert.ToBoolean(includePlasmaAux)));
        }

        private static int SetOptions(string[] cmdLine)
        {
            // Eleven arguments: the config file, four booleans as True/False text, then elevation
            // and four delays as integers, in the order of the native signature. A parse failure
            // throws to Main, which records 0.
            if (cmdLine.Length != 11)
            {
                return 0;
            }

            var configFile = cmdLine[1];
            var bOxygenGas = cmdLine[2];
            var bMakeupGas = cmdLine[3];
            var bPlasmaAuxGas = cmdLine[4];
            var bCellGasB = cmdLine[5];
            var elevation = cmdLine[6];
            var delayPressurize = cmdLine[7];
            var delayExhaust = cmdLine[8];
            var delayChannel = cmdLine[9];
            var delayFlow = cmdLine[10];

            return(SetOptions(configFile, Convert.ToBoolean(bOxygenGas), Convert.ToBoolean(bMakeupGas),
                              Convert.ToBoolean(bPlasmaAuxGas), Convert.ToBoolean(bCellGasB),
                              Convert.ToInt32(elevation), Convert.ToInt32(delayPressurize), Convert.ToInt32(delayExhaust),
                              Convert.ToInt32(delayChannel), Convert.ToInt32(delayFlow)));
        }

        private static int GetOptions(string[] cmdLine)
        {
            // Takes the same eleven arguments as SetOptions. They are passed by ref, so they serve
            // as starting values that the native call may overwrite.
            if (cmdLine.Length != 11)
            {
                return 0;
            }

            var configFile = cmdLine[1];
            var bOxygenGas = Convert.ToBoolean(cmdLine[2]); 
            var bMakeupGas = Convert.ToBoolean(cmdLine[3]);
            var bPlasmaAuxGas = Convert.ToBoolean(cmdLine[4]);
            var bCellGasB = Convert.ToBoolean(cmdLine[5]);
            var elevation = Convert.ToInt32(cmdLine[6]);
            var delayPressurize = Convert.ToInt32(cmdLine[7]);
            var delayExhaust = Convert.ToInt32(cmdLine[8]);
            var delayChannel = Convert.ToInt32(cmdLine[9]);
            var delayFlow = Convert.ToInt32(cmdLine[10]);

            var result = GetOptions(configFile,
                                    ref bOxygenGas, ref bMakeupGas, ref bPlasmaAuxGas, ref bCellGasB,
                                    ref elevation, ref delayPressurize, ref delayExhaust, ref delayChannel, ref delayFlow);

            using (var sw = new StreamWriter("GetOptions.txt"))
            {
                sw.WriteLine(Convert.ToInt32(bOxygenGas) + "\n" 
                            + Convert.ToInt32(bMakeupGas) + "\n" 
                            + Convert.ToInt32(bPlasmaAuxGas) + "\n" 
                            + Convert.ToInt32(bCellGasB) + "\n" 
                            + elevation + "\n" + delayPressurize + "\n" 
                            + delayExhaust + "\n" + delayChannel + "\n" + delayFlow);
            }

            return (result);
        }
        private static int GetOSPublicDocumentFolder(string[] cmdLine)
        {
            if (cmdLine.Length != 2)
            {
                return 0;
            }
            var resultFile = cmdLine[1];
            // The writer is opened first. If the special folder path comes back empty, the
            // DirectoryInfo constructor throws, the result file is left created but empty, and
            // Main records 0.
            using (var sw = new StreamWriter(resultFile))
            {
                DirectoryInfo allUseCommonParentDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));
                sw.WriteLine(allUseCommonParentDir.FullName);
            }
            return 1;
        }

    }
}
