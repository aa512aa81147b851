// Stand-in for the instrument application's global settings service (017's
// IGlobalSettingsService). Plain: the instrument family and model, the communication state and
// the folders are values the host sets; a change of the communication state is announced; the
// methods that no hosted part calls are not supported.
using System;
using DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels;
using DRALAREN.PelsaRa.ElanServices;

namespace ElanHost
{
    public class GlobalSettingsService : IGlobalSettingsService
    {
        private bool isCommunicationLost;

        public bool IsCommunicationLost
        {
            get { return isCommunicationLost; }
            set
            {
                isCommunicationLost = value;
                EventHandler handler = IsCommunicationLostChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler IsCommunicationLostChanged;

        public string FileVersion { get; set; }
        public string ModelName { get; set; }
        public bool IsSimulation { get; set; }
        public bool IsPelsaRaFamily { get; set; }
        public bool IsGamaFamily { get; set; }
        public bool IsPelsaRa300Q { get; set; }
        public bool IsPelsaRa300X { get; set; }
        public bool IsPelsaRa300D { get; set; }
        public bool IsPelsaRa300S { get; set; }
        public string ProgramDir { get; set; }
        public string UserAutosamplerFolder { get; set; }
        public string UserSampleFolder { get; set; }
        public string UserMethodFolder { get; set; }
        public string UserWizardFolder { get; set; }
        public string UserRootDir { get; set; }
        public string UserDatasetDir { get; set; }
        public string UserCurrentDatasetDir { get; set; }
        public string UserReportOutputFolder { get; set; }
        public string UserReportOptionsFolder { get; set; }
        public short DeadTime { get; set; }
        public bool IsGetterCompleted { get; set; }
        public double TorchPositionX { get; set; }
        public double TorchPositionY { get; set; }
        public double TorchPositionZ { get; set; }
        public int QPSRFVoltageCalibration { get; set; }
        public int PressurizeDelay { get; set; }
        public int ExhaustDelay { get; set; }
        public int ChannelDelay { get; set; }

        public void LoadElanConfig(string filePath)
        {
            throw new NotSupportedException();
        }

        public void EnterServiceMode()
        {
            throw new NotSupportedException();
        }

        public AcqEnvListsViewModel GetCellGasListsViewModel()
        {
            throw new NotSupportedException();
        }

        public AcquisitionEnvironmentViewModel GetAcquisitionEnvironmentViewModel()
        {
            throw new NotSupportedException();
        }

        public void SaveGasConfiguration()
        {
            throw new NotSupportedException();
        }

        public bool SaveFile(string filePath)
        {
            throw new NotSupportedException();
        }

        public bool SaveTunFile(string filePath)
        {
            throw new NotSupportedException();
        }

        public void PostFitShutdown()
        {
            throw new NotSupportedException();
        }
    }
}
