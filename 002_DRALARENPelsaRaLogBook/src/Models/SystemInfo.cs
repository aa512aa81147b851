/*
 * Process-wide singleton that answers system questions by delegating to an ISystemInfoProvider
 * supplied later through SetSystemInfoProvider. Until a provider is set, or after it is set to
 * null, every flag reads false and every folder reads as an empty string, so reads before setup do
 * not fail. The provider can be replaced at any time, and later reads use the new one.
 */
using DRALAREN.PelsaRa.Diagnostics;

namespace DRALAREN.PelsaRa.LogBook.Models
{
    public class SystemInfo
    {
        #region Private Fields

        /// <summary>
        /// Created by the static initializer, so Instance is never null.
        /// </summary>
        private static SystemInfo _instance = new SystemInfo();

        private ISystemInfoProvider _provider;

        #endregion

        #region Public Properties

        public static SystemInfo Instance { get { return _instance; } }

        public bool IsUctType { get { return _provider != null && _provider.IsUctType; } }

        public bool IsGamaX { get { return _provider != null && _provider.IsGamaX; } }

        public bool IsInstrumentControlSection { get { return _provider != null && _provider.IsInstrumentControlSession; } }

        public string ReportOutputFolder
        {
            get
            {
                if (_provider != null)
                {
                    return _provider.ReportOutputFolder;
                }

                return string.Empty;
            }
        }

        public string OptimizeFolder
        {
            get
            {
                if (_provider != null)
                {
                    return _provider.OptimizeFolder;
                }

                return string.Empty;
            }
        }

        public string TuningFolder
        {
            get
            {
                if (_provider != null) { return _provider.TuningFolder; }

                return string.Empty;
            }
        }

        #endregion

        #region Public Methods

        public void SetSystemInfoProvider(ISystemInfoProvider provider)
        {
            _provider = provider;
        }
        #endregion
    }
}
