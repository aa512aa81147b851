/*
 * Dialog for choosing a PC network adapter and setting the instrument and PC IPv4 addresses, which
 * share the fixed "192.168." prefix and one third octet and must differ in the fourth. Each
 * address is kept as three string parts in an array, updated by the TextChanged handlers. Editing
 * either third octet copies it into the other box. Editing a fourth octet moves the other one away
 * when the two become equal. On load it fills the adapter list and then shows the stored
 * instrument address. Selecting an adapter enables OK, and OK needs a Yes confirmation; the caller
 * then reads InstrumentIpAddress, NetworkAdapterIpAddress and NetworkAdapterCaption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonControls;
using System.ComponentModel;
using ChangeIP;
using DRALAREN.PelsaRa.PelsaRaSettings;
using Torsano.Elan.CommandClient;

namespace DRALAREN.FWDownload
{
    public class IPSettingsDlg : Form
    {
        /// <summary>
        /// Parts are index 0 the prefix ending in a dot, 1 the third octet and 2 the fourth octet;
        /// the address properties join them.
        /// </summary>
        private readonly string[] _instIpAddress;
        private readonly string[] _pcNetworkAdapterIpAddress;
        private string _networkAdapterCaption;

        /// <summary>
        /// Applied to both fourth-octet boxes, which clamp to it when focus leaves; 0 and 255 are
        /// excluded.
        /// </summary>
        private const int FourthOctetMin = 1;
        private const int FourthOctetMax = 254;
        private const string InstDefaultFourthOctet = "2";
        private const string PcDefaultFourthOctet = "100";
        private const string InstrumentIpXmlNodeName = "EthernetInstrumentIP";

        private readonly IContainer components;
        private TextBox _instFirstOctet;
        private TextBox _instSecondOctet;
        private OctetTextBox _instThirdOctet;
        private OctetTextBox _instFourthOctet;
        private TextBox _pcFirstOctet;
        private TextBox _pcSecondOctet;
        private OctetTextBox _pcThirdOctet;
        private OctetTextBox _pcFourthOctet;
        private Button _okButton;
        private Button _cancelButton;
        private ComboBox _networkAdapterComboBox;

        private GroupBox groupBox1;
        private GroupBox groupBox2;

        public IPSettingsDlg()
            {
            InitializeComponent();

            _pcFourthOctet.Min = _instFourthOctet.Min = FourthOctetMin;
            _pcFourthOctet.Max = _instFourthOctet.Max = FourthOctetMax;

            _instIpAddress = new[]{"192.168.", "0", InstDefaultFourthOctet};
            _pcNetworkAdapterIpAddress = new[]{"192.168.", "0", PcDefaultFourthOctet};
            }

        private void InstThirdOctetChanged(object sender, EventArgs e)
            {
            // Chained assignment: the typed value goes to both arrays and the PC box. The PC box's
            // own handler then writes the same value back, so both boxes and arrays stay equal.
            _pcThirdOctet.Text = _instIpAddress[ 1 ] = _pcNetworkAdapterIpAddress[ 1 ] = _instThirdOctet.Text;
            }

        private void PcThirdOctetChanged( object sender, EventArgs e )
            {
            _instThirdOctet.Text = _instIpAddress[ 1 ] = _pcNetworkAdapterIpAddress[ 1 ] = _pcThirdOctet.Text;
            }

        public string InstrumentIpAddress => _instIpAddress[0] + RemoveLeadingZeros(_instIpAddress[1]) + "." + RemoveLeadingZeros(_instIpAddress[2]);

        public string NetworkAdapterIpAddress => _pcNetworkAdapterIpAddress[0] + RemoveLeadingZeros(_pcNetworkAdapterIpAddress[1]) +
                    "." + RemoveLeadingZeros(_pcNetworkAdapterIpAddress[2]);

        /// <summary>
        /// Round-trips through int so "007" becomes "7".
        /// </summary>
        private static string RemoveLeadingZeros(string sIpAddress)
            {
            return int.Parse(sIpAddress).ToString();
            }

        public string NetworkAdapterCaption => _networkAdapterCaption;

        private void InstThirdOctetLeave(object sender, EventArgs e)
            {
            // An empty third octet becomes "0" in both boxes once focus leaves.
            if (_instThirdOctet.Text.Length == 0)
                {
                _instThirdOctet.Text = _pcThirdOctet.Text = "0";
                }
            }

        private void PcThirdOctetLeave(object sender, EventArgs e)
            {
            if (_pcThirdOctet.Text.Length == 0)
                {
                _pcThirdOctet.Text = _instThirdOctet.Text = "0";
                }
            }

        private void InstFourthOctetChanged( object sender, EventArgs e )
            {
            _instIpAddress[ 2 ] = _instFourthOctet.Text;
            // After storing the instrument value, the PC octet is bumped if it now equals it. That
            // assignment raises PcFourthOctetChanged, which writes the instrument box back
            // unchanged because the two now differ.
            _pcNetworkAdapterIpAddress[ 2 ] = _pcFourthOctet.Text = ValidateFourthOctet( _instFourthOctet.Text, _pcFourthOctet.Text );
            }

        private void PcFourthOctetChanged(object sender, EventArgs e)
            {
            _pcNetworkAdapterIpAddress[2] = _pcFourthOctet.Text;
            _instIpAddress[ 2 ] = _instFourthOctet.Text = ValidateFourthOctet( _pcFourthOctet.Text, _instFourthOctet.Text);
            }

        /// <summary>
        /// Returns octet2 unchanged unless octet1 parses and equals it as text. In that case it
        /// returns octet1 plus one, or 253 when octet1 is 254: ("5","5") gives "6" and
        /// ("254","254") gives "253". Because the check is textual, "05" and "5" are not treated as
        /// equal.
        /// </summary>
        private static string ValidateFourthOctet(string octet1, string octet2)
        {
            int octetNum;
            if (int.TryParse(octet1, out octetNum))
                {
                if (octet1 == octet2)
                    {
                    octetNum += (octetNum == FourthOctetMax ? -1 : 1);
                    octet2 = octetNum.ToString();
                    }
                }
            return octet2;
        }

        private void InstFourthOctetLeave( object sender, EventArgs e )
            {
            if (_instFourthOctet.Text.Length == 0)
                {
                // An emptied box gets its default unless that clashes, e.g. PC octet "2" makes the
                // instrument octet "3".
                _instFourthOctet.Text = ValidateFourthOctet(_pcFourthOctet.Text, InstDefaultFourthOctet);
                }
            }

        private void PcFourthOctetLeave(object sender, EventArgs e)
            {
            if (_pcFourthOctet.Text.Length == 0)
                {
                _pcFourthOctet.Text = ValidateFourthOctet(_instFourthOctet.Text, PcDefaultFourthOctet);
                }
            }

        private void OkButtonClick( object sender, System.EventArgs e )
            {
            // Only Yes closes the dialog with OK; No leaves it open for further edits.
            if (MessageBox.Show(Strings.IPSettingsConfirmation, "", MessageBoxButtons.YesNo)==DialogResult.Yes)
                {
                DialogResult = DialogResult.OK;
                Close();
                }
            }

        private void IpSettingsLoad(object sender, System.EventArgs e)
            {
            LoadNetworkAdapterCaptions();
            LoadInstrumentIpAddress();
            }

        private void LoadInstrumentIpAddress()
            {
            // The path is the program directory followed by the settings file name, and the node
            // text is split on dots.
            var instrumentIp = XmlReader.ExtractNodeFromXml(PelsaraRegistry.GetProgramDirectory() +
                                             PelsaraXmlWriter.PelsaraXmlFileName,InstrumentIpXmlNodeName, "").Split(".".ToCharArray());
            // An empty or short result skips this, keeping the defaults. Only the third and fourth
            // parts are used because the prefix is fixed, and setting them fires the Changed
            // handlers that update the PC boxes and arrays.
            if (instrumentIp.Length >= 4)
                {
                _instThirdOctet.Text = instrumentIp[2];
                _instFourthOctet.Text = instrumentIp[3];
                }
            }

        private void LoadNetworkAdapterCaptions()
            {
            var adapterCaptions = NetworkConnection.GetManagementObjects();
            _networkAdapterComboBox.Items.AddRange(adapterCaptions);
            AdjustDropDownWidth(adapterCaptions);
            }

        /// <summary>
        /// Sets the drop-down width to the widest caption in pixels, replacing the designer's 230
        /// even when that is narrower.
        /// </summary>
        private void AdjustDropDownWidth(string[] captions)
            {
            int maxWidth = 0;

            var g = CreateGraphics();
            foreach (var caption in captions)
                {
                var sizeOfString = (int) g.MeasureString(caption, _networkAdapterComboBox.Font).Width;

                if (maxWidth < sizeOfString)
                    {
                    maxWidth = sizeOfString;
                    }
                }

            _networkAdapterComboBox.DropDownWidth = maxWidth;
            }

        private void NetworkAdapterComboBoxSelectedIndexChanged(object sender, EventArgs e)
            {
            // Records the chosen adapter and unlocks OK and the PC octet boxes.
            _networkAdapterCaption = _networkAdapterComboBox.SelectedItem.ToString();
            _okButton.Enabled = true;
            _pcThirdOctet.Enabled = true;
            _pcFourthOctet.Enabled = true;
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(IPSettingsDlg));
            this._instFirstOctet = new System.Windows.Forms.TextBox();
            this._instSecondOctet = new System.Windows.Forms.TextBox();
            this._pcFirstOctet = new System.Windows.Forms.TextBox();
            this._pcSecondOctet = new System.Windows.Forms.TextBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._networkAdapterComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._pcFourthOctet = new DRALAREN.FWDownload.OctetTextBox();
            this._pcThirdOctet = new DRALAREN.FWDownload.OctetTextBox();
            this._instFourthOctet = new DRALAREN.FWDownload.OctetTextBox();
            this._instThirdOctet = new DRALAREN.FWDownload.OctetTextBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _instFirstOctet
            // 
            resources.ApplyResources(this._instFirstOctet, "_instFirstOctet");
            this._instFirstOctet.Name = "_instFirstOctet";
            // 
            // _instSecondOctet
            // 
            resources.ApplyResources(this._instSecondOctet, "_instSecondOctet");
            this._instSecondOctet.Name = "_instSecondOctet";
            // 
            // _pcFirstOctet
            // 
            resources.ApplyResources(this._pcFirstOctet, "_pcFirstOctet");
            this._pcFirstOctet.Name = "_pcFirstOctet";
            // 
            // _pcSecondOctet
            // 
            resources.ApplyResources(this._pcSecondOctet, "_pcSecondOctet");
            this._pcSecondOctet.Name = "_pcSecondOctet";
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _networkAdapterComboBox
            // 
            this._networkAdapterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._networkAdapterComboBox.DropDownWidth = 230;
            this._networkAdapterComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._networkAdapterComboBox, "_networkAdapterComboBox");
            this._networkAdapterComboBox.Name = "_networkAdapterComboBox";
            this._networkAdapterComboBox.SelectedIndexChanged += new System.EventHandler(this.NetworkAdapterComboBoxSelectedIndexChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._networkAdapterComboBox);
            this.groupBox2.Controls.Add(this._pcFourthOctet);
            this.groupBox2.Controls.Add(this._pcThirdOctet);
            this.groupBox2.Controls.Add(this._pcSecondOctet);
            this.groupBox2.Controls.Add(this._pcFirstOctet);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _pcFourthOctet
            // 
            resources.ApplyResources(this._pcFourthOctet, "_pcFourthOctet");
            this._pcFourthOctet.Name = "_pcFourthOctet";
            this._pcFourthOctet.TextChanged += new System.EventHandler(this.PcFourthOctetChanged);
            this._pcFourthOctet.Leave += new System.EventHandler(this.PcFourthOctetLeave);
            // 
            // _pcThirdOctet
            // 
            resources.ApplyResources(this._pcThirdOctet, "_pcThirdOctet");
            this._pcThirdOctet.Name = "_pcThirdOctet";
            this._pcThirdOctet.TextChanged += new System.EventHandler(this.PcThirdOctetChanged);
            this._pcThirdOctet.Leave += new System.EventHandler(this.PcThirdOctetLeave);
            // 
            // _instFourthOctet
            // 
            resources.ApplyResources(this._instFourthOctet, "_instFourthOctet");
            this._instFourthOctet.Name = "_instFourthOctet";
            this._instFourthOctet.TextChanged += new System.EventHandler(this.InstFourthOctetChanged);
            this._instFourthOctet.Leave += new System.EventHandler(this.InstFourthOctetLeave);
            // 
            // _instThirdOctet
            // 
            resources.ApplyResources(this._instThirdOctet, "_instThirdOctet");
            this._instThirdOctet.Name = "_instThirdOctet";
            this._instThirdOctet.TextChanged += new System.EventHandler(this.InstThirdOctetChanged);
            this._instThirdOctet.Leave += new System.EventHandler(this.InstThirdOctetLeave);
            // 
            // IPSettingsDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._instFourthOctet);
            this.Controls.Add(this._instThirdOctet);
            this.Controls.Add(this._instSecondOctet);
            this.Controls.Add(this._instFirstOctet);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IPSettingsDlg";
            this.Load += new System.EventHandler(this.IpSettingsLoad);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

            }
        #endregion
        }
    }
