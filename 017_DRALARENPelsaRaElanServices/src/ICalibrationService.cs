/*
 * Opens a mass calibration file by path, or reads one into a TuningDataData.
 */
using DRALAREN.PelsaRa.ElanServices.Calibration;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface ICalibrationService
    {
        void OpenMassCal(string filePath);
        TuningDataData LoadMassCalData(string filePath);
    }
}
