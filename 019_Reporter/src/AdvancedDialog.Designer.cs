namespace Reporter
{
    public partial class AdvancedDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSortAnalyte;
        private System.Windows.Forms.ComboBox _sortComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox _displayAcquisitionCheckbox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelIntensityDecimals;
        private System.Windows.Forms.Label labelConcentrationDecimals;
        private System.Windows.Forms.Label labelRsdsDecimals;
        private System.Windows.Forms.NumericUpDown _intensityDecimalPlacesNumericUpDown;
        private System.Windows.Forms.NumericUpDown _concentrationDecimalPlacesNumericUpDown;
        private System.Windows.Forms.NumericUpDown _rsdDecimalPlacesNumericUpDown;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button _OkButton;
        private System.Windows.Forms.CheckBox _displayQcCheckbox;
        private System.Windows.Forms.CheckBox _displayReprocessColumnCheckbox;
        private System.Windows.Forms.Label labelSdDecimals;
        private System.Windows.Forms.Label labelPercentRecoveryDecimals;
        private System.Windows.Forms.NumericUpDown _sdDecimalPlacesNumericUpDown;
        private System.Windows.Forms.NumericUpDown _percentRecoveriesDecimalPlacesNumericUpDown;
        private System.Windows.Forms.NumericUpDown _netIntensityNumericUpDown;
        private System.Windows.Forms.Label labelNetIntensityDecimalPlaces;
        private System.Windows.Forms.CheckBox _displaySignedBy;
        private System.Windows.Forms.CheckBox _displayReviewedBy;
        private System.Windows.Forms.CheckBox _displayApprovedBy;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.labelSortAnalyte = new System.Windows.Forms.Label();
            this._sortComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this._displayAcquisitionCheckbox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.labelIntensityDecimals = new System.Windows.Forms.Label();
            this.labelConcentrationDecimals = new System.Windows.Forms.Label();
            this.labelRsdsDecimals = new System.Windows.Forms.Label();
            this._intensityDecimalPlacesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._concentrationDecimalPlacesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._rsdDecimalPlacesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._cancelButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._OkButton = new System.Windows.Forms.Button();
            this._displayQcCheckbox = new System.Windows.Forms.CheckBox();
            this._displayReprocessColumnCheckbox = new System.Windows.Forms.CheckBox();
            this.labelSdDecimals = new System.Windows.Forms.Label();
            this.labelPercentRecoveryDecimals = new System.Windows.Forms.Label();
            this._sdDecimalPlacesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._percentRecoveriesDecimalPlacesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._netIntensityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.labelNetIntensityDecimalPlaces = new System.Windows.Forms.Label();
            this._displaySignedBy = new System.Windows.Forms.CheckBox();
            this._displayReviewedBy = new System.Windows.Forms.CheckBox();
            this._displayApprovedBy = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._intensityDecimalPlacesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._concentrationDecimalPlacesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rsdDecimalPlacesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._sdDecimalPlacesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._percentRecoveriesDecimalPlacesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._netIntensityNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelSortAnalyte
            // 
            resources.ApplyResources(this.labelSortAnalyte, "labelSortAnalyte");
            this.labelSortAnalyte.Name = "labelSortAnalyte";
            this.labelSortAnalyte.MouseHover += new System.EventHandler(this.SortAnalyteHeaderMouseHover);
            // 
            // _sortComboBox
            // 
            this._sortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._sortComboBox.FormattingEnabled = true;
            this._sortComboBox.Items.AddRange(new object[] {
            resources.GetString("_sortComboBox.Items"),
            resources.GetString("_sortComboBox.Items1"),
            resources.GetString("_sortComboBox.Items2"),
            resources.GetString("_sortComboBox.Items3")});
            resources.ApplyResources(this._sortComboBox, "_sortComboBox");
            this._sortComboBox.Name = "_sortComboBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _displayAcquisitionCheckbox
            // 
            resources.ApplyResources(this._displayAcquisitionCheckbox, "_displayAcquisitionCheckbox");
            this._displayAcquisitionCheckbox.Name = "_displayAcquisitionCheckbox";
            this._displayAcquisitionCheckbox.UseVisualStyleBackColor = true;
            this._displayAcquisitionCheckbox.MouseHover += new System.EventHandler(this.DisplayAcquisitionCheckboxMouseHover);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelIntensityDecimals
            // 
            resources.ApplyResources(this.labelIntensityDecimals, "labelIntensityDecimals");
            this.labelIntensityDecimals.Name = "labelIntensityDecimals";
            this.labelIntensityDecimals.MouseHover += new System.EventHandler(this.LabelIntensityDecimalsMouseHover);
            // 
            // labelConcentrationDecimals
            // 
            resources.ApplyResources(this.labelConcentrationDecimals, "labelConcentrationDecimals");
            this.labelConcentrationDecimals.Name = "labelConcentrationDecimals";
            this.labelConcentrationDecimals.MouseHover += new System.EventHandler(this.LabelConcentrationDecimalsMouseHover);
            // 
            // labelRsdsDecimals
            // 
            resources.ApplyResources(this.labelRsdsDecimals, "labelRsdsDecimals");
            this.labelRsdsDecimals.Name = "labelRsdsDecimals";
            this.labelRsdsDecimals.MouseHover += new System.EventHandler(this.LabelRsdsDecimalsMouseHover);
            // 
            // _intensityDecimalPlacesNumericUpDown
            // 
            resources.ApplyResources(this._intensityDecimalPlacesNumericUpDown, "_intensityDecimalPlacesNumericUpDown");
            this._intensityDecimalPlacesNumericUpDown.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this._intensityDecimalPlacesNumericUpDown.Name = "_intensityDecimalPlacesNumericUpDown";
            // 
            // _concentrationDecimalPlacesNumericUpDown
            // 
            resources.ApplyResources(this._concentrationDecimalPlacesNumericUpDown, "_concentrationDecimalPlacesNumericUpDown");
            this._concentrationDecimalPlacesNumericUpDown.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this._concentrationDecimalPlacesNumericUpDown.Name = "_concentrationDecimalPlacesNumericUpDown";
            // 
            // _rsdDecimalPlacesNumericUpDown
            // 
            resources.ApplyResources(this._rsdDecimalPlacesNumericUpDown, "_rsdDecimalPlacesNumericUpDown");
            this._rsdDecimalPlacesNumericUpDown.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this._rsdDecimalPlacesNumericUpDown.Name = "_rsdDecimalPlacesNumericUpDown";
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // _OkButton
            // 
            this._OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._OkButton, "_OkButton");
            this._OkButton.Name = "_OkButton";
            this._OkButton.UseVisualStyleBackColor = true;
            this._OkButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // _displayQcCheckbox
            // 
            resources.ApplyResources(this._displayQcCheckbox, "_displayQcCheckbox");
            this._displayQcCheckbox.Name = "_displayQcCheckbox";
            this._displayQcCheckbox.Text = global::Reporter.Strings.DisplayQcColumn;
            this._displayQcCheckbox.UseVisualStyleBackColor = true;
            this._displayQcCheckbox.MouseHover += new System.EventHandler(this.DisplayQcColumnCheckboxMouseHover);
            // 
            // _displayReprocessColumnCheckbox
            // 
            resources.ApplyResources(this._displayReprocessColumnCheckbox, "_displayReprocessColumnCheckbox");
            this._displayReprocessColumnCheckbox.Name = "_displayReprocessColumnCheckbox";
            this._displayReprocessColumnCheckbox.Text = global::Reporter.Strings.DisplayReprocessColumn;
            this._displayReprocessColumnCheckbox.UseVisualStyleBackColor = true;
            this._displayReprocessColumnCheckbox.MouseHover += new System.EventHandler(this.DisplayReprocessColumnCheckboxMouseHover);
            // 
            // labelSdDecimals
            // 
            resources.ApplyResources(this.labelSdDecimals, "labelSdDecimals");
            this.labelSdDecimals.Name = "labelSdDecimals";
            this.labelSdDecimals.MouseHover += new System.EventHandler(this.LabelSdDecimalsMouseHover);
            // 
            // labelPercentRecoveryDecimals
            // 
            resources.ApplyResources(this.labelPercentRecoveryDecimals, "labelPercentRecoveryDecimals");
            this.labelPercentRecoveryDecimals.Name = "labelPercentRecoveryDecimals";
            this.labelPercentRecoveryDecimals.MouseHover += new System.EventHandler(this.LabelPercentRecoveryDecimalsMouseHover);
            // 
            // _sdDecimalPlacesNumericUpDown
            // 
            resources.ApplyResources(this._sdDecimalPlacesNumericUpDown, "_sdDecimalPlacesNumericUpDown");
            this._sdDecimalPlacesNumericUpDown.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this._sdDecimalPlacesNumericUpDown.Name = "_sdDecimalPlacesNumericUpDown";
            // 
            // _percentRecoveriesDecimalPlacesNumericUpDown
            // 
            resources.ApplyResources(this._percentRecoveriesDecimalPlacesNumericUpDown, "_percentRecoveriesDecimalPlacesNumericUpDown");
            this._percentRecoveriesDecimalPlacesNumericUpDown.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this._percentRecoveriesDecimalPlacesNumericUpDown.Name = "_percentRecoveriesDecimalPlacesNumericUpDown";
            // 
            // _netIntensityNumericUpDown
            // 
            resources.ApplyResources(this._netIntensityNumericUpDown, "_netIntensityNumericUpDown");
            this._netIntensityNumericUpDown.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this._netIntensityNumericUpDown.Name = "_netIntensityNumericUpDown";
            // 
            // labelNetIntensityDecimalPlaces
            // 
            resources.ApplyResources(this.labelNetIntensityDecimalPlaces, "labelNetIntensityDecimalPlaces");
            this.labelNetIntensityDecimalPlaces.Name = "labelNetIntensityDecimalPlaces";
            this.labelNetIntensityDecimalPlaces.MouseHover += new System.EventHandler(this.LabelNetIntensityMouseHover);
            // 
            // _displaySignedBy
            // 
            resources.ApplyResources(this._displaySignedBy, "_displaySignedBy");
            this._displaySignedBy.Name = "_displaySignedBy";
            this._displaySignedBy.UseVisualStyleBackColor = true;
            this._displaySignedBy.MouseHover += new System.EventHandler(this.DisplaySignedBy_MouseHover);
            // 
            // _displayReviewedBy
            // 
            resources.ApplyResources(this._displayReviewedBy, "_displayReviewedBy");
            this._displayReviewedBy.Name = "_displayReviewedBy";
            this._displayReviewedBy.UseVisualStyleBackColor = true;
            this._displayReviewedBy.MouseHover += new System.EventHandler(this.DisplayReviewedBy_MouseHover);
            // 
            // _displayApprovedBy
            // 
            resources.ApplyResources(this._displayApprovedBy, "_displayApprovedBy");
            this._displayApprovedBy.Name = "_displayApprovedBy";
            this._displayApprovedBy.UseVisualStyleBackColor = true;
            this._displayApprovedBy.MouseHover += new System.EventHandler(this.DisplayApprovedBy_MouseHover);
            // 
            // AdvancedDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._displayApprovedBy);
            this.Controls.Add(this._displayReviewedBy);
            this.Controls.Add(this._displaySignedBy);
            this.Controls.Add(this._netIntensityNumericUpDown);
            this.Controls.Add(this.labelNetIntensityDecimalPlaces);
            this.Controls.Add(this._percentRecoveriesDecimalPlacesNumericUpDown);
            this.Controls.Add(this._sdDecimalPlacesNumericUpDown);
            this.Controls.Add(this.labelPercentRecoveryDecimals);
            this.Controls.Add(this.labelSdDecimals);
            this.Controls.Add(this._displayReprocessColumnCheckbox);
            this.Controls.Add(this._displayQcCheckbox);
            this.Controls.Add(this._OkButton);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._rsdDecimalPlacesNumericUpDown);
            this.Controls.Add(this._concentrationDecimalPlacesNumericUpDown);
            this.Controls.Add(this._intensityDecimalPlacesNumericUpDown);
            this.Controls.Add(this.labelRsdsDecimals);
            this.Controls.Add(this.labelConcentrationDecimals);
            this.Controls.Add(this.labelIntensityDecimals);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._displayAcquisitionCheckbox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._sortComboBox);
            this.Controls.Add(this.labelSortAnalyte);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedDialog";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this._intensityDecimalPlacesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._concentrationDecimalPlacesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rsdDecimalPlacesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._sdDecimalPlacesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._percentRecoveriesDecimalPlacesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._netIntensityNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
