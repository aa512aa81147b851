/*
 * Checks the range rules of the panel inputs, which report errors through string indexers, and the
 * rules of the custom maintenance storage. The storage tests seed reminders with
 * Storage.Reminder(component, used, alert, warning, alert on) before reading them back.
 */
using System.Linq;
using DRALAREN.PelsaRa.InstrumentPanel;
using DRALAREN.PelsaRa.InstrumentPanel.Exceptions;
using DRALAREN.PelsaRa.InstrumentPanel.Models;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Maintenance;
using DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Torch;
using Xunit;

namespace InstrumentPanel.Tests
{
    /// <summary>
    /// The range rules of the panel's inputs and the rules of the custom maintenance storage.
    /// </summary>
    [Collection("Panel")]
    public class RuleTests
    {
        private readonly Panel panel;

        /// <summary>
        /// Shares the Panel fixture with JobTests, and Start runs before every test.
        /// </summary>
        public RuleTests(Panel panel)
        {
            this.panel = panel;
            panel.Start();
        }

        [Fact]
        public void DueAndRemindingWindows()
        {
            // An item is due once used reaches the alert, here 30. It is reminding from alert −
            // warning = 25 up to 29, while 24 is not yet due and an item with its alert off is
            // never listed, even though it is over.
            Storage.Write(panel.Folder,
                Storage.Reminder("due", 30, 30, 5, true),
                Storage.Reminder("reminding first day", 25, 30, 5, true),
                Storage.Reminder("reminding last day", 29, 30, 5, true),
                Storage.Reminder("not yet", 24, 30, 5, true),
                Storage.Reminder("alert off", 40, 30, 5, false));

            Assert.Equal(new[] { "due" }, CustomMaintenanceStorage.Instance.GetDueMaintenanceItems().Select(i => i.Component));
            Assert.Equal(new[] { "reminding first day", "reminding last day" },
                CustomMaintenanceStorage.Instance.GetRemindingMaintenanceItems().Select(i => i.Component));
            // Remaining is alert minus used, so 30 − 40 gives −10 for the item with its alert off.
            Assert.Equal("-10 Hrs.", CustomMaintenanceStorage.Instance.GetMaintenanceItems().Last().Remaining);
        }

        [Fact]
        public void ResetStartsTheCountAgain()
        {
            Storage.Write(panel.Folder, Storage.Reminder("due", 31, 30, 5, true));
            var due = CustomMaintenanceStorage.Instance.GetDueMaintenanceItems().Single();

            // Resetting sets the used count back to 0, which takes the item out of the due list.
            CustomMaintenanceStorage.Instance.ResetMaintenance(due);

            Assert.Empty(CustomMaintenanceStorage.Instance.GetDueMaintenanceItems());
            Assert.Equal(0, CustomMaintenanceStorage.Instance.GetMaintenanceItems().Single().CurrentValue);
        }

        [Fact]
        public void BrokenStorage()
        {
            var broken = Storage.Reminder("broken", 1, 30, 5, true);
            // A non-numeric AlertValue makes only that entry unreadable; the rest of the file is
            // still read.
            broken.SetAttributeValue("AlertValue", "thirty");
            Storage.Write(panel.Folder, Storage.Reminder("kept", 1, 30, 5, true), broken);
            Assert.Equal("kept", CustomMaintenanceStorage.Instance.GetMaintenanceItems().Single().Component);

            // An unclosed root element makes the whole file unreadable, so reading throws instead
            // of returning an empty list.
            System.IO.File.WriteAllText(Storage.Path(panel.Folder), "<Maintenances>");
            Assert.Throws<StorageFileInvalidException>(() => CustomMaintenanceStorage.Instance.GetMaintenanceItems());
        }

        [Fact]
        public void CustomMaintenanceInputRules()
        {
            // The indexer returns an error text for a field that breaks a rule and null for a
            // valid one.
            var input = new CustomMaintenanceViewModel { Component = " ", Description = "Replace", AlertValue = 10, AlertWarningValue = 12 };

            Assert.NotNull(input["Component"]);
            Assert.Null(input["Description"]);
            Assert.NotNull(input["AlertValue"]);
            Assert.NotNull(input["AlertWarningValue"]);
            // A warning equal to the alert is accepted, clearing the alert error, but a negative
            // warning is rejected.
            input.AlertWarningValue = 10;
            Assert.Null(input["AlertValue"]);
            input.AlertWarningValue = -1;
            Assert.NotNull(input["AlertWarningValue"]);
        }

        [Fact]
        public void TorchZStaysWithinThreeMillimetres()
        {
            var z = new TorchViewModel().Items[2];

            z.SettingValue = 3.0;
            Assert.Equal(3.0, z.CurrentValue);
            // A request just past −3 is rejected and the position stays at the last accepted 3.0,
            // with the error shown through IDataErrorInfo.
            z.SettingValue = -3.01;
            Assert.Equal(3.0, z.CurrentValue);
            Assert.Equal("Specified Z position is out of range", ((System.ComponentModel.IDataErrorInfo)z)["SettingValue"]);
        }

        [Fact]
        public void PumpRangeErrorsShowUntilAValidValue()
        {
            var pump = new PeristalticViewModel();
            Assert.Equal(150, pump.MaxPumpSpeed);

            // An out-of-range speed is not passed on, so the controller keeps 0; valid input gives
            // an empty string here rather than null.
            pump.Speed = 151;
            Assert.Equal("Input X value out of range", pump["Speed"]);
            Assert.Equal(0, DeviceManager.Instance.PumpControler.Speed);
            pump.Speed = -150;
            // The limit holds in both directions, so −150 counter-clockwise is accepted.
            Assert.Equal(string.Empty, pump["Speed"]);

            pump.TubingDelayTime = 61;
            Assert.Equal("Input X value out of range", pump["TubingDelayTime"]);
            pump.PumpIdleSpeed = 0;
            Assert.Equal(string.Empty, pump["PumpIdleSpeed"]);
        }

        [Fact]
        public void FiasReferenceLocationOutsideAShortIsNone()
        {
            var fias = new FiasViewModel();

            // 40000 does not fit in a short, so the location is cleared in the view and set to −1
            // on the controller.
            fias.ReferenceASLocation = "40000";
            Assert.Equal(string.Empty, fias.ReferenceASLocation);
            Assert.Equal(-1, DeviceManager.Instance.FIASControler.RefASLocation);
        }
    }
}
