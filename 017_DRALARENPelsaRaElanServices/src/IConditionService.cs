/*
 * Drives condition-file work: opening a file by path, listing analytes, clearing calibration and
 * calibrating from a dataset, and reading or writing single values such as coefficients, DAC
 * settings, detector gains and auto-lens figures.
 */
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IConditionService
    {
        void OpenCondition(string filePath);
        void GetAnalyteList();
        void ClearCalibration();
        void CalibrateFromDataset();
        /// <summary>
        /// Optimize is the only action here that reports an outcome, as a bool.
        /// </summary>
        bool Optimize();
        double GetCoefficient(int rowIndex);
        void SetParameter(string parameter);
        void SetCellParameter(List<string> parameters);
        void SetCriteria(string values);
        double GetAnalyteDacValueInQIDGrid(string analyte);
        void SetDacInManualAdjustTab(int channel, string description, string value);
        double GetDacInManualAdjustTab(int channel, string description);
        string GetGainInDualDetectorTab(string analyte);
        string GetAutoLensIntercept(string mode);
        string GetAutoLensCorrelationCoefficient(string mode);
    }
}
