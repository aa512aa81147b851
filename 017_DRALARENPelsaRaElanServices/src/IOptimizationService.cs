/*
 * Runs and manages optimization: quick-optimizing by name, opening and saving wizard files,
 * loading optimization, dual-detector and QID results from files, and writing flows and pump
 * timings into method or wizard files. Query methods report cancellation, per-name success,
 * descriptions by ID and a SmartTune summary.
 */
using DRALAREN.PelsaRa.ElanServices.Optimization;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IOptimizationService
    {
        void QuickOptimizeByName(string optimizationName);
        void OnMenuOpttreeQuickOptimize();
        void SetManual();
        void OpenWizardFile(string wizardFilePath);
        void SaveWizardFile();
        bool IsCancelled();
        void SetServiceMode(int serviceMode);
        OptimizeData LoadOptimizationData(string filePath);
        DualDetectorCalData LoadDualDetectorCalData(string filePath);
        QIDData LoadQIDData(string filePath);
        void SetUseManualSampling(bool useManualSampling);
        /// <summary>
        /// Callers may omit isAnalog, which then passes false.
        /// </summary>
        bool SetCurrentProMethod(string method, bool isAnalog = false);
        /// <summary>
        /// The two SetFlow overloads differ only in the analyte argument; the shorter one takes no
        /// analyte.
        /// </summary>
        void SetFlow(string methodFilePath, string mode, string gasName, string analyte, float flow);
        void SetFlow(string methodFilePath, string mode, string gasName, float flow);
        bool OpenMethod(string file);
        string GetSmartTuneSummary();
        void SelectItem(string optimizationName);
        string GetDescriptionById(int optimizationId, string mode, string gasName);
        bool IsOptSuccess(string optimizationName);
        void SetPumpSetting(string wizardFilePath, int sampleFlushTime, int readDelayTime, int washTime);
    }
}
