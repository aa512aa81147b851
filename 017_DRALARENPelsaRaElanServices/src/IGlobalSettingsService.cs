/*
 * Central access to instrument and application settings: connection state with its change event,
 * version and model, family and model flags, program and user folders, torch position, calibration
 * and timing values, and the acquisition-environment view models. It also offers commands to load
 * a config file, enter service mode, save gas configuration and files, and run PostFitShutdown.
 */
using System;
using DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels;

namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IGlobalSettingsService
    {
        bool IsCommunicationLost { get; }

        event EventHandler IsCommunicationLostChanged;

        string FileVersion { get; }

        string ModelName { get; }

        bool IsSimulation { get; }

        /// <summary>
        /// Family and model are separate booleans, so callers test each flag they need rather than
        /// reading a single model value.
        /// </summary>
        bool IsPelsaRaFamily { get; }

        bool IsGamaFamily { get; }

        bool IsPelsaRa300Q { get; }

        bool IsPelsaRa300X { get; }

        bool IsPelsaRa300D { get; }

        bool IsPelsaRa300S { get; }

        string ProgramDir { get; }

        string UserAutosamplerFolder { get; } // autosample folder

        string UserSampleFolder { get; } // sample folder

        string UserMethodFolder { get; } // method folder

        string UserWizardFolder { get; } // wizard folder

        string UserRootDir { get; }   // base directory

        string UserDatasetDir { get; } // dataset directory

        string UserCurrentDatasetDir { get; }

        string UserReportOutputFolder { get; }

        string UserReportOptionsFolder { get; }

        /// <summary>
        /// DeadTime and the three delay values below are the only settable members; every other
        /// property is read-only.
        /// </summary>
        short DeadTime { get; set; }

        bool IsGetterCompleted { get; }

        double TorchPositionX { get; }

        double TorchPositionY { get; }

        double TorchPositionZ { get; }

        int QPSRFVoltageCalibration { get; }

        int PressurizeDelay { get; set;}

        int ExhaustDelay { get; set; }

        int ChannelDelay { get; set; }

        void LoadElanConfig(string filePath);
        void EnterServiceMode();
        AcqEnvListsViewModel GetCellGasListsViewModel();
        AcquisitionEnvironmentViewModel GetAcquisitionEnvironmentViewModel();
        void SaveGasConfiguration();
        /// <summary>
        /// Of the save methods, only SaveFile and SaveTunFile report success as bool.
        /// </summary>
        bool SaveFile(string filePath);
        bool SaveTunFile(string filePath);
        void PostFitShutdown();
    }
}
