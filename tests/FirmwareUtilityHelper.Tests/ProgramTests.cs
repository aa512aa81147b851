using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace FirmwareUtilityHelper.Tests
{
    /// <summary>Each installer command through Main, as the installer starts it, with ReturnCode.txt read back.</summary>
    [Collection(InstrumentPorts.Name)]
    public class ProgramTests
    {
        [Fact]
        public void TestDotNet4Answers1()
        {
            // TestDotNet4 needs no arguments and no instrument.
            using (var installer = new Installer())
                Assert.Equal("1", installer.Run("TestDotNet4"));
        }

        [Theory]
        [InlineData(true, "1")]
        [InlineData(false, "0")]
        public void IsConnectedTellsWhetherTheInstrumentAnswers(bool listening, string expected)
        {
            using (var installer = new Installer())
            using (var instrument = InstrumentPorts.Start(installer.PathOf("instrument")))
            {
                if (!listening)
                    instrument.Stop();
                Assert.Equal(expected, installer.Run("IsConnected"));
            }
        }

        [Fact]
        public void GetFpgaVersionWritesTheInstrumentsFpgaFlashVersion()
        {
            using (var installer = new Installer())
            using (var instrument = InstrumentPorts.Start(installer.PathOf("instrument")))
            {
                instrument.State.FpgaFlashVersion = "frf0107";
                Assert.Equal("1", installer.Run("GetFpgaVersion", "fpga.txt"));
                // The version is written exactly as the instrument reports it, with no trailing
                // newline, because Read compares the whole file text.
                Assert.Equal("frf0107", installer.Read("fpga.txt"));
            }
        }

        [Fact]
        public void GetFpgaVersionWithNoInstrumentWritesNoVersion()
        {
            using (var installer = new Installer())
            {
                // With no instrument started, the command fails and does not create the output
                // file at all.
                Assert.Equal("0", installer.Run("GetFpgaVersion", "fpga.txt"));
                Assert.False(File.Exists(installer.PathOf("fpga.txt")));
            }
        }

        [Fact]
        public void RunFirmwareUtilityPassesSilentAndAnswersItsExitCode()
        {
            using (var installer = new Installer())
            {
                // ReturnCode.txt holds the utility's own exit code, 3, not a 1 or 0. The recorded
                // arguments show "/silent" placed before the five arguments passed through, which
                // keep their order.
                Assert.Equal("3", installer.Run("RunFirmwareUtility", installer.FirmwareUtility(3), "a", "b", "c", "d", "e"));
                Assert.Equal("/silent\na\nb\nc\nd\ne\n", installer.Read("fwutil-args.txt"));
            }
        }

        [Fact]
        public void AppendSnippetToConfigTableStartsTheUtilityOnTheTable()
        {
            using (var installer = new Installer())
            {
                // The file name contains a space; since the script prints one line per argument,
                // the expected text proves the path arrives as a single argument.
                var table = installer.PathOf("temp table.fw");
                Assert.Equal("1", installer.Run("AppendSnippetToConfigTable", "snippet.snp", installer.FirmwareUtility(0), table));
                // The utility receives "/silent", "/cfgtable" and the table path; the snippet name
                // is not among its arguments.
                Assert.Equal("/silent\n/cfgtable\n" + table + "\n", installer.Read("fwutil-args.txt"));
            }
        }

        [Fact]
        public void GetOptionsReadsBackWhatSetOptionsWrote()
        {
            using (var installer = new Installer())
            {
                // SetOptions takes a folder, four booleans and five numbers, and stores them in
                // config.dat in that folder.
                Assert.Equal("1", installer.Run("SetOptions", installer.Folder, "true", "false", "true", "false", "1500", "5", "6", "7", "8"));
                // GetOptions is given the opposite booleans and zeros as its own input. Getting
                // back "1,0,1,0" and 1500 to 8 proves the values come from config.dat and not from
                // these arguments. Booleans are written as 1 or 0.
                Assert.Equal("1", installer.Run("GetOptions", installer.Folder, "false", "true", "false", "true", "0", "0", "0", "0", "0"));
                Assert.Equal("1\n0\n1\n0\n1500\n5\n6\n7\n8", installer.Read("GetOptions.txt").TrimEnd());
            }
        }

        [Fact]
        public void GetOptionsWithoutConfigDatFailsAndEchoesItsInput()
        {
            using (var installer = new Installer())
            {
                // The "none" folder does not exist, so there is no config.dat. The command answers
                // "0" but still writes GetOptions.txt, echoing its input as given, with the
                // booleans turned into 1 or 0.
                Assert.Equal("0", installer.Run("GetOptions", installer.PathOf("none"), "false", "true", "false", "true", "9", "1", "2", "3", "4"));
                Assert.Equal("0\n1\n0\n1\n9\n1\n2\n3\n4", installer.Read("GetOptions.txt").TrimEnd());
            }
        }

        [Fact]
        public void GenerateDiagnosticsXmlTakesThePlasmaAuxFlagGiven()
        {
            using (var installer = new Installer())
            {
                // The answer is not checked here; this call only creates config.dat for the next
                // command.
                installer.Run("SetOptions", installer.Folder, "true", "false", "true", "false", "0", "0", "0", "0", "0");
                // The flag is given in .NET's boolean spelling "False", and the resulting XML
                // carries the value 0 for PlasmaAuxGas.
                Assert.Equal("1", installer.Run("GenerateDiagnosticsXml", installer.PathOf("config.dat"), "False"));
                Assert.Contains("Name=\"PlasmaAuxGas\" Value=\"0\"", installer.Read("Diagnostics.xml"));
            }
        }

        [Fact]
        public void GetPelsaRaDataPathForAllUsersFindsTheUsersDataFolder()
        {
            // A GUID in the key name keeps each run apart, and lets finally delete only this
            // test's tree.
            var key = @"Software\GalleVan Torsano\Test " + Guid.NewGuid().ToString("N");
            using (var installer = new Installer())
            {
                // The subkey and value names match the third and fourth arguments passed to the
                // command below.
                using (var folderKey = Registry.CurrentUser.CreateSubKey(key + @"\PelsaRa"))
                    folderKey.SetValue("DataFolder", installer.PathOf("Data"));
                try
                {
                    Assert.Equal("1", installer.Run("GetPelsaRaDataPathForAllUsers", "path.txt", key, "PelsaRa", "DataFolder", "PelsaRa Data"));
                    // The command appends the fifth argument to the folder read from the registry.
                    // The expected text joins them with '/', the separator Path.Combine uses on
                    // Unix, where the shell-script helpers also need to run.
                    Assert.Equal(installer.PathOf("Data") + "/PelsaRa Data", installer.Read("path.txt"));
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(key);
                }
            }
        }

        /// <summary>Data 100 bytes + data set 1000 bytes, program files 10 bytes.</summary>
        private static void MakeTree(Installer installer)
        {
            // Each character is one byte on disk, so the sizes are exactly 100, 1000 and 10 bytes.
            installer.Write(Path.Combine("Data", "Methods", "m.mth"), new string('m', 100));
            installer.Write(Path.Combine("Data", "DataSet", "run", "s.rep"), new string('s', 1000));
            installer.Write(Path.Combine("Program", "p.ini"), new string('p', 10));
        }

        /// <summary>
        /// Worked sums: with "0", Methods 100 + program files 10 = 110; with "1", the 1000-byte
        /// DataSet is added for 1110. The size is written as plain decimal digits.
        /// </summary>
        [Theory]
        [InlineData("0", "110")]
        [InlineData("1", "1110")]
        public void CalculateBackupSizeCountsDataSetsOnlyWhenAsked(string includeDataSets, string expected)
        {
            using (var installer = new Installer())
            {
                MakeTree(installer);
                Assert.Equal("1", installer.Run("CalculateBackupSize", "size.txt", installer.PathOf("Data"), installer.PathOf("Program"), includeDataSets));
                Assert.Equal(expected, installer.Read("size.txt"));
            }
        }

        [Theory]
        [InlineData("0", false)]
        [InlineData("1", true)]
        public void BackupDirectoryLeavesOutDataSetsUnlessAsked(string includeDataSets, bool copied)
        {
            using (var installer = new Installer())
            {
                MakeTree(installer);
                // The first argument names a file that lists the folders left out of the backup,
                // one per line.
                Assert.Equal("1", installer.Run("BackupDirectory", "precluded.txt", installer.PathOf("Data"), installer.PathOf("Backup"), includeDataSets));
                Assert.True(File.Exists(installer.PathOf("Backup", "Methods", "m.mth")));
                Assert.Equal(copied, File.Exists(installer.PathOf("Backup", "DataSet", "run", "s.rep")));
                // With "0", only the Data/DataSet path plus a newline is listed; with "1", nothing
                // was left out and the file is empty.
                Assert.Equal(copied ? "" : installer.PathOf("Data", "DataSet") + "\n", installer.Read("precluded.txt"));
            }
        }

        [Fact]
        public void BackupProgramFilesCopiesTheFolder()
        {
            using (var installer = new Installer())
            {
                MakeTree(installer);
                Assert.Equal("1", installer.Run("BackupProgramFiles", "precluded.txt", installer.PathOf("Program"), installer.PathOf("Backup")));
                Assert.Equal(new string('p', 10), installer.Read("Backup", "p.ini"));
                // The file of left-out folders is still written when nothing was left out, and is
                // then empty.
                Assert.Equal("", installer.Read("precluded.txt"));
            }
        }

        [Theory]
        [InlineData(true, "1")]
        [InlineData(false, "0")]
        public void ExportLocalMachineRegistryCopiesTheKeyInBothHives(bool inCurrentUser, string expected)
        {
            var key = @"SOFTWARE\GalleVan Torsano\Test " + Guid.NewGuid().ToString("N");
            // When the source key exists only under LocalMachine the command answers "0"; with it
            // in both hives it answers "1".
            var hives = inCurrentUser ? new[] { Registry.LocalMachine, Registry.CurrentUser } : new[] { Registry.LocalMachine };
            using (var installer = new Installer())
            {
                foreach (var hive in hives)
                    using (var source = hive.CreateSubKey(key + @"\PelsaRa\CurrentVersion"))
                    {
                        source.SetValue("Build", 12, RegistryValueKind.DWord);
                        // A DWord and an ExpandString value, with an environment name left
                        // unexpanded, check that the copy keeps value kinds and raw text.
                        source.CreateSubKey("Options").SetValue("Flag", "%HOME%/on", RegistryValueKind.ExpandString);
                    }
                try
                {
                    Assert.Equal(expected, installer.Run("ExportLocalMachineRegistry", key + @"\PelsaRa", key + @"\Backup"));
                    // This check also runs in the "0" case, so the LocalMachine copy is made even
                    // when the command then fails.
                    using (var copy = Registry.LocalMachine.OpenSubKey(key + @"\Backup\CurrentVersion"))
                    {
                        Assert.Equal(RegistryValueKind.DWord, copy.GetValueKind("Build"));
                        // DoNotExpandEnvironmentNames reads the raw stored text, so a copy that
                        // had expanded %HOME% would fail here.
                        Assert.Equal("%HOME%/on", copy.OpenSubKey("Options").GetValue("Flag", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
                    }
                }
                finally
                {
                    // The LocalMachine tree always exists, because every case created it, so the
                    // overload that throws on a missing key is used here.
                    Registry.LocalMachine.DeleteSubKeyTree(key);
                    // The command makes its backup key under the current user even when it then fails.
                    Registry.CurrentUser.DeleteSubKeyTree(key, false);
                }
            }
        }

        [Fact]
        public void EnableFlexModeStopsAtTheRefusedDigest()
        {
            using (var installer = new Installer())
            {
                installer.Write("serial.txt", "SN-1234\n");
                var config = installer.Write("config.xml", "<Config><Name>x</Name></Config>");
                // The command answers "0", yet still writes ReturnId.txt and leaves config.xml
                // without an InstallAddress entry.
                Assert.Equal("0", installer.Run("EnableFlexMode", installer.PathOf("serial.txt"), config));
                Guid random;
                // Only the format is checked: the file must hold one GUID, surrounding whitespace
                // aside.
                Assert.True(Guid.TryParse(installer.Read("ReturnId.txt").Trim(), out random));
                Assert.DoesNotContain("InstallAddress", installer.Read("config.xml"));
            }
        }

        [Theory]
        [InlineData("NoSuchCommand")]
        [InlineData("")]
        [InlineData("BackupDirectory r.txt from to yes")]
        [InlineData("GenerateDiagnosticsXml config.dat yes")]
        public void AFailingCommandLineAnswers0(string commandLine)
        {
            // Splitting with RemoveEmptyEntries turns "" into an empty array, so that row calls
            // Main with no command at all.
            using (var installer = new Installer())
                Assert.Equal("0", installer.Run(commandLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
        }

        [Theory]
        [InlineData("GetFpgaVersion")]
        [InlineData("RunFirmwareUtility", "a.exe")]
        [InlineData("SetOptions", "config.dat")]
        [InlineData("GetOptions", "config.dat")]
        [InlineData("GetPelsaRaDataPathForAllUsers", "r.txt")]
        [InlineData("CalculateBackupSize", "r.txt")]
        [InlineData("BackupDirectory", "r.txt")]
        [InlineData("BackupProgramFiles", "r.txt")]
        [InlineData("ExportLocalMachineRegistry", "key")]
        [InlineData("GetOSPublicDocumentsFolder")]
        [InlineData("SetOwnerForDataFolderToCurrentUser")]
        [InlineData("SetOwnerForDataFolderToCurrentUser", "no such folder")]
        [InlineData("AppendSnippetToConfigTable", "s.snp")]
        [InlineData("GenerateDiagnosticsXml", "config.dat")]
        public void AMissingArgumentAnswers0(params string[] args)
        {
            // Each row's values are collected into args and hold fewer arguments than the command
            // needs. SetOwnerForDataFolderToCurrentUser is tried both with no folder and with a
            // folder that does not exist.
            using (var installer = new Installer())
                Assert.Equal("0", installer.Run(args));
        }
    }
}
