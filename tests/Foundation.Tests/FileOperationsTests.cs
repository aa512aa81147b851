/*
 * Tests FirmwareFileLogic's rules on firmware file names: choosing the FPGA file for the current
 * board, checking that main, FPGA and boot files belong together, and deriving the board version
 * and its file-dialog filter. The name strings are used only as data here. FileUtility's
 * newest-file lookup is tested on a temporary folder.
 */
using System.IO;
using System.Threading;
using FileOperations;
using Xunit;

namespace Foundation.Tests
{
    public class FileOperationsTests
    {
        /// <summary>
        /// The choice is not just the first name offered: row one picks frp0201 even though orf0201
        /// also matches its family letters, and row three picks the last name in the list.
        /// </summary>
        [Theory]
        [InlineData("orf0101", "ore0101,frp0201,orf0201", "frp0201")]
        [InlineData("orf0101", "frp0201,orf0101", "orf0101")]
        [InlineData("frf0101", "orf0101,orf0201,frf0201", "frf0201")]
        [InlineData("frp0103", "orf0201,orf0101", "orf0101")]
        [InlineData("orf0201", "orf0101,frf0101", "frf0101")]
        public void CorrectFpgaFileSuitsTheCurrentBoard(string current, string offered, string expected)
        {
            Assert.Equal(expected, FirmwareFileLogic.GetCorrectFpgaFile(current, offered.Split(',')));
        }

        [Fact]
        public void NoCurrentFpgaGivesEmptyAndNoMatchGivesNull()
        {
            // No current FPGA gives "" whatever is offered, while no suitable file gives null, so
            // callers can tell the two apart.
            Assert.Equal("", FirmwareFileLogic.GetCorrectFpgaFile("", new[] { "orf0101" }));
            Assert.Null(FirmwareFileLogic.GetCorrectFpgaFile("orf0101", new[] { "ore0101" }));
        }

        /// <summary>
        /// In every true row all three names start with the same two letters. A mismatch in any one
        /// of them, or an FPGA of "NO-FPGA", gives false.
        /// </summary>
        [Theory]
        [InlineData("ore0101", "orf0101", "orb0101", true)]
        [InlineData("fre0301", "frp0101", "frb0101", true)]
        [InlineData("fre0401", "frf0201", "frb0101", true)]
        [InlineData("ore0101", "frp0101", "orb0101", false)]
        [InlineData("ore0101", "NO-FPGA", "orb0101", false)]
        [InlineData("fre0301", "frp0101", "orb0101", false)]
        public void FirmwareSetMustBeOfOneFamily(string main, string fpga, string boot, bool expected)
        {
            Assert.Equal(expected, FirmwareFileLogic.IsAllOrionOrFreedom(main, fpga, boot));
        }

        [Fact]
        public void FreedomFpgaMarkedMissingIsInvalid()
        {
            // The FPGA name "frpNONE" is refused, and so is any FPGA when the main file is "xyz".
            Assert.True(FirmwareFileLogic.IsInstrumentFpgaValid("frp0101", "fre0301"));
            Assert.False(FirmwareFileLogic.IsInstrumentFpgaValid("frpNONE", "fre0301"));
            Assert.False(FirmwareFileLogic.IsInstrumentFpgaValid("frp0101", "xyz"));
        }

        [Fact]
        public void BootCodeNeedsMoreThanThePrefix()
        {
            // The prefix alone is not enough, and the uppercase "FRB0101" passes, so case is
            // ignored.
            Assert.False(FirmwareFileLogic.IsBootCodeFile("orb"));
            Assert.True(FirmwareFileLogic.IsBootCodeFile("FRB0101"));
        }

        /// <summary>
        /// orf0201 passes and orf0101 does not, while the extra digit in orf02011 also fails, so
        /// the length of the name matters too.
        /// </summary>
        [Theory]
        [InlineData("orf0201", true)]
        [InlineData("orf0101", false)]
        [InlineData("orf02011", false)]
        public void AmprolessFpgaByBoardNumber(string name, bool expected)
        {
            Assert.Equal(expected, FirmwareFileLogic.IsFpgaFileAmproless(name));
        }

        [Theory]
        [InlineData("ORF0101", FirmwareFileLogic.IcmVersion.Icm1, "ORF01|FRP")]
        [InlineData("frf0101", FirmwareFileLogic.IcmVersion.Icm2, "ORF02|FRF")]
        [InlineData("abc", FirmwareFileLogic.IcmVersion.IcmUnknown, "ORF01|FRP|ORF02|FRF")]
        public void BoardVersionAndItsFileFilter(string fpga, FirmwareFileLogic.IcmVersion version, string allowed)
        {
            string types;
            // Case is ignored, and the out string lists the allowed type prefixes separated by
            // '|'; an unknown board allows all four.
            Assert.Equal(version, FirmwareFileLogic.GetBoardVersion01(fpga, out types));
            Assert.Equal(allowed, types);
            // The filter has the WinForms "description|pattern" form, and each allowed type must
            // appear in the pattern in lowercase followed by '*'.
            var filter = FirmwareFileLogic.GetFpgaFileFilter(version).Split('|');
            Assert.Equal(2, filter.Length);
            foreach (var type in allowed.Split('|'))
                Assert.Contains(type.ToLower() + "*", filter[1]);
        }

        [Theory]
        [InlineData("fre0401", FirmwareFileLogic.FwFileVersion.FreedomGama)]
        [InlineData("fre0301", FirmwareFileLogic.FwFileVersion.FreedomPelsaRa)]
        [InlineData("", FirmwareFileLogic.FwFileVersion.OrionPelsaRa)]
        public void InstrumentFirmwareVersionFromMainFile(string main, FirmwareFileLogic.FwFileVersion expected)
        {
            // An empty main file name falls back to OrionPelsaRa.
            Assert.Equal(expected, FirmwareFileLogic.GetInstrumentFwVersion(main));
        }

        [Fact]
        public void OrionBoardMapsToGamaFilter()
        {
            // Each '?' is a one-character wildcard; a name that does not start with orf gives "".
            Assert.Equal("frp02??", FirmwareFileLogic.ConvertOrionToFreedomFpga("orf0101"));
            Assert.Equal("frf02??", FirmwareFileLogic.ConvertOrionToFreedomFpga("ORF0201"));
            Assert.Equal("", FirmwareFileLogic.ConvertOrionToFreedomFpga("frp0101"));
        }

        [Fact]
        public void LatestFileIsTheNewestWrite()
        {
            // A random folder under the temp path, deleted in finally even when an assertion
            // fails.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // A folder that does not exist gives "" rather than an exception.
                Assert.Equal("", FileUtility.RetrieveLatestFile(Path.Combine(dir, "none"), "*"));
                File.WriteAllText(Path.Combine(dir, "ore0101"), "a");
                // ore0101 is dated one minute back and ore0102 now. orb0101 is the newest but
                // falls outside "ore*", so ore0102 wins and is returned as a full path.
                File.SetLastWriteTime(Path.Combine(dir, "ore0101"), System.DateTime.Now.AddMinutes(-1));
                File.WriteAllText(Path.Combine(dir, "ore0102"), "b");
                File.WriteAllText(Path.Combine(dir, "orb0101"), "c");
                File.SetLastWriteTime(Path.Combine(dir, "orb0101"), System.DateTime.Now.AddMinutes(1));
                Assert.Equal(Path.Combine(dir, "ore0102"), FileUtility.RetrieveLatestFile(dir, "ore*"));
                Assert.False(FileUtility.FileExistence(Path.Combine(dir, "ore9999")));
                // An empty name counts as existing, while a missing file counts as absent.
                Assert.True(FileUtility.FileExistence(""));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
