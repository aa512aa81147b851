/*
 * Shows the saved report display settings for editing and exposes the edited values through
 * read-only properties. The constructor copies each setting from a ReporterPersistenceType into
 * its control, then hides the three sign-off checkboxes unless enhanced security with challenging
 * is on. Each property reads its control's current state at call time, so it returns what is on
 * screen whether the dialog closed with OK or Cancel; the DialogResult set on the buttons tells
 * the two apart. Mouse-hover handlers show a localized screen tip for their control.
 */
using System;
using System.Windows.Forms;

namespace Reporter
{
    public partial class AdvancedDialog : Form
    {
        /// <summary>
        /// Created in the constructor from the controller; every hover handler displays its tip
        /// through it.
        /// </summary>
        private readonly ReporterToolTip _toolTip;

        public AdvancedDialog(ReporterPersistenceType reporterPersistenceType, ReporterController reporterController)
        {
            InitializeComponent();

            // SelectedIndex must be -1 to 3 because the sort list holds four items; any other
            // stored value throws ArgumentOutOfRangeException here.
            _sortComboBox.SelectedIndex = reporterPersistenceType.CurrentSortOrder;
            _displayAcquisitionCheckbox.Checked = reporterPersistenceType.DisplayAcquisitionDateTime;
            _displayQcCheckbox.Checked = reporterPersistenceType.DisplayQcColumn;
            _displayReprocessColumnCheckbox.Checked = reporterPersistenceType.DisplayReprocessedColumn;
            // Each NumericUpDown accepts 0 to 4 (Maximum set to 4, default Minimum 0); a stored
            // value outside that range throws ArgumentOutOfRangeException when assigned.
            _intensityDecimalPlacesNumericUpDown.Value = reporterPersistenceType.IntensityDecimalPlaces;
            _netIntensityNumericUpDown.Value = reporterPersistenceType.NetIntensityDecimalPlaces;

            _concentrationDecimalPlacesNumericUpDown.Value = reporterPersistenceType.ConcentrationDecimalPlaces;
            _rsdDecimalPlacesNumericUpDown.Value = reporterPersistenceType.RsdDecimalPlaces;
            _sdDecimalPlacesNumericUpDown.Value = reporterPersistenceType.SdDecimalPlaces;
            _percentRecoveriesDecimalPlacesNumericUpDown.Value = reporterPersistenceType.PercentRecoveryDecimalPlaces;

            _displaySignedBy.Checked = reporterPersistenceType.DisplaySignedBy;
            _displayReviewedBy.Checked = reporterPersistenceType.DisplayReviewedBy;
            _displayApprovedBy.Checked = reporterPersistenceType.DisplayApprovedBy;

            StartPosition = FormStartPosition.CenterParent;

            // Built after InitializeComponent; hover events fire only once the form is shown, so
            // the handlers find it already set.
            _toolTip = new ReporterToolTip(ref reporterController);

            // Both conditions must hold. With either false the sign-off checkboxes are hidden, yet
            // they keep the values loaded above, so the matching properties return the stored
            // settings unchanged.
            UpdateUIForES(reporterController.EnhancedSecurity && ESSettings.IsChallengingEnabled);
        }

        private void UpdateUIForES(bool esEnabled)
        {
            _displaySignedBy.Visible = esEnabled;
            _displayReviewedBy.Visible = esEnabled;
            _displayApprovedBy.Visible = esEnabled;
        }

        public int CurrentSortOrder
        {
            get { return _sortComboBox.SelectedIndex; }
        }

        public bool DisplayAcquisitionDateTime
        {
            get { return _displayAcquisitionCheckbox.Checked; }
        }

        public bool DisplayQcColumn
        {
            get { return _displayQcCheckbox.Checked; }
        }

        public bool DisplayReprocessedColumn
        {
            get { return _displayReprocessColumnCheckbox.Checked; }
        }

        public int IntensityDecimalPlaces
        {
            // The decimal value is cast to int; the control's range keeps it between 0 and 4.
            get { return (int)_intensityDecimalPlacesNumericUpDown.Value; }
        }

        public int NetIntensityDecimalPlaces
        {
            get { return (int)_netIntensityNumericUpDown.Value; }
        }

        public int ConcentrationDecimalPlaces
        {
            get { return (int)_concentrationDecimalPlacesNumericUpDown.Value; }
        }

        public int RsdDecimalPlaces
        {
            get { return (int)_rsdDecimalPlacesNumericUpDown.Value; }
        }

        public int SdDecimalPlaces
        {
            get { return (int)_sdDecimalPlacesNumericUpDown.Value; }
        }

        public int PercentRecoveryDecimalPlaces
        {
            get { return (int)_percentRecoveriesDecimalPlacesNumericUpDown.Value; }
        }

        public bool DisplaySignedBy
        {
            get { return _displaySignedBy.Checked; }
        }

        public bool DisplayReviewedBy
        {
            get { return _displayReviewedBy.Checked; }
        }

        public bool DisplayApprovedBy
        {
            get { return _displayApprovedBy.Checked; }
        }

        /// <summary>
        /// The button's DialogResult is Cancel and the form's CancelButton points to it, so
        /// pressing Escape triggers it too.
        /// </summary>
        private void CloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The button's DialogResult is OK, which lets the caller tell an accepted edit from a
        /// cancelled one, since the properties read the controls either way.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each hover handler passes its own control and a localized string from Strings to the
        /// shared tooltip.
        /// </summary>
        private void SortAnalyteHeaderMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(labelSortAnalyte, Strings.ScreenTipSortAnalyteHeaderBy);
        }

        private void DisplayAcquisitionCheckboxMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_displayAcquisitionCheckbox, Strings.ScreenTipAcquisitionDateTime);
        }

        private void DisplayQcColumnCheckboxMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_displayQcCheckbox, Strings.ScreenTipQcColumn);
        }

        private void DisplayReprocessColumnCheckboxMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_displayReprocessColumnCheckbox, Strings.ScreenTipReprocessColumn);
        }

        private void LabelIntensityDecimalsMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(labelIntensityDecimals, Strings.ScreenTipIntensityField);
        }

        private void LabelConcentrationDecimalsMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(labelConcentrationDecimals, Strings.ScreenTipConcentrationField);
        }

        private void LabelRsdsDecimalsMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(labelRsdsDecimals, Strings.ScreenTipRsdsField);
        }

        private void LabelSdDecimalsMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(labelSdDecimals, Strings.ScreenTipSdsField);
        }

        private void LabelPercentRecoveryDecimalsMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(labelPercentRecoveryDecimals, Strings.ScreenTipPercentRecoveriesField);
        }

        private void LabelNetIntensityMouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(labelNetIntensityDecimalPlaces, Strings.ScreenTipNetIntensityField);
        }

        /// <summary>
        /// Runs only while the sign-off checkboxes are visible, since hidden controls raise no
        /// hover events.
        /// </summary>
        private void DisplaySignedBy_MouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_displaySignedBy, Strings.ScreenTipShowSignedBy);
        }

        private void DisplayReviewedBy_MouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_displayReviewedBy, Strings.ScreenTipShowReviewedBy);
        }

        private void DisplayApprovedBy_MouseHover(object sender, EventArgs e)
        {
            _toolTip.Display(_displayApprovedBy, Strings.ScreenTipShowApprovedBy);
        }
    }
}
