// Stand-in for the instrument application's global settings service (017's
// IGlobalSettingsService). Plain: the instrument family and model and the communication state are
// values the host sets; a change of the communication state is announced; the members that no
// hosted part calls are not supported.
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

        public string FileVersion { get { throw new NotSupportedException(); } }
        public string ModelName { get { throw new NotSupportedException(); } }
        public bool IsSimulation { get { throw new NotSupportedException(); } }
        public bool IsPelsaRaFamily { get; set; }
        public bool IsGamaFamily { get; set; }
        public bool IsPelsaRa300Q { get; set; }
        public bool IsPelsaRa300X { get { throw new NotSupportedException(); } }
        public bool IsPelsaRa300D { get { throw new NotSupportedException(); } }
        public bool IsPelsaRa300S { get { throw new NotSupportedException(); } }
        public string ProgramDir { get { throw new NotSupportedException(); } }
        public string UserAutosamplerFolder { get { throw new NotSupportedException(); } }
        public string UserSampleFolder { get { throw new NotSupportedException(); } }
        public string UserMethodFolder { get { throw new NotSupportedException(); } }
        public string UserWizardFolder { get { throw new NotSupportedException(); } }
        public string UserRootDir { get { throw new NotSupportedException(); } }
        public string UserDatasetDir { get { throw new NotSupportedException(); } }
        public string UserCurrentDatasetDir { get { throw new NotSupportedException(); } }
        public string UserReportOutputFolder { get { throw new NotSupportedException(); } }
        public string UserReportOptionsFolder { get { throw new NotSupportedException(); } }
        public short DeadTime { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public bool IsGetterCompleted { get { throw new NotSupportedException(); } }
        public double TorchPositionX { get { throw new NotSupportedException(); } }
        public double TorchPositionY { get { throw new NotSupportedException(); } }
        public double TorchPositionZ { get { throw new NotSupportedException(); } }
        public int QPSRFVoltageCalibration { get { throw new NotSupportedException(); } }
        public int PressurizeDelay { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int ExhaustDelay { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public int ChannelDelay { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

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
