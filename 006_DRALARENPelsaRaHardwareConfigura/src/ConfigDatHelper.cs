using System.Runtime.InteropServices;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class ConfigDatHelper
    {
        /// <summary>
        /// The native functions report success as 1, and any other return counts as failure.
        /// </summary>
        private const int GetOptionsOk = 1;
        private const int SetOptionsOk = 1;

        /// <summary>
        /// Strings are marshalled as UTF-16, and bool parameters use the default four-byte Win32
        /// BOOL marshalling, so the native signatures must use matching types and order.
        /// </summary>
        [DllImport("ConfigurationFileu.dll", EntryPoint = "SetOptions", CharSet = CharSet.Unicode)]
        internal static extern int SetOptions(string sInstallPath, bool bOxygenGas, bool bMakeupGas,
                                              bool bPlasmaAuxGas, bool bCellGasB, int nElevation, int pressurizeDelay,
                                              int exhaustDelay, int channelDelay, int preSyn2flowDelay);

        [DllImport("ConfigurationFileu.dll", EntryPoint = "GetOptions", CharSet = CharSet.Unicode)]
        internal static extern int GetOptions(string sConfigFile, ref bool bOxygenGas, ref bool bMakeupGas,
                                              ref bool bPlasmaAuxGas, ref bool bCellGasB, ref int nElevation,
                                              ref int pressurizeDelay, ref int exhaustDelay, ref int channelDelay,
                                              ref int flowDelay);

        [DllImport("ConfigurationFileu.dll", EntryPoint = "GetIsVacuumManifoldPneumatic", CharSet = CharSet.Unicode)]
        internal static extern int GetIsVacuumManifoldPneumatic(bool gamaInstalled, int mneumonicValue);

        [DllImport("ConfigurationFileu.dll", EntryPoint = "IsPreSyn2Version", CharSet = CharSet.Unicode)]
        internal static extern int IsPreSyn2Version(string sConfigFile);


        ////////////// These offer a 'wrapper' to the C packaging...

        /// <summary>
        /// If we have a configuration file in the install folder
        /// of an instrument and if it's an old file that might
        /// be missing lines that newer files have, then we can
        /// call this function to detect this situation and can
        /// avoid incorrectly reading a file we don't know how to
        /// handle...
        /// </summary>
        /// <param name="installedDirectory">the path to the install folder</param>
        /// <returns>true if it is PreSyn2 version</returns>
        public static bool IsConfigDatPreSyn2(string installedDirectory)
        {
            // True only when the native check returns exactly 1. Any other code, including an
            // error from the library, gives false.
            return IsPreSyn2Version(installedDirectory) == GetOptionsOk;
        }

        /// <summary>
        /// Method to read these three data used by Avatar from the
        /// configuration table which may be stored in the given
        /// installation folder.
        /// </summary>
        /// <param name="installedDirectory">the path to the config.dat file</param>
        /// <param name="makeupGasEnabled">whether makeup gas is in use</param>
        /// <param name="bCellGasB">is cell gas B option installed</param>
        /// <param name="nElevation">what is the elevation</param>
        /// <returns>true if all worked ok</returns>
        public static bool ReadOptions(string installedDirectory, ref bool makeupGasEnabled, ref bool bCellGasB,
                                       ref int nElevation)
        {
            // The oxygen and plasma/aux flags are read into throwaway locals. All four delay
            // outputs are passed by reference to the same local and discarded, so only makeup gas,
            // cell gas B and elevation reach the caller.
            bool notUsed1 = false, notUsed2 = false;
            int number = -1;
            int retValue = GetOptions(installedDirectory, ref notUsed1, ref makeupGasEnabled, 
                   ref notUsed2, ref bCellGasB, ref nElevation,
                   ref number, ref number, ref number, ref number);

            // The ref arguments may already have been written by the native call even when this
            // returns false.
            return retValue == GetOptionsOk;
        }

        /// <summary>
        /// Method to write the three data used by Avatar to write
        /// into a configuration table which may be stored in the given
        /// installation folder.
        /// </summary>
        /// <param name="installedDirectory">the path to the config.dat file</param>
        /// <param name="bOxygenGas">is oxygen gas in use</param>
        /// <param name="bMakeUpGas">is makeup gas in use</param>
        /// <param name="bPlasmaAuxGas">is plasma/auxgas in use</param>
        /// <param name="bCellGasB">is cell gas B option installed</param>
        /// <param name="nElevation">what is the elevation</param>
        /// <returns>whether it worked or not</returns>
        public static bool WriteOptions(string installedDirectory, bool bOxygenGas, bool bMakeUpGas,
                                        bool bPlasmaAuxGas, bool bCellGasB, int nElevation)
        {
            // This wrapper always sends the four delay arguments as -1. Only the gas flags and the
            // elevation come from the caller.
            return SetOptions(installedDirectory, bOxygenGas, bMakeUpGas, bPlasmaAuxGas, bCellGasB, nElevation,
                              -1, -1, -1, -1) == SetOptionsOk;
        }

        public static bool IsVacuumManifoldPneumatic(bool gamaInstalled, int mneumonicValue)
        {
             // Any return other than 1 gives false.
             return (GetIsVacuumManifoldPneumatic(gamaInstalled, mneumonicValue) == 1);
        }
    }
}
