/*
 * Password prompt for service mode. On OK the typed text is compared with the ServicePassword node
 * of the given settings XML, using a built-in default as the fallback argument. A match sets
 * DialogResult to OK, which closes the modal dialog. A mismatch shows a warning and selects the
 * typed text for retyping. Cancel or Escape returns Cancel.
 */
using System;
using Torsano.Elan.CommandClient;
using System.Windows.Forms;
using System.ComponentModel;

namespace DRALAREN.FWDownload
{
    public class ServiceModeDialog : Form
    {
        /// <summary>
        /// Passed as the default argument when the settings file is read.
        /// </summary>
        private const string DefaultServicePassword = "<default-service-password>";
        private const string ServicePasswordNodeName = "ServicePassword";

        private readonly string _systemSettingsXml;

        private readonly IContainer components;
        private Label label1;
        private TextBox ServiceModePassword;
        private Button ServiceModeOK;
        private Button ServiceModeCancel;

        public ServiceModeDialog( string systemSettingsXml)
            {
            InitializeComponent();

            _systemSettingsXml = systemSettingsXml;
            }

        private void ServiceModeOK_Click( object sender, EventArgs e )
            {
            // Read on each OK press, so a changed settings file takes effect without reopening the
            // dialog.
            var systemPassword = XmlReader.ExtractNodeFromXml(_systemSettingsXml, ServicePasswordNodeName, DefaultServicePassword);

            // An ordinal, case-sensitive comparison of the whole text.
            if (ServiceModePassword.Text != systemPassword)
            {
                MessageBox.Show(this, Strings.InvalidServicePassword, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ServiceModePassword.Focus();
                ServiceModePassword.SelectAll();
                return;
                }

            DialogResult = DialogResult.OK;
            }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
            {
            if( disposing && (components != null))
                {
                components.Dispose();
                }

            base.Dispose( disposing );
            }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceModeDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.ServiceModePassword = new System.Windows.Forms.TextBox();
            this.ServiceModeOK = new System.Windows.Forms.Button();
            this.ServiceModeCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ServiceModePassword
            // 
            resources.ApplyResources(this.ServiceModePassword, "ServiceModePassword");
            this.ServiceModePassword.Name = "ServiceModePassword";
            // 
            // ServiceModeOK
            // 
            resources.ApplyResources(this.ServiceModeOK, "ServiceModeOK");
            this.ServiceModeOK.Name = "ServiceModeOK";
            this.ServiceModeOK.UseVisualStyleBackColor = true;
            this.ServiceModeOK.Click += new System.EventHandler(this.ServiceModeOK_Click);
            // 
            // ServiceModeCancel
            // 
            this.ServiceModeCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.ServiceModeCancel, "ServiceModeCancel");
            this.ServiceModeCancel.Name = "ServiceModeCancel";
            this.ServiceModeCancel.UseVisualStyleBackColor = true;
            // 
            // ServiceModeDialog
            // 
            this.AcceptButton = this.ServiceModeOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ServiceModeCancel;
            this.Controls.Add(this.ServiceModeCancel);
            this.Controls.Add(this.ServiceModeOK);
            this.Controls.Add(this.ServiceModePassword);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServiceModeDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        #endregion
    }
}
