/*
 * A Windows Forms window that shows the XML traffic passing through an MNexus instance and lets an
 * operator send a few test commands. Init subscribes HandleDataPush to the instance's DataReceiver
 * event and builds DataSets from four XSD schema files, which must be set beforehand through the
 * schema properties. Each pushed response is appended to the text box. When its header type is
 * rspAcqDataReady, its MassPoint rows are also copied into the grid's table. Calls from other
 * threads reach the controls through Invoke. The buttons build a one-row command DataSet,
 * serialize it to XML and queue it with ElanCommand.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace Torsano.Elan.MNexusLayer
{
	/// <summary>
	/// Summary description for MNexusDiagnostic.
	/// </summary>
	public class MNexusDiagnostic : Form
	{
		/// <summary>
		/// Takes no arguments so it can be passed to Control.Invoke, which runs DoDataGridUpdate or
		/// DoTextUpdate on the thread that owns the controls.
		/// </summary>
		public delegate void DoDataUpdate();
		public delegate void StatusPush();

		#region Forms utility
		private DataGrid massIntensityDataGrid;
		private Button startScanButton;
		private Button stopScanButton;
		private Button startPlasmaButton;
		private Button stopPlasmaButton;
		private Button startPumpButton;
		private Button stopPumpButton;
		private CheckBox elanBusyCheck;
		private GroupBox directControlPanel;
		private Button resetDataButton;
		private Button closeButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Schema file paths; Init reads them with ReadXmlSchema, so they must hold readable paths
		/// before Init is called.
		/// </summary>
		private string responseSchema;
		private string dataSchema;
		private TextBox inputXML;
		private string statusSchema;
		private string commandSchema;
		#endregion

		#region Tables and data maintenance
		private DataSet responseDataSet = null ;
		private DataTable responseTable = null ;
		private DataSet terrapinDataSet = null;
		private DataTable dataTable = null;
		private DataSet receiveDataSet = null;
		private DataTable receiveTable = null;
		private DataSet statusDataSet = null;
		private DataTable statusTable = null;
		/// <summary>
		/// Carries the last pushed XML from HandleDataPush to DoTextUpdate, because the Invoke
		/// delegate takes no arguments.
		/// </summary>
		private string mostRecentResponse = null;
		private string mostRecentStatus = null;
		#endregion

		#region communications
		private MNexus mNexus;
        #endregion
        #region commands
        private DataSet cmdDataSet;
        private DataTable cmdTable;
        #endregion

		#region propertyAccess
		public string ResponseSchema
		{	
			get {return responseSchema;}
			set {responseSchema = value;}
		}
		public string DataSchema
		{	
			get {return dataSchema;}
			set {dataSchema = value;}
		}
		public string StatusSchema
		{	
			get {return statusSchema;}
			set {statusSchema = value;}
		}
		public string CommandSchema
		{	
			get {return commandSchema;}
			set {commandSchema = value;}
		}

		#endregion
		#region constructionDestruction
		public MNexusDiagnostic()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region initApp

		/// <summary>
		/// Most tables are taken by index 0, so the first table declared in each schema decides
		/// what the grid shows and what commands contain. receiveDataSet is a Clone, so it gets the
		/// data schema's columns but no rows.
		/// </summary>
		public void Init(MNexus M)
		{
			mNexus = M;
			M.DataReceiver += new DataPush(HandleDataPush);
			
			terrapinDataSet = new DataSet();
			terrapinDataSet.ReadXmlSchema(dataSchema);
			dataTable = terrapinDataSet.Tables[0];
			massIntensityDataGrid.DataSource = dataTable;
			receiveDataSet = new DataSet();
			receiveDataSet = terrapinDataSet.Clone();
			receiveTable = receiveDataSet.Tables[0];
			statusDataSet = new DataSet();
			statusDataSet.ReadXmlSchema(statusSchema);
			statusTable = statusDataSet.Tables[0];
            cmdDataSet = new DataSet();
            cmdDataSet.ReadXmlSchema(commandSchema);
            cmdTable = cmdDataSet.Tables[0];
            responseDataSet = new DataSet();
            responseDataSet.ReadXmlSchema(responseSchema);

            // The response table is looked up by name, so the grid is fed from MassPoint rows
            // rather than from the schema's first table.
            responseTable = responseDataSet.Tables["MassPoint"];
		}
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in Init.
            mNexus.DataReceiver -= new DataPush(HandleDataPush);
            base.Dispose( disposing );
        }
        #endregion

		#region WindowsFormsDesigner
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MNexusDiagnostic));
			this.massIntensityDataGrid = new System.Windows.Forms.DataGrid();
			this.startScanButton = new System.Windows.Forms.Button();
			this.stopScanButton = new System.Windows.Forms.Button();
			this.startPlasmaButton = new System.Windows.Forms.Button();
			this.stopPlasmaButton = new System.Windows.Forms.Button();
			this.startPumpButton = new System.Windows.Forms.Button();
			this.stopPumpButton = new System.Windows.Forms.Button();
			this.elanBusyCheck = new System.Windows.Forms.CheckBox();
			this.directControlPanel = new System.Windows.Forms.GroupBox();
			this.resetDataButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.terrapinDataSet = new System.Data.DataSet();
			this.inputXML = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.massIntensityDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.terrapinDataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// massIntensityDataGrid
			// 
			this.massIntensityDataGrid.DataMember = "";
			this.massIntensityDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.massIntensityDataGrid.Location = new System.Drawing.Point(8, 8);
			this.massIntensityDataGrid.Name = "massIntensityDataGrid";
			this.massIntensityDataGrid.Size = new System.Drawing.Size(568, 184);
			this.massIntensityDataGrid.TabIndex = 0;
			// 
			// startScanButton
			// 
			this.startScanButton.Location = new System.Drawing.Point(592, 80);
			this.startScanButton.Name = "startScanButton";
			this.startScanButton.Size = new System.Drawing.Size(80, 23);
			this.startScanButton.TabIndex = 1;
			this.startScanButton.Text = "Start Scan";
			this.startScanButton.Click += new System.EventHandler(this.startScan);
			// 
			// stopScanButton
			// 
			this.stopScanButton.Location = new System.Drawing.Point(672, 80);
			this.stopScanButton.Name = "stopScanButton";
			this.stopScanButton.Size = new System.Drawing.Size(80, 23);
			this.stopScanButton.TabIndex = 2;
			this.stopScanButton.Text = "Stop Scan";
			// 
			// startPlasmaButton
			// 
			this.startPlasmaButton.Location = new System.Drawing.Point(592, 104);
			this.startPlasmaButton.Name = "startPlasmaButton";
			this.startPlasmaButton.Size = new System.Drawing.Size(80, 23);
			this.startPlasmaButton.TabIndex = 3;
			this.startPlasmaButton.Text = "Start Plasma";
			// 
			// stopPlasmaButton
			// 
			this.stopPlasmaButton.Location = new System.Drawing.Point(672, 104);
			this.stopPlasmaButton.Name = "stopPlasmaButton";
			this.stopPlasmaButton.Size = new System.Drawing.Size(80, 23);
			this.stopPlasmaButton.TabIndex = 4;
			this.stopPlasmaButton.Text = "Stop Plasma";
			// 
			// startPumpButton
			// 
			this.startPumpButton.Location = new System.Drawing.Point(592, 128);
			this.startPumpButton.Name = "startPumpButton";
			this.startPumpButton.Size = new System.Drawing.Size(80, 23);
			this.startPumpButton.TabIndex = 5;
			this.startPumpButton.Text = "Start Pump";
			// 
			// stopPumpButton
			// 
			this.stopPumpButton.Location = new System.Drawing.Point(672, 128);
			this.stopPumpButton.Name = "stopPumpButton";
			this.stopPumpButton.Size = new System.Drawing.Size(80, 23);
			this.stopPumpButton.TabIndex = 6;
			this.stopPumpButton.Text = "Stop Pump";
			this.stopPumpButton.Click += new System.EventHandler(this.onStopPump);
			// 
			// elanBusyCheck
			// 
			this.elanBusyCheck.Location = new System.Drawing.Point(672, 184);
			this.elanBusyCheck.Name = "elanBusyCheck";
			this.elanBusyCheck.Size = new System.Drawing.Size(88, 24);
			this.elanBusyCheck.TabIndex = 23;
			this.elanBusyCheck.Text = "ELAN BUSY";
			// 
			// directControlPanel
			// 
			this.directControlPanel.BackColor = System.Drawing.Color.White;
			this.directControlPanel.Location = new System.Drawing.Point(584, 64);
			this.directControlPanel.Name = "directControlPanel";
			this.directControlPanel.Size = new System.Drawing.Size(176, 96);
			this.directControlPanel.TabIndex = 25;
			this.directControlPanel.TabStop = false;
			this.directControlPanel.Text = "Direct Control";
			// 
			// resetDataButton
			// 
			this.resetDataButton.Location = new System.Drawing.Point(576, 8);
			this.resetDataButton.Name = "resetDataButton";
			this.resetDataButton.Size = new System.Drawing.Size(88, 23);
			this.resetDataButton.TabIndex = 26;
			this.resetDataButton.Text = "RESET DATA";
			this.resetDataButton.Click += new System.EventHandler(this.onResetData);
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(688, 272);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 27;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.onClose);
			// 
			// terrapinDataSet
			// 
			this.terrapinDataSet.DataSetName = "terrapinDataSet";
			this.terrapinDataSet.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// inputXML
			// 
			this.inputXML.Location = new System.Drawing.Point(8, 200);
			this.inputXML.Multiline = true;
			this.inputXML.Name = "inputXML";
			this.inputXML.ReadOnly = true;
			this.inputXML.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.inputXML.Size = new System.Drawing.Size(568, 96);
			this.inputXML.TabIndex = 28;
			this.inputXML.Text = "";
			// 
			// MNexusDiagnostic
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(768, 298);
			this.Controls.Add(this.inputXML);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.resetDataButton);
			this.Controls.Add(this.elanBusyCheck);
			this.Controls.Add(this.stopPumpButton);
			this.Controls.Add(this.startPumpButton);
			this.Controls.Add(this.stopPlasmaButton);
			this.Controls.Add(this.startPlasmaButton);
			this.Controls.Add(this.stopScanButton);
			this.Controls.Add(this.startScanButton);
			this.Controls.Add(this.massIntensityDataGrid);
			this.Controls.Add(this.directControlPanel);
			this.Name = "MNexusDiagnostic";
			this.Text = "MNexusDiagnostic";
			((System.ComponentModel.ISupportInitialize)(this.massIntensityDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.terrapinDataSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region asyncPushCallback
		/// <summary>
		/// This kinda works - last row needs some help to get updates going
		/// </summary>
		/// <param name="sXML"></param>
		public void HandleDataPush(string sXML)
		{
			try
			{
				mostRecentResponse = sXML;
				StringReader reader = new StringReader(mostRecentResponse);
				// ReadXml merges into the existing tables, so the header Type is read from row 0
				// only because the Clear at the end of each push leaves the set empty.
				responseDataSet.ReadXml(reader);
				int nType = Convert.ToInt32(responseDataSet.Tables["ResponseHeader"].Rows[0]["Type"]);

				// Pushes arrive on MNexus's response thread. Invoke blocks until the UI thread has
				// appended mostRecentResponse, so the next push cannot overwrite it first.
				if (inputXML.InvokeRequired)
					//the second part is the delegate signature for the callbacks
					inputXML.Invoke(new DoDataUpdate(this.DoTextUpdate));
				else
				{
					inputXML.Text += mostRecentResponse +"\r\n";
					inputXML.Refresh();
				}

				// Only acquisition-data responses add grid rows; every other type is only logged
				// in the text box.
				if (nType == (int)EnumResponseType.rspAcqDataReady)
				{
                    // We got a new row of data - time to put it in the grid
                    if (massIntensityDataGrid.InvokeRequired)
                    {
                        massIntensityDataGrid.Invoke(new DoDataUpdate(this.DoDataGridUpdate));
                    }
                    else
                    {
                        DoDataGridUpdate();
                    }
				}
				// Safe to clear here because Invoke is synchronous, so DoDataGridUpdate has
				// already copied the rows.
				responseDataSet.Clear();
			}
			catch(Exception e)
			{
				MessageBox.Show("Error in receiver consumption " + e.Message,
					"Receiver Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

        public void DoDataGridUpdate()
        {
            try
            {
                foreach (DataRow dr in responseTable.Rows)
                {
                    // ImportRow copies each row and its values into the grid's table, so the rows
                    // outlive the Clear of responseDataSet in HandleDataPush.
                    dataTable.ImportRow(dr);
                }
                massIntensityDataGrid.Refresh();
                receiveTable.Clear();
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in receiver consumption " + e.Message,
                    "Receiver Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }			
        
        }

		/// <summary>
		/// This delegate works
		/// </summary>
		public void DoTextUpdate()
		{
			inputXML.Text += mostRecentResponse +"\r\n";
			inputXML.Refresh();
		}







		/// <summary>
		/// Keeps the most recent status push
		/// </summary>
		/// <param name="sXML"></param>
		public void HandleStatusPush(string sXML)
		{

			try
			{
				mostRecentStatus = sXML;
			}
			catch(Exception e)
			{
				MessageBox.Show("Error in receiver consumption " + e.Message,
					"Receiver Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}
		#endregion
		#region buttonResponse

		/// <summary>
		/// do this when the scan starts so that we can have a fresh sample
		/// </summary>
		public void ScanHasStarted()
		{
			// reset dataset
			terrapinDataSet.Clear();
			//refresh the array
			massIntensityDataGrid.Refresh();
        }

        /// <summary>
        /// Clearing first leaves exactly one row in the serialized XML. For example, cmdStopPump
        /// yields one row with that enum's integer as Type and the given payload.
        /// </summary>
        private string FormatCommand(int cmdType, string sPayload)
		{

			cmdTable.Clear();

			DataRow r;
            r = cmdTable.NewRow();

			// some test defaults
			r["Type"] = cmdType;
            r["CmdPayload"] = sPayload;

            cmdTable.Rows.Add(r);

			return cmdDataSet.GetXml();
		}

		private void startScan(object sender, System.EventArgs e)
		{
            // we must fake the test command now
            mNexus.ElanCommand(FormatCommand((int)EnumCommandType.cmdStartAcquisition, "junk"));
            // ElanCommand only queues the XML for MNexus's command thread, so the grid is emptied
            // here, before that command is carried out.
            ScanHasStarted();
            cmdTable.Clear();
        }

        // do to nothing
        private void onStopPump(object sender, System.EventArgs e)
        {
            mNexus.ElanCommand(FormatCommand((int)EnumCommandType.cmdStopPump, "junk"));
            cmdTable.Clear();
        }

        // do to Terrapin
        private void onClose(object sender, System.EventArgs e)
        {
            // Sends cmdRemoteClientGone without closing or hiding the form.
            mNexus.ElanCommand(FormatCommand((int)EnumCommandType.cmdRemoteClientGone, "junk"));
            cmdTable.Clear();
        }
		private void onResetData(object sender, System.EventArgs e)
		{
			// reset dataset
			terrapinDataSet.Clear();
			//refresh the array
			massIntensityDataGrid.Refresh();
		}
		#endregion
	}
}
