/*
 * Sorts firmware file names by case-insensitive prefix into the Orion and Freedom families, the
 * PelsaRa and Gama versions, and ICM1 or ICM2 boards, and picks matching names from a list. Most
 * checks go through FileStartsWithPrefix, which lower-cases the name, so names passed in must not
 * be null; the FileType-based checks upper-case instead. GetCorrectFpgaFile picks, from
 * command-line entries, an FPGA for the same board as the current one, trying the current family
 * first. GetBoardVersion01 turns a current FPGA name into an ICM version that GetFpgaFileFilter
 * maps to a filter from the Strings class. ConvertOrionToFreedomFpga and PadFilterName build
 * seven-character patterns padded with '?'.
 */
using System;
namespace FileOperations
{
    /// <summary>
    /// Sorts firmware file names into families and board versions by prefix. The Orion files use
    /// "or?", Freedom PelsaRa uses "fr?01" or "fre03", and Freedom Gama uses "fr?02" or "fre04".
    /// Prefix checks are case-insensitive.
    /// </summary>
    public class FirmwareFileLogic
    {
        /// <summary>
        /// Both "orf01" and "orf02" also start with FpgaPrefix "orf", so any check for the plain
        /// prefix must exclude them where needed, as IsFpgaAmproless does for "orf01".
        /// </summary>
        private const string FpgaIcm = "orf01";
        private const string FpgaIcm2 = "orf02";
        public const string FpgaPrefix = "orf";
        public const string BootCodePrefix = "orb";
        public const string InstMainPrefix = "ore";

        /// <summary>
        /// GetBoardVersion01 and GetCorrectFpgaFile pair "frp" with "orf01" as ICM1 and "frf" with
        /// the other "orf" names as ICM2.
        /// </summary>
        public const string FreedomFpgaAmproPrefix = "frp";
        public const string FreedomFpgaAmprolessPrefix = "frf";
        /// <summary>
        /// The Gama and PelsaRa FPGA prefixes extend "frf" and "frp", so a Gama FPGA name also
        /// passes IsFreedomAmpro or IsFreedomAmproless.
        /// </summary>
        public const string FreedomGamaFpgaIcm2Prefix = "frf02";
        public const string FreedomGamaFpgaIcm1Prefix = "frp02";
        public const string FreedomPelsaraFpgaIcm2Prefix = "frf01";
        public const string FreedomPelsaraFpgaIcm1Prefix = "frp01";
        public const string FreedomBootCodePrefix = "frb";
        public const string FreedomInstMainPrefix = "fre";
        /// <summary>
        /// Both of these start with "fre", so IsFreedomInstrumentMain and IsInstMainFile accept
        /// either.
        /// </summary>
        public const string FreedomOnGamaInstMainPrefix = "fre04";
        public const string FreedomOnPelsaRaInstMainPrefix = "fre03";

        private const string ConfigPrefix = "fw-icpms";

        /// <summary>
        /// These are the results of GetInstrumentFwVersion and GetInstrumentFwFpgaVersion. For
        /// names they do not recognise, the first returns OrionPelsaRa and the second returns
        /// FreedomPelsaRa.
        /// </summary>
        public enum FwFileVersion
        {
            OrionPelsaRa,
            FreedomPelsaRa,
            FreedomGama
        }

        /// <summary>
        /// GetBoardVersion01 returns IcmUnknown for a name with neither an ICM1 nor an ICM2 prefix,
        /// and GetFpgaFileFilter gives that value its own filter.
        /// </summary>
        public enum IcmVersion
        {
            Icm1,
            Icm2,
            IcmUnknown
        }

        /// <summary>
        /// ValidateFpga rejects an FPGA name that contains one of these markers anywhere, matched
        /// with the same case.
        /// </summary>
        private const string FreedomFpgaMissingOrCorrupt = "NONE";
        private const string OrionFpgaMissingOrCorrupt = "NO-FPGA";

        /// <summary>
        /// Returns the first cmdLine entry that fits the current FPGA's board, trying the current
        /// family first and then the other. For "frp" it tries "frp" then "orf01"; for "frf" it
        /// tries "frf" then an "orf" entry other than "orf01"; for "orf01" it tries "orf01" then
        /// "frp"; anything else takes the ICM2 order. For example, current "orf0245" with entries
        /// {"ore0101", "frf0207"} finds no non-"orf01" Orion FPGA and returns "frf0207". If nothing
        /// matches, Array.Find gives null.
        /// </summary>
        public static string GetCorrectFpgaFile(string currentFpgaFileName, string[] cmdLine)
        {
            // An empty current name returns an empty string, while a failed search below returns
            // null, so callers must handle both.
            if (currentFpgaFileName.Length == 0)
            {
                return "";
            }

            string CorrectFpga;

            if (FileStartsWithPrefix(currentFpgaFileName, FreedomFpgaAmproPrefix))
            {
                CorrectFpga = Array.Find(cmdLine, IsFreedomAmpro);
                if (string.IsNullOrEmpty(CorrectFpga))
                {
                    CorrectFpga = Array.Find(cmdLine, IsFpgaAmpro);
                }
                return CorrectFpga;
            }

            if (FileStartsWithPrefix(currentFpgaFileName, FreedomFpgaAmprolessPrefix))
            {
                CorrectFpga = Array.Find(cmdLine, IsFreedomAmproless);
                if (string.IsNullOrEmpty(CorrectFpga))
                {
                    CorrectFpga = Array.Find(cmdLine, IsFpgaAmproless);
                }
                return CorrectFpga;
            }

            if (FileStartsWithPrefix(currentFpgaFileName, FpgaIcm))
            {
                CorrectFpga = Array.Find(cmdLine, IsFpgaAmpro);
                if (string.IsNullOrEmpty(CorrectFpga))
                {
                    CorrectFpga = Array.Find(cmdLine, IsFreedomAmpro);
                }
                return CorrectFpga;
            }

            // Every remaining name reaches this point, including "orf02" and names of no known
            // family, and is treated as ICM2.
            CorrectFpga = Array.Find(cmdLine, IsFpgaAmproless);
            if (string.IsNullOrEmpty(CorrectFpga))
            {
                CorrectFpga = Array.Find(cmdLine, IsFreedomAmproless);
            }
            return CorrectFpga;
        }

        static public bool IsFpgaAmproless(string cmdLineEntry)
        {
            // Any "orf" name except one starting with "orf01" matches, so "orf02x", "orf9" and the
            // bare "orf" all count.
            return IsFpgaAmpro(cmdLineEntry) ? false : FileStartsWithPrefix(cmdLineEntry, FpgaPrefix);
        }

        static public bool IsFpgaAmpro(string cmdLineEntry)
        {
            return FileStartsWithPrefix(cmdLineEntry, FpgaIcm);
        }

        public static bool IsInstMainFile(string cmdLineEntry)
        {
            return FileStartsWithPrefix(cmdLineEntry, InstMainPrefix) ||
                FileStartsWithPrefix(cmdLineEntry, FreedomInstMainPrefix);
        }

        public static bool IsOrionInstMainFile(string cmdlineEntry)
        {
            return FileStartsWithPrefix(cmdlineEntry, InstMainPrefix);
        }

        static public bool IsConfigFile(string cmdLineEntry)
        {
            return FileStartsWithPrefix(cmdLineEntry, ConfigPrefix);
        }

        public static bool IsBootCodeFile(string cmdLineEntry)
        {
            return IsOrionBootCodeFile(cmdLineEntry) || IsFreedomBootCodeFile(cmdLineEntry);
        }

        public static bool IsOrionBootCodeFile(string cmdLineEntry)
        {
            // The length test rejects the bare prefix, so "orb" is false and "orb0" is true.
            // IsFreedomBootCodeFile treats "frb" the same way.
            return FileStartsWithPrefix(cmdLineEntry, BootCodePrefix) && cmdLineEntry.Length > BootCodePrefix.Length;
        }

        public static bool IsFreedomBootCodeFile(string cmdLineEntry)
        {
            return FileStartsWithPrefix(cmdLineEntry, FreedomBootCodePrefix) &&
                cmdLineEntry.Length > FreedomBootCodePrefix.Length;
        }

        /// <summary>
        /// This matches every "frp" name, both PelsaRa "frp01" and Gama "frp02".
        /// </summary>
        public static bool IsFreedomAmpro(string cmdLineEntry)
        {
            return FileStartsWithPrefix(cmdLineEntry, FreedomFpgaAmproPrefix);
        }

        public static bool IsFreedomAmproless(string cmdLineEntry)
        {
            return FileStartsWithPrefix(cmdLineEntry, FreedomFpgaAmprolessPrefix);
        }

        public static bool IsGamaFpga(string cmdLineEntry)
        {
            return IsGamaFpgaIcm2(cmdLineEntry) || IsGamaFpgaIcm1(cmdLineEntry);
        }

        public static bool IsGamaFpgaIcm2(string cmdLineEntry)
        {
            return FileStartsWithPrefix(cmdLineEntry, FreedomGamaFpgaIcm2Prefix);
        }

        public static bool IsGamaFpgaIcm1(string cmdLineEntry)
        {
            return FileStartsWithPrefix(cmdLineEntry, FreedomGamaFpgaIcm1Prefix);
        }

        /// <summary>
        /// The name must be exactly seven characters long, start with "orf", and have characters 3
        /// and 4 read as a number above 1. So "orf0210" gives "02", which is 2, and passes, while
        /// "orf0110" gives 1 and fails. The length and prefix tests run first. After them,
        /// characters that do not parse as an integer make Convert.ToInt32 throw a FormatException.
        /// </summary>
        public static bool IsFpgaFileAmproless(string filename)
        {
            return filename.Length == FirmwareFilenameLength &&
                FileStartsWithPrefix(filename, FpgaPrefix) &&
                Convert.ToInt32(filename.ToLower().Substring(3, 2)) > 1;
        }

        /// <summary>
        /// All three names must be in the Freedom family, but PelsaRa and Gama are not told apart.
        /// Only prefixes are checked, so FPGA names carrying the "NONE" marker still pass.
        /// </summary>
        public static bool IsFreedomFirmware(string instrumentMainFileName, string fpgaFileName, string bootCodeFilename)
        {
            return FileStartsWithPrefix(instrumentMainFileName, FreedomInstMainPrefix) &&
                (FileStartsWithPrefix(fpgaFileName, FreedomFpgaAmproPrefix) ||
                    FileStartsWithPrefix(fpgaFileName, FreedomFpgaAmprolessPrefix)) &&
                FileStartsWithPrefix(bootCodeFilename, FreedomBootCodePrefix);
        }

        public static bool IsAllOrionOrFreedom(string instrumentMainFileName, string fpgaFileName,
            string bootCodeFileName)
        {
            // Any one complete family set is enough. A Gama set also passes the PelsaRa test,
            // because "fre04" starts with "fre".
            if (AllGamaFiles(instrumentMainFileName, fpgaFileName, bootCodeFileName))
            {
                return true;
            }

            if (AllFreedomPelsaRaFiles(instrumentMainFileName, fpgaFileName, bootCodeFileName))
            {
                return true;
            }

            if (AllOrionFiles(instrumentMainFileName, fpgaFileName, bootCodeFileName))
            {
                return true;
            }

            return false;
        }

        private static bool AllOrionFiles(string instrumentMainFileName, string fpgaFileName, string bootCodeFileName)
        {
            // IsOrionFpgaValid checks the "ore" main and an "orf" FPGA without "NO-FPGA". The boot
            // code only needs an "orb" start, with no length test as in IsOrionBootCodeFile.
            return IsOrionFpgaValid(fpgaFileName, instrumentMainFileName) &&
                FileStartsWithPrefix(bootCodeFileName, BootCodePrefix);
        }

        private static bool AllFreedomPelsaRaFiles(string instrumentMainFileName, string fpgaFileName,
            string bootCodeFileName)
        {
            // Any "fre" main with any "frp" or "frf" FPGA passes, so a mixed set such as "fre03"
            // with "frf02" passes too.
            return IsFreedomInstrumentMain(instrumentMainFileName) &&
                (IsFreedomAmpro(fpgaFileName) || IsFreedomAmproless(fpgaFileName)) &&
                FileStartsWithPrefix(bootCodeFileName, FreedomBootCodePrefix);
        }

        private static bool AllGamaFiles(string instrumentMainFileName, string fpgaFileName, string bootCodeFileName)
        {
            // The Gama main and the Gama FPGA are checked separately, and the FPGA may be either
            // ICM.
            return IsGamaInstrumentMain(instrumentMainFileName) && IsGamaFpga(fpgaFileName) &&
                FileStartsWithPrefix(bootCodeFileName, FreedomBootCodePrefix);
        }

        public static bool IsGamaInstrumentMain(string instrumentMainFileName)
        {
            return FileStartsWithPrefix(instrumentMainFileName, FreedomOnGamaInstMainPrefix);
        }

        public static bool IsPelsaRaInstrumentMain(string instrumentMainFileName)
        {
            return FileStartsWithPrefix(instrumentMainFileName, FreedomOnPelsaRaInstMainPrefix);
        }

        private static bool FileStartsWithPrefix(string file, string prefix)
        {
            // Lower-casing the name and comparing it with the all-lower-case prefixes makes the
            // match case-insensitive. A null name throws NullReferenceException.
            return file.ToLower().StartsWith(prefix);
        }

        /// <summary>
        /// The name is upper-cased and compared with enum member names: "orf01" or "frp" gives
        /// Icm1, and "orf02" or "frf" gives Icm2. The accepted prefixes come back joined by "|".
        /// For example, "frf0105" gives Icm2 with "ORF02|FRF", while "orf03" gives IcmUnknown with
        /// "ORF01|FRP|ORF02|FRF".
        /// </summary>
        public static IcmVersion GetBoardVersion01(string currentFpgaFileName, out string sAllowedFileTypes)
        {
            bool bIcm1 = currentFpgaFileName.ToUpper().StartsWith(FileType.ORF01.ToString()) ||
                        currentFpgaFileName.ToUpper().StartsWith(FileType.FRP.ToString());

            bool bIcm2 = currentFpgaFileName.ToUpper().StartsWith(FileType.ORF02.ToString()) ||
                        currentFpgaFileName.ToUpper().StartsWith(FileType.FRF.ToString());

            var Orion01 = FileType.ORF01 + "|" + FileType.FRP.ToString();
            var Orion02 = FileType.ORF02 + "|" + FileType.FRF.ToString();

            IcmVersion eBoardVersion;

            if (bIcm1)
            {
                sAllowedFileTypes = Orion01;
                eBoardVersion = IcmVersion.Icm1;
            }
            else if (bIcm2)
            {
                sAllowedFileTypes = Orion02;
                eBoardVersion = IcmVersion.Icm2;
            }
            else
            {
                sAllowedFileTypes = Orion01 + "|" + Orion02;
                eBoardVersion = IcmVersion.IcmUnknown;
            }
            return eBoardVersion;
        }

        public static bool IsFreedomInstrumentMain(string instrumentMainFileName)
        {
            return FileStartsWithPrefix(instrumentMainFileName, FreedomInstMainPrefix);
        }

        /// <summary>
        /// This is the upper-case counterpart of IsFreedomAmpro or IsFreedomAmproless, built on the
        /// FRF and FRP member names.
        /// </summary>
        public static bool IsFreedomFpga(string fpgaFilename)
        {
            return fpgaFilename.ToUpper().StartsWith(FileType.FRF.ToString()) ||
                fpgaFilename.ToUpper().StartsWith(FileType.FRP.ToString());
        }

        public enum PelsaraDownloadValidation
        {
            ValidPelsaraFiles,
            NotPelsaraInstrument,
            InvalidPelsaraFpga,
            InvalidPelsaraInstMain,
        }

        /// <summary>
        /// The checks run in order: a "fre" main, then an "frp" or "frf" FPGA, then no "NONE" in
        /// the FPGA name. So ("frf0102", "fre0301") is true, while ("frf01NONE", "fre0301") is
        /// false.
        /// </summary>
        public static bool IsFreedomFpgaValid(string currentFpgaFilename, string currentInstrumentMainFilename)
        {
            if (!IsFreedomInstrumentMain(currentInstrumentMainFilename))
            {
                return false;
            }

            if (!(FileStartsWithPrefix(currentFpgaFilename, FreedomFpgaAmproPrefix) ||
                FileStartsWithPrefix(currentFpgaFilename, FreedomFpgaAmprolessPrefix)))
            {
                return false;
            }

            return ValidateFpga(ref currentFpgaFilename, FreedomFpgaMissingOrCorrupt);
        }

        /// <summary>
        /// The main must start with "ore", the FPGA with "orf", and the FPGA name must not contain
        /// "NO-FPGA".
        /// </summary>
        public static bool IsOrionFpgaValid(string currentFpgaFilename, string currentInstrumentMainFilename)
        {
            if (!IsOrionInstMainFile(currentInstrumentMainFilename))
            {
                return false;
            }

            if (!FpgaFileStartsWithOrionPrefix(currentFpgaFilename))
            {
                return false;
            }

            return ValidateFpga(ref currentFpgaFilename, OrionFpgaMissingOrCorrupt);
        }

        public static bool FpgaFileStartsWithOrionPrefix(string currentFpgaFilename)
        {
            return FileStartsWithPrefix(currentFpgaFilename, FpgaPrefix);
        }

        /// <summary>
        /// A null or empty name fails. Any other name passes unless it contains the marker in the
        /// same case, so "NO-FPGA" is caught and "no-fpga" is not.
        /// </summary>
        public static bool ValidateFpga(ref string currentFpgaFilename, string fpgaMissingOrCorrupt)
        {
            if (string.IsNullOrEmpty(currentFpgaFilename))
            {
                return false;
            }

            return !currentFpgaFilename.Contains(fpgaMissingOrCorrupt);
        }

        /// <summary>
        /// A "fre" main selects the Freedom rules, and an "ore" main selects the Orion rules. A
        /// main with neither prefix gives false.
        /// </summary>
        public static bool IsInstrumentFpgaValid(string currentFpgaFilename, string currentInstrumentFilename)
        {
            return IsFreedomInstrumentMain(currentInstrumentFilename)
                ? IsFreedomFpgaValid(currentFpgaFilename, currentInstrumentFilename)
                : IsOrionInstMainFile(currentInstrumentFilename) &&
                IsOrionFpgaValid(currentFpgaFilename, currentInstrumentFilename);
        }

        /// <summary>
        /// True for any name starting with "frf", "frp" or "orf", in any case.
        /// </summary>
        public static bool IsFpgaFile(string filename)
        {
            return IsFreedomFpga(filename) || FpgaFileStartsWithOrionPrefix(filename);
        }

        /// <summary>
        /// Any name not starting with "fre", including unrelated names, counts as Orion PelsaRa.
        /// "fre04" gives Gama, and other "fre" names such as "fre03" give Freedom PelsaRa.
        /// </summary>
        public static FwFileVersion GetInstrumentFwVersion(string instrumentMainName)
        {
            if (!FileStartsWithPrefix(instrumentMainName, FreedomInstMainPrefix))
            {
                return FwFileVersion.OrionPelsaRa;
            }

            if (!IsGamaInstrumentMain(instrumentMainName))
            {
                return FwFileVersion.FreedomPelsaRa;
            }

            return FwFileVersion.FreedomGama;
        }

        /// <summary>
        /// For FPGA names, "orf" in either ICM is Orion, "frf02" or "frp02" is Gama, and everything
        /// else falls through as shown below.
        /// </summary>
        public static FwFileVersion GetInstrumentFwFpgaVersion(string fpgaName)
        {
            if (FpgaFileStartsWithOrionPrefix(fpgaName))
            {
                return FwFileVersion.OrionPelsaRa;
            }

            // Any name that is neither "orf" nor Gama is treated as Freedom PelsaRa, including
            // unrelated names.
            if (!IsGamaFpga(fpgaName))
            {
                return FwFileVersion.FreedomPelsaRa;
            }

            return FwFileVersion.FreedomGama;
        }

        /// <summary>
        /// Maps an Orion FPGA name to a Freedom Gama pattern of the same ICM: "orf01..." becomes
        /// "frp02??" and "orf02..." becomes "frf02??". Other "orf" names and non-Orion names give
        /// an empty string.
        /// </summary>
        public static string ConvertOrionToFreedomFpga(string currentOrionFpgaFileName)
        {
            if (!FpgaFileStartsWithOrionPrefix(currentOrionFpgaFileName))
            {
                return "";
            }

            string prefix = "";

            if (FileStartsWithPrefix(currentOrionFpgaFileName, FpgaIcm))
            {
                prefix = FreedomGamaFpgaIcm1Prefix;
            }
            else if (FileStartsWithPrefix(currentOrionFpgaFileName, FpgaIcm2))
            {
                prefix = FreedomGamaFpgaIcm2Prefix;
            }

            if (!string.IsNullOrEmpty(prefix))
            {
                prefix = PadFilterName(prefix);
            }

            return prefix;
        }

        /// <summary>
        /// Trims the name and pads it with '?' to seven characters, so "frp02" becomes "frp02??". A
        /// name already seven characters or longer after trimming is left unchanged.
        /// </summary>
        public static string PadFilterName(string filename)
        {
            return filename.Trim().PadRight(FirmwareFilenameLength, '?');
        }

        /// <summary>
        /// IsFpgaFileAmproless uses this as the exact name length, and PadFilterName uses it as the
        /// padded width.
        /// </summary>
        private const int FirmwareFilenameLength = 7;

        /// <summary>
        /// Starts from the ICM1 filter and replaces it for Icm2 or IcmUnknown, so any other value
        /// keeps the ICM1 filter.
        /// </summary>
        public static string GetFpgaFileFilter(IcmVersion boardVersion)
        {
            var sFilter = FileFilterFpgaIcm1;

            sFilter = (boardVersion == IcmVersion.Icm2) ? FileFilterFpgaIcm2 : sFilter;
            sFilter = (boardVersion == IcmVersion.IcmUnknown) ? FileFilterFpgaIcmUnknown : sFilter;

            return sFilter;
        }

        /// <summary>
        /// Each of these properties reads its filter text from Strings on every call rather than
        /// storing it.
        /// </summary>
        static private string FileFilterFpgaIcmUnknown
        {
            get
            {
                return Strings.FPGAConfigFilterFileUnknown;
            }
        }

        static private string FileFilterFpgaIcm2
        {
            get
            {
                return Strings.FPGAConfigFilterFile02;
            }
        }

        static private string FileFilterFpgaIcm1
        {
            get
            {
                return Strings.FPGAConfigFilterFile01;
            }
        }
    }
}
