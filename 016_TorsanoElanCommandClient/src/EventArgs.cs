/*
 * Immutable event payloads. Three wrap a single bool, string or int set in the constructor, and
 * FWVerEventArgs carries four firmware version strings.
 */
using System;

namespace Torsano.Elan.CommandClient
{
    public class BoolEventArgs : EventArgs
    {
        private readonly bool m_bValue;

        public bool Value { get { return m_bValue; } }

        public BoolEventArgs(bool value) { m_bValue = value; }
    }

    public class StringEventArgs : EventArgs
    {
        private readonly string m_sValue;

        public string Value { get { return m_sValue; } }

        public StringEventArgs(string value) { m_sValue = value; }
    }

    public class IntEventArgs : EventArgs
    {
        private readonly int m_nValue;

        public int Value { get { return m_nValue; } }

        public IntEventArgs(int value) { m_nValue = value; }
    }

    public class FWVerEventArgs : EventArgs
    {
        private readonly string _fpgaVer;
        private readonly string _fpgaFlashVer;
        private readonly string _instMainVer;

        public string InstMainVer { get { return _instMainVer; } }
        public string FpgaVer { get { return _fpgaVer; } }
        public string FpgaFlashVer { get { return _fpgaFlashVer; } }
        public string BootVer { get { return _bootVer; } }
        private readonly string _bootVer;

        /// <summary>
        /// The argument order is boot, main, FPGA, FPGA flash, which differs from the field
        /// declaration order; callers pass these positionally, as the simulated communication does.
        /// </summary>
        public FWVerEventArgs(string bootVer, string instMainVer, string fpgaVer, string fpgaFlashVer)
        {
            _bootVer = bootVer;
            _instMainVer = instMainVer;
            _fpgaVer = fpgaVer;
            _fpgaFlashVer = fpgaFlashVer;
        }
    }
}
