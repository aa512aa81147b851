/*
 * Drives the panel's jobs through the view models, the way the views would, and checks the effects
 * on the host's controllers, services and storage. It covers the peristaltic pump, device tabs,
 * autosampler, FIAS, PC3 chiller, diagnostics, schematic, torch, maintenance and system status.
 * Every test in the "Panel" collection shares one Panel fixture, so xUnit runs them one at a time
 * and they see the same host state.
 */
using System.Linq;
using DRALAREN.PelsaRa.ElanServices;
using DRALAREN.PelsaRa.InstrumentPanel;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Maintenance;
using DRALAREN.PelsaRa.InstrumentPanel.Interactivity;
using DRALAREN.PelsaRa.InstrumentPanel.Models;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Diagnostics;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.SystemStatus;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Torch;
using DRALAREN.PelsaRa.PelsaRaSettings;
using Xunit;

namespace InstrumentPanel.Tests
{
    /// <summary>
    /// The panel's jobs, driven through the view models as the views drive them, on the host's
    /// controllers.
    /// </summary>
    [Collection("Panel")]
    public class JobTests
    {
        private readonly Panel panel;

        /// <summary>
        /// xUnit creates a new instance for every test, so Start runs before each one.
        /// </summary>
        public JobTests(Panel panel)
        {
            this.panel = panel;
            panel.Start();
        }

        [Fact]
        public void PumpSpeedDirectionAndStartStop()
        {
            var pump = new PeristalticViewModel();
            Assert.Equal("Pump selection: IPM", pump.DisplayMessage);

            pump.Speed = 10;
            pump.DirectionCounterClockwiseRotateCommand.Execute();
            // The controller receives the speed with its sign showing the direction, so 10 rpm
            // counter-clockwise becomes −10.
            Assert.Equal(-10, DeviceManager.Instance.PumpControler.Speed);

            // The first toggle is expected to leave the pump stopped and the second to start it,
            // which also brings up the running message.
            pump.PlayPauseCommand.Execute();
            Assert.False(pump.IsRunning);
            pump.PlayPauseCommand.Execute();
            Assert.Equal("Pump running at 10.0 rpm counter-clockwise.", pump.DisplayMessage);
            Assert.True(pump.IsRunning);
        }

        [Fact]
        public void PumpTypeSwitchesTheController()
        {
            var pump = new PeristalticViewModel();

            pump.UseInternalPump = false;

            // Turning off the internal pump switches the device manager to RPFQ12 and clears the
            // tubing saver.
            Assert.Equal(PumpTypes.RPFQ12, DeviceManager.Instance.CurrentPumpType);
            Assert.Equal("Pump selection: RPFQ12", pump.DisplayMessage);
            Assert.False(pump.EnableTubingSaver);
            pump.ConnectOrDisconnectCommand.Execute();
            Assert.True(pump.IsConnected);
        }

        [Fact]
        public void TubingSaverTakesItsDelay()
        {
            var pump = new PeristalticViewModel();

            // Enabling the tubing saver is refused until a delay is set, and the message says why.
            pump.EnableTubingSaver = true;
            Assert.False(pump.EnableTubingSaver);
            Assert.Equal("Set a tubing saver delay first.", pump.DisplayMessage);

            pump.TubingDelayTime = 5;
            pump.EnableTubingSaver = true;
            Assert.True(pump.EnableTubingSaver);
            Assert.Equal("Tubing Saver On5", pump.DisplayMessage);

            // Setting the delay back to 0 turns the saver off again by itself.
            pump.TubingDelayTime = 0;
            Assert.False(pump.EnableTubingSaver);
            Assert.Equal("Tubing Saver Off", pump.DisplayMessage);
        }

        [Fact]
        public void DevicesShowTheFiasTabWhileTheMethodUsesFias()
        {
            var devices = new DevicesViewModel();
            // Method writes a method file into the panel folder, and its UseFias line decides
            // whether the FIAS tab is shown.
            ServiceLocator.MethodService.OpenMethod(Method("fias.method", 1));
            Assert.True(devices.ShowFias);
            devices.SelectedIndex = 3;

            // When the new method does not use FIAS, the tab is hidden and the selection falls
            // back to index 0.
            ServiceLocator.MethodService.OpenMethod(Method("plain.method", 0));

            Assert.False(devices.ShowFias);
            Assert.Equal(0, devices.SelectedIndex);
        }

        [Fact]
        public void AutosamplerProbeGoesToATube()
        {
            IAutoSamplerController controller = DeviceManager.Instance.AutoSamplerControler;
            controller.AutoSamplerType = "S10";
            controller.Initialize();
            // The S10 layout must be initialized first so that tube 3 exists among the
            // controller's tubes.
            var tube = new TubeViewModel { Tube = controller.Tubes.First(t => t.Number == 3) };

            tube.GoToCommand.Execute();

            // The host's controller records where the probe was sent, and tube 3 is expected at
            // 40, 20.
            var host = (ElanHost.AutoSamplerController)controller;
            Assert.Equal(40, host.ProbeX);
            Assert.Equal(20, host.ProbeY);
        }

        [Fact]
        public void FiasRunsItsSteps()
        {
            var fias = new FiasViewModel();
            fias.ReferenceASLocation = "12";

            // Initialize reports the reference location, and running the step brings the status
            // back to Ready with the reference kept.
            fias.InitializeCommand.Execute();
            Assert.Equal("Initialized, reference at AS location 12.", fias.Status);
            fias.RunCurrentStepCommand.Execute();

            Assert.Equal("Ready.", fias.Status);
            Assert.True(fias.IsEnabled);
            Assert.Equal("12", fias.ReferenceASLocation);
        }

        [Fact]
        public void PC3SetpointIsSavedAndFollowsThePlasma()
        {
            var pc3 = new PC3ViewModel(ServiceLocator.PC3Service);

            pc3.SetpointTemperature = 18;
            pc3.SetSetpointTemperatureCommand.Execute();
            // The setpoint is read back through PelsaraXmlWriter to show that setting it also
            // saved it.
            Assert.True(PelsaraXmlWriter.Instance.Deserialize(string.Empty));
            Assert.Equal(18, PelsaraXmlWriter.Instance.SetpointTemperatureForPC3);

            pc3.IsAutomaticTurnOnOffwithPlasma = true;
            // With automatic on/off set, starting the plasma turns the PC3 on at the saved 18
            // degrees, and stopping it turns the PC3 off in the service too.
            DeviceManager.Instance.PlasmaController.StartOrStop();
            Assert.False(pc3.IsOff);
            Assert.Equal(18.0, pc3.CurrentTemperature);
            DeviceManager.Instance.PlasmaController.StartOrStop();
            Assert.True(pc3.IsOff);
            Assert.False(ServiceLocator.PC3Service.IsOn);
        }

        [Fact]
        public void DiagnosticsOverridesReachTheItems()
        {
            var diagnostics = new DiagnosticsViewModel();
            var motor = diagnostics.DiagnosticsItems.Single(i => i.Component == "Torch X motor");
            var fan = diagnostics.DiagnosticsItems.Single(i => i.Component == "Exhaust fan");
            // An override stays disabled until its item is marked as overridden.
            Assert.False(motor.Override.IsEnabled);

            motor.IsOverridden = true;
            ((DiagnosticsNumericOverrideViewModel)motor.Override).Value = 1.5;
            fan.IsOverridden = true;
            ((DiagnosticsSelectOverrideViewModel)fan.Override).Value = "Off";

            Assert.True(motor.Override.IsEnabled);
            // Values set on the override view models must reach the model override of the
            // underlying item; a numeric override goes with the motor and a select override with
            // the fan.
            Assert.Equal(1.5, ((DiagnosticsNumericOverride)motor.DiagnosticsItem.Override).Value);
            Assert.Equal("Off", ((DiagnosticsSelectOverride)fan.DiagnosticsItem.Override).Value);
            Assert.True(motor.IsNeedShowStepValue);
        }

        [Fact]
        public void SchematicFlagsFaultsAndFilters()
        {
            var schematic = new SchematicViewModel();
            // The host reports the cones as faulty and the XYZ stage as fine; the pressure is
            // shown in exponent form with two decimals.
            Assert.True(schematic.Items[DiagnosticsComponentType.Cones].IsFault);
            Assert.False(schematic.Items[DiagnosticsComponentType.XYZ].IsFault);
            Assert.Equal("3.20e-7 Torr", schematic.VacuumPressure);

            schematic.Items[DiagnosticsComponentType.Ventilation].IsSelected = true;
            // The schematic selection is shared state, so a DiagnosticsViewModel created
            // afterwards lists only the selected ventilation item.
            Assert.Equal("Exhaust fan", new DiagnosticsViewModel().DiagnosticsItems.Single().Component);

            ((ElanHost.GlobalSettingsService)ServiceLocator.GlobalSettingsService).IsCommunicationLost = true;
            // Once communication is lost, the fault flags are no longer raised.
            Assert.False(schematic.Items[DiagnosticsComponentType.Cones].IsFault);
        }

        [Fact]
        public void TorchStepsAndCorrectedSettings()
        {
            var torch = new TorchViewModel();
            // The view must be loaded first so that the items exist.
            torch.ViewLoadedCommand.Execute();

            torch.Items[0].SettingValue = 4;
            torch.Items[1].SettingValue = -1.5;
            torch.Items[2].Step = 0.5;

            // A request of 4 on the first item is expected to be brought down to 2.5, both as the
            // setting and as the current value, while −1.5 on the second is kept.
            Assert.Equal(2.5, torch.Items[0].SettingValue);
            Assert.Equal(2.5, torch.Items[0].CurrentValue);
            Assert.Equal(-1.5, torch.Items[1].CurrentValue);
            // A step set on the third item goes to the torch controller's ZStep.
            Assert.Equal(0.5, DeviceManager.Instance.TorchController.ZStep);
        }

        [Fact]
        public void MaintenanceAlertValuesReachTheApplication()
        {
            var maintenance = new MaintenanceViewModel();
            var detector = maintenance.MaintenanceItems.Single();

            detector.AlertValue = 500;
            detector.AlertWarningValue = 50;

            // Reminder 7 is the application's record behind the single detector item, which shows
            // that the view model's values reach the application.
            ReminderRecord record = Module1.Reminder_Find(7);
            Assert.Equal(500, record.AlertValue);
            Assert.Equal(50, record.AlertThreshold);
            Assert.Equal("380 Hrs.", detector.Remaining);
            // With 380 of 500 hours left, 120 have been used, which is 24 % (compared to 6 decimal
            // places).
            Assert.Equal(24, detector.UsagePercentage, 6);
        }

        [Fact]
        public void MaintenanceResetAndDefaults()
        {
            IMaintenanceController controller = DeviceManager.Instance.MaintenanceController;
            InstrumentMaintenanceItem detector = controller.GetItems().Single();
            controller.SetReminderItemValues(detector.Id, 500, 50, false);

            // Reset, defaults and update are called in that order; with the use count back at
            // zero, Remaining equals the default alert of 1000 hours.
            controller.ResetReminderItem(detector);
            controller.GetDefaultsReminderItem(detector);
            controller.UpdateReminderItem(detector);

            Assert.Equal("1000 Hrs.", detector.Remaining);
            Assert.Equal(100, detector.AlertWarningValue);
            Assert.True(detector.IsAlertOn);
        }

        [Fact]
        public void CustomMaintenanceIsAddedSavedAndRemoved()
        {
            var maintenance = new MaintenanceViewModel();
            Assert.Single(maintenance.MaintenanceItems);
            // The handler stands in for the confirmed dialog: it fills the notification and calls
            // Callback, which is what saves the item.
            maintenance.MaintenanceRequest.Raised += (sender, e) =>
            {
                // What MaintenanceAction does once the dialog is confirmed.
                var notification = (MaintenanceNotification)e.Context;
                notification.Component = "Pump tubing";
                notification.Description = "Replace";
                notification.AlertValue = 30;
                notification.AlertWarningValue = 5;
                e.Callback();
            };

            maintenance.AddCommand.Execute();

            // A fresh view model reads from storage, which shows that the item was saved.
            var read = new MaintenanceViewModel().MaintenanceItems.Single(i => i.IsCustom);
            Assert.Equal("Pump tubing", read.Component);
            Assert.Equal("30 Hrs.", read.Remaining);
            read.AlertValue = 40;
            // Changing the alert on an item writes to storage straight away, with no save step.
            Assert.Equal(40, CustomMaintenanceStorage.Instance.GetMaintenanceItems().Single().AlertValue);

            maintenance.SelectedItemViewModel = maintenance.MaintenanceItems.Last();
            // Remove acts on SelectedItemViewModel, so the custom item, which is last in the list,
            // is selected first.
            maintenance.RemoveCommand.Execute();
            Assert.Empty(CustomMaintenanceStorage.Instance.GetMaintenanceItems());
            Assert.Single(maintenance.MaintenanceItems);
        }

        /// <summary>
        /// A method file as the instrument application saves it.
        /// </summary>
        private string Method(string name, int useFias)
        {
            // Writes one key=value line per setting, and the file path is then passed to
            // OpenMethod.
            string path = System.IO.Path.Combine(panel.Folder, name);
            System.IO.File.WriteAllLines(path, new[] { "UseFias=" + useFias, "Replicates=3", "ReplicateTime=1.5", "SampleFlushTime=10", "ReadDelayTime=5", "WashTime=20" });
            return path;
        }

        [Fact]
        public void SystemStatusListsMessagesAndDueReminders()
        {
            // Used 40 against an alert of 30, so this reminder is due and listed after the
            // instrument message.
            Storage.Write(panel.Folder, Storage.Reminder("Pump tubing", 40, 30, 5, true));
            var status = new SystemStatusViewModel();

            Assert.Equal(new[] { "Instrument ready", "Maintenance Pump tubing" }, status.Items.Select(i => i.ShortMessage));

            // A reported message is inserted at index 1, after the first message and ahead of the
            // maintenance entry.
            ElanHost.PanelHost.SystemStatus.Report("Vacuum ready", string.Empty);
            Assert.Equal("Vacuum ready", status.Items[1].ShortMessage);
            Assert.Equal(3, status.Items.Count);
        }
    }
}
