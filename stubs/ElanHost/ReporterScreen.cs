// Stand-in for the native instrument application's window around the sample reporter (019): it
// places ReporterControl (WinForms) and the WPF calibration panel ReporterCalibrationView side by
// side, attaches both to the controller, switches to the QC tab when the control asks, and makes the
// calibration panel full size when the controller asks. WPF: runs on Windows only.
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Reporter;
using Reporter.ReporterCalibration.Views;

namespace ElanHost
{
    internal static class ReporterScreen
    {
        /// <summary>Shows the reporter over the controller until the window is closed.</summary>
        public static void Show(ReporterController controller)
        {
            Thread ui = new Thread(() => Run(controller));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
        }

        private static void Run(ReporterController controller)
        {
            Form window = new Form { Text = "Reporter", Width = 1300, Height = 640 };
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 870 };
            ComboBox tables = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            ReporterControl reporter = new ReporterControl { Dock = DockStyle.Fill };
            ReporterCalibrationView calibrationView = new ReporterCalibrationView();
            ElementHost calibrationHost = new ElementHost { Dock = DockStyle.Fill, Child = calibrationView };

            split.Panel1.Controls.Add(reporter);
            split.Panel1.Controls.Add(tables);
            split.Panel2.Controls.Add(calibrationHost);
            window.Controls.Add(split);

            reporter.AttachController(controller, calibrationView);
            calibrationView.ShowHeader(true);
            calibrationHost.SizeChanged += (s, e) => calibrationView.SetSize(calibrationHost.Width, calibrationHost.Height);

            // The tabs of the instrument application's reporter window: the sample tables, the graph and QC.
            tables.Items.AddRange(new object[]
            {
                SampleReporterTableType.Intensities, SampleReporterTableType.NetIntensities,
                SampleReporterTableType.Concentrations, SampleReporterTableType.UnfactoredConcentrations,
                SampleReporterTableType.InternalStandards, SampleReporterTableType.Qc
            });
            tables.SelectedIndexChanged += (s, e) => ShowTable(reporter, (SampleReporterTableType)tables.SelectedItem);
            reporter.SwitchToQcTab += rowIndex =>
            {
                tables.SelectedItem = SampleReporterTableType.Qc;
                reporter.GoToRowIndex(rowIndex);
            };
            controller.FullSizeCalibrationParentWindowEvent += () =>
            {
                split.Panel1Collapsed = !split.Panel1Collapsed;
                calibrationView.SetSize(calibrationHost.Width, calibrationHost.Height);
            };
            tables.SelectedIndex = 0;

            Application.Run(window);
            reporter.ClearCalibrationView();
        }

        private static void ShowTable(ReporterControl reporter, SampleReporterTableType table)
        {
            reporter.ShowControl(SampleReporterControlType.SampleGrids, false);
            reporter.ShowControl(SampleReporterControlType.Graph, false);
            reporter.ShowControl(SampleReporterControlType.Qc, false);
            switch (table)
            {
                case SampleReporterTableType.InternalStandards:
                    reporter.ShowControl(SampleReporterControlType.Graph, true);
                    break;
                case SampleReporterTableType.Qc:
                    reporter.ShowControl(SampleReporterControlType.Qc, true);
                    break;
                default:
                    reporter.SetTableType(table);
                    reporter.ShowControl(SampleReporterControlType.SampleGrids, true);
                    break;
            }
        }
    }
}
