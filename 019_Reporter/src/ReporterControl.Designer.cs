namespace Reporter
{
    partial class ReporterControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.UltraChart.Resources.Appearance.PaintElement paintElement1 = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
            Infragistics.UltraChart.Resources.Appearance.TimeAxisAppearance timeAxisAppearance1 = new Infragistics.UltraChart.Resources.Appearance.TimeAxisAppearance();
            Infragistics.UltraChart.Resources.Appearance.TimeAxisAppearance timeAxisAppearance2 = new Infragistics.UltraChart.Resources.Appearance.TimeAxisAppearance();
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect1 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            Infragistics.UltraChart.Resources.Appearance.ScatterLineAppearance scatterLineAppearance1 = new Infragistics.UltraChart.Resources.Appearance.ScatterLineAppearance();
            Infragistics.UltraChart.Resources.Appearance.LineChartAppearance lineChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.LineChartAppearance();
            Infragistics.UltraChart.Resources.Appearance.DataAppearance dataAppearance1 = new Infragistics.UltraChart.Resources.Appearance.DataAppearance();
            Infragistics.UltraChart.Resources.Appearance.ScatterChartAppearance scatterChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.ScatterChartAppearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReporterControl));
            this._sampleGrid = new SampleGridControl();
            this._qcGrid = new QcGridControl();
            this._showRsdsCheckBox = new System.Windows.Forms.CheckBox();
            this.ExportButton = new System.Windows.Forms.Button();
            this.ClearViewButton = new System.Windows.Forms.Button();
            this._ultraChart = new Infragistics.Win.UltraWinChart.UltraChart();
            this.AdvancedButton = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.analyteAscendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.massAscendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.asDefinedInMethodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._addReview = new System.Windows.Forms.Button();
            this._addApprove = new System.Windows.Forms.Button();
            this._addReject = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._sampleGrid.UltraGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._qcGrid.UltraGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraChart)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _sampleGrid
            // 
            this._sampleGrid.UltraGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            this._sampleGrid.UltraGrid.DisplayLayout.Appearance = appearance1;
            this._sampleGrid.UltraGrid.DisplayLayout.InterBandSpacing = 0;
            this._sampleGrid.UltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this._sampleGrid.UltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Copy;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.CellAppearance = appearance2;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLight;
            appearance3.FontData.BoldAsString = "True";
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance3.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.HeaderAppearance = appearance3;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.MinRowHeight = 1;
            appearance4.BorderColor = System.Drawing.Color.DarkGray;
            appearance4.TextVAlignAsString = "Middle";
            this._sampleGrid.UltraGrid.DisplayLayout.Override.RowAppearance = appearance4;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this._sampleGrid.UltraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Default;
            this._sampleGrid.UltraGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this._sampleGrid.UltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._sampleGrid.UltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._sampleGrid.UltraGrid.DisplayLayout.UseFixedHeaders = true;
            this._sampleGrid.UltraGrid.Location = new System.Drawing.Point(4, 27);
            this._sampleGrid.UltraGrid.Name = "SampleGrid";
            this._sampleGrid.UltraGrid.Size = new System.Drawing.Size(855, 518);
            this._sampleGrid.UltraGrid.TabIndex = 0;
            this._sampleGrid.UltraGrid.Visible = false;
            // 
            // _showRsdsCheckBox
            // 
            resources.ApplyResources(this._showRsdsCheckBox, "_showRsdsCheckBox");
            this._showRsdsCheckBox.Name = "_showRsdsCheckBox";
            this._showRsdsCheckBox.Text = Strings.ShowRsds;
            this._showRsdsCheckBox.UseVisualStyleBackColor = true;
            this._showRsdsCheckBox.CheckedChanged += new System.EventHandler(this.ShowRsdsCheckedChanged);
            this._showRsdsCheckBox.MouseHover += new System.EventHandler(this.ShowRsdsCheckBoxMouseHover);
            // 
            // ExportButton
            // 
            resources.ApplyResources(this.ExportButton, "ExportButton");
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Text = Strings.ExportAll;
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.ExportButtonClick);
            this.ExportButton.MouseHover += new System.EventHandler(this.ExportButtonMouseHover);
            // 
            // ClearViewButton
            // 
            resources.ApplyResources(this.ClearViewButton, "ClearViewButton");
            this.ClearViewButton.Name = "ClearViewButton";
            this.ClearViewButton.Text = Strings.ClearData;
            this.ClearViewButton.UseVisualStyleBackColor = true;
            this.ClearViewButton.Click += new System.EventHandler(this.ClearViewButtonClick);
            this.ClearViewButton.MouseHover += new System.EventHandler(this.ClearViewButtonMouseHover);
            // 
            // _ultraChart
            // 
            this._ultraChart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.ScatterLineChart;
            resources.ApplyResources(this._ultraChart, "_ultraChart");
            this._ultraChart.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            paintElement1.ElementType = Infragistics.UltraChart.Shared.Styles.PaintElementType.None;
            paintElement1.Fill = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            this._ultraChart.Axis.PE = paintElement1;
            this._ultraChart.Axis.X.Extent = 61;
            this._ultraChart.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            this._ultraChart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.X.Labels.ItemFormatString = "<SAMPLE_LABEL>";
            this._ultraChart.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Custom;
            this._ultraChart.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this._ultraChart.Axis.X.Labels.SeriesLabels.FormatString = "";
            this._ultraChart.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.X.LineThickness = 1;
            this._ultraChart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this._ultraChart.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.X.MajorGridLines.Visible = false;
            this._ultraChart.Axis.X.Margin.Far.Value = 0.43668122270742354D;
            this._ultraChart.Axis.X.Margin.Near.Value = 0.8733624454148471D;
            this._ultraChart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this._ultraChart.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.X.MinorGridLines.Visible = false;
            this._ultraChart.Axis.X.ScrollScale.Height = 15;
            this._ultraChart.Axis.X.ScrollScale.Visible = true;
            this._ultraChart.Axis.X.TickmarkInterval = 1D;
            this._ultraChart.Axis.X.TickmarkIntervalType = Infragistics.UltraChart.Shared.Styles.AxisIntervalType.Hours;
            this._ultraChart.Axis.X.TickmarkPercentage = 20D;
            this._ultraChart.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Percentage;
            timeAxisAppearance1.TimeAxisStyle = Infragistics.UltraChart.Shared.Styles.RulerGenre.Continuous;
            this._ultraChart.Axis.X.TimeAxisStyle = timeAxisAppearance1;
            this._ultraChart.Axis.X.Visible = true;
            this._ultraChart.Axis.X2.Extent = 10;
            this._ultraChart.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            this._ultraChart.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this._ultraChart.Axis.X2.Labels.ItemFormatString = "<SAMPLE_LABEL>";
            this._ultraChart.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this._ultraChart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            this._ultraChart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this._ultraChart.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this._ultraChart.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.X2.LineThickness = 1;
            this._ultraChart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this._ultraChart.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.X2.MajorGridLines.Visible = true;
            this._ultraChart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this._ultraChart.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.X2.MinorGridLines.Visible = false;
            this._ultraChart.Axis.X2.TickmarkInterval = 1D;
            this._ultraChart.Axis.X2.TickmarkIntervalType = Infragistics.UltraChart.Shared.Styles.AxisIntervalType.Years;
            this._ultraChart.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Percentage;
            timeAxisAppearance2.TimeAxisStyle = Infragistics.UltraChart.Shared.Styles.RulerGenre.Continuous;
            this._ultraChart.Axis.X2.TimeAxisStyle = timeAxisAppearance2;
            this._ultraChart.Axis.X2.Visible = true;
            this._ultraChart.Axis.Y.Extent = 65;
            this._ultraChart.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            this._ultraChart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:###.#>";
            this._ultraChart.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.Y.Labels.Layout.Padding = 10;
            this._ultraChart.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this._ultraChart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            this._ultraChart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this._ultraChart.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Y.LineThickness = 1;
            this._ultraChart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this._ultraChart.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.Y.MajorGridLines.Visible = false;
            this._ultraChart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this._ultraChart.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.Y.MinorGridLines.Visible = false;
            this._ultraChart.Axis.Y.RangeMax = 200D;
            this._ultraChart.Axis.Y.RangeType = Infragistics.UltraChart.Shared.Styles.AxisRangeType.Custom;
            this._ultraChart.Axis.Y.ScrollScale.Visible = true;
            this._ultraChart.Axis.Y.TickmarkInterval = 20D;
            this._ultraChart.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this._ultraChart.Axis.Y.Visible = true;
            this._ultraChart.Axis.Y2.Extent = 20;
            this._ultraChart.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            this._ultraChart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:###.#>";
            this._ultraChart.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this._ultraChart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            this._ultraChart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Y2.LineThickness = 1;
            this._ultraChart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this._ultraChart.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.Y2.MajorGridLines.Visible = true;
            this._ultraChart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this._ultraChart.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.Y2.MinorGridLines.Visible = false;
            this._ultraChart.Axis.Y2.RangeMax = 200D;
            this._ultraChart.Axis.Y2.RangeType = Infragistics.UltraChart.Shared.Styles.AxisRangeType.Custom;
            this._ultraChart.Axis.Y2.TickmarkInterval = 20D;
            this._ultraChart.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this._ultraChart.Axis.Y2.Visible = true;
            this._ultraChart.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            this._ultraChart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.Z.Labels.ItemFormatString = "";
            this._ultraChart.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this._ultraChart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Z.Labels.Visible = false;
            this._ultraChart.Axis.Z.LineThickness = 1;
            this._ultraChart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this._ultraChart.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.Z.MajorGridLines.Visible = true;
            this._ultraChart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this._ultraChart.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.Z.MinorGridLines.Visible = false;
            this._ultraChart.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this._ultraChart.Axis.Z.Visible = false;
            this._ultraChart.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            this._ultraChart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.Z2.Labels.ItemFormatString = "";
            this._ultraChart.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this._ultraChart.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this._ultraChart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this._ultraChart.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this._ultraChart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.Axis.Z2.Labels.Visible = false;
            this._ultraChart.Axis.Z2.LineThickness = 1;
            this._ultraChart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this._ultraChart.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.Z2.MajorGridLines.Visible = true;
            this._ultraChart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            this._ultraChart.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this._ultraChart.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this._ultraChart.Axis.Z2.MinorGridLines.Visible = false;
            this._ultraChart.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this._ultraChart.Axis.Z2.Visible = false;
            this._ultraChart.ColorModel.AlphaLevel = ((byte)(150));
            this._ultraChart.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            this._ultraChart.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            this._ultraChart.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
            this._ultraChart.Effects.Effects.Add(gradientEffect1);
            this._ultraChart.Legend.BackgroundColor = System.Drawing.Color.Transparent;
            this._ultraChart.Legend.BorderThickness = 0;
            this._ultraChart.Legend.DataAssociation = Infragistics.UltraChart.Shared.Styles.ChartTypeData.ScatterData;
            this._ultraChart.Legend.Margins.Bottom = 70;
            this._ultraChart.Legend.Margins.Left = 20;
            this._ultraChart.Legend.Margins.Top = 30;
            this._ultraChart.Legend.Visible = true;
            this._ultraChart.Name = "_ultraChart";
            lineChartAppearance1.NullHandling = Infragistics.UltraChart.Shared.Styles.NullHandling.DontPlot;
            scatterLineAppearance1.Line = lineChartAppearance1;
            dataAppearance1.SwapRowsAndColumns = true;
            scatterLineAppearance1.LineData = dataAppearance1;
            scatterChartAppearance1.ColumnX = 0;
            scatterChartAppearance1.ColumnY = 1;
            scatterChartAppearance1.NullHandling = Infragistics.UltraChart.Shared.Styles.NullHandling.DontPlot;
            scatterChartAppearance1.UseGroupByColumn = true;
            scatterLineAppearance1.Scatter = scatterChartAppearance1;
            this._ultraChart.ScatterLineChart = scatterLineAppearance1;
            this._ultraChart.TitleBottom.Extent = 50;
            this._ultraChart.TitleBottom.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this._ultraChart.TitleBottom.HorizontalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.TitleBottom.Margins.Left = -150;
            this._ultraChart.TitleBottom.VerticalAlign = System.Drawing.StringAlignment.Near;
            this._ultraChart.TitleLeft.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this._ultraChart.TitleLeft.HorizontalAlign = System.Drawing.StringAlignment.Center;
            this._ultraChart.TitleLeft.Visible = true;
            this._ultraChart.Tooltips.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this._ultraChart.Tooltips.FormatString = "<TOOLTIP_LABEL>";
            this._ultraChart.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            this._ultraChart.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            this._ultraChart.Scrolling += new Infragistics.UltraChart.Shared.Events.ChartScrollScaleEventHandler(this.UltraChartScrolling);
            this._ultraChart.Scaling += new Infragistics.UltraChart.Shared.Events.ChartScrollScaleEventHandler(this.UltraChartScaling);
            this._ultraChart.FillSceneGraph += new Infragistics.UltraChart.Shared.Events.FillSceneGraphEventHandler(this.FillSceneGraph);
            this._ultraChart.Updated += new System.EventHandler(this.UltraChartUpdated);
            this._ultraChart.Load += new System.EventHandler(this.UltraChartLoad);
            // 
            // AdvancedButton
            // 
            resources.ApplyResources(this.AdvancedButton, "AdvancedButton");
            this.AdvancedButton.Name = "AdvancedButton";
            this.AdvancedButton.Text = Strings.Advanced;
            this.AdvancedButton.UseVisualStyleBackColor = true;
            this.AdvancedButton.Click += new System.EventHandler(this.AdvancedButtonClick);
            this.AdvancedButton.MouseHover += new System.EventHandler(this.AdvancedButtonMouseHover);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.analyteAscendingToolStripMenuItem,
            this.massAscendingToolStripMenuItem,
            this.modeToolStripMenuItem,
            this.asDefinedInMethodToolStripMenuItem,
            this.toolStripSeparator3,
            this.advancedToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // analyteAscendingToolStripMenuItem
            // 
            this.analyteAscendingToolStripMenuItem.Name = "analyteAscendingToolStripMenuItem";
            resources.ApplyResources(this.analyteAscendingToolStripMenuItem, "analyteAscendingToolStripMenuItem");
            this.analyteAscendingToolStripMenuItem.Text = Strings.SortByAnalyte;
            this.analyteAscendingToolStripMenuItem.Click += new System.EventHandler(this.AnalyteAscendingClick);
            // 
            // massAscendingToolStripMenuItem
            // 
            this.massAscendingToolStripMenuItem.Name = "massAscendingToolStripMenuItem";
            resources.ApplyResources(this.massAscendingToolStripMenuItem, "massAscendingToolStripMenuItem");
            this.massAscendingToolStripMenuItem.Text = Strings.SortByMass;
            this.massAscendingToolStripMenuItem.Click += new System.EventHandler(this.MassAscendingClick);
            // 
            // modeToolStripMenuItem
            // 
            this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
            resources.ApplyResources(this.modeToolStripMenuItem, "modeToolStripMenuItem");
            this.modeToolStripMenuItem.Text = Strings.SortByMode;
            this.modeToolStripMenuItem.Click += new System.EventHandler(this.ModeClick);
            // 
            // asDefinedInMethodToolStripMenuItem
            // 
            this.asDefinedInMethodToolStripMenuItem.Checked = true;
            this.asDefinedInMethodToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.asDefinedInMethodToolStripMenuItem.Name = "asDefinedInMethodToolStripMenuItem";
            resources.ApplyResources(this.asDefinedInMethodToolStripMenuItem, "asDefinedInMethodToolStripMenuItem");
            this.asDefinedInMethodToolStripMenuItem.Text = Strings.SortAsDefinedInMethod;
            this.asDefinedInMethodToolStripMenuItem.Click += new System.EventHandler(this.AsDefinedInMethodClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // advancedToolStripMenuItem
            // 
            resources.ApplyResources(this.advancedToolStripMenuItem, "advancedToolStripMenuItem");
            this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
            this.advancedToolStripMenuItem.Text = Strings.Advanced;
            this.advancedToolStripMenuItem.Click += new System.EventHandler(this.AdvancedToolStripMenuItemClick);
            // 
            // _addReview
            // 
            resources.ApplyResources(this._addReview, "_addReview");
            this._addReview.Name = "_addReview";
            this._addReview.UseVisualStyleBackColor = true;
            this._addReview.Enabled = false;
            this._addReview.Click += new System.EventHandler(this._addReview_Click);
            this._addReview.MouseHover += new System.EventHandler(this.ReviewButtonMouseHover);
            // 
            // _addApprove
            // 
            resources.ApplyResources(this._addApprove, "_addApprove");
            this._addApprove.Name = "_addApprove";
            this._addApprove.UseVisualStyleBackColor = true;
            this._addApprove.Enabled = false;
            this._addApprove.Click += new System.EventHandler(this._addApprove_Click);
            this._addApprove.MouseHover += new System.EventHandler(this.ApproveButtonMouseHover);
            // 
            // _addReject
            // 
            resources.ApplyResources(this._addReject, "_addReject");
            this._addReject.Name = "_addReject";
            this._addReject.UseVisualStyleBackColor = true;
            this._addReject.Enabled = false;
            this._addReject.Click += new System.EventHandler(this._addReject_Click);
            this._addReject.MouseHover += new System.EventHandler(this.RejectButtonMouseHover);
            // 
            // _qcGrid
            // 
            this._qcGrid.UltraGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            this._qcGrid.UltraGrid.DisplayLayout.Appearance = appearance1;
            this._qcGrid.UltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this._qcGrid.UltraGrid.DisplayLayout.InterBandSpacing = 0;
            this._qcGrid.UltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this._qcGrid.UltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this._qcGrid.UltraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._qcGrid.UltraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this._qcGrid.UltraGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Synchronized;
            this._qcGrid.UltraGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this._qcGrid.UltraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._qcGrid.UltraGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Copy;
            this._qcGrid.UltraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._qcGrid.UltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._qcGrid.UltraGrid.DisplayLayout.Override.CellAppearance = appearance2;
            this._qcGrid.UltraGrid.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this._qcGrid.UltraGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.None;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLight;
            appearance3.FontData.BoldAsString = "True";
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance3.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._qcGrid.UltraGrid.DisplayLayout.Override.HeaderAppearance = appearance3;
            this._qcGrid.UltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this._qcGrid.UltraGrid.DisplayLayout.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;
            this._qcGrid.UltraGrid.DisplayLayout.Override.MinRowHeight = 1;
            appearance4.BorderColor = System.Drawing.Color.DarkGray;
            appearance4.TextVAlignAsString = "Middle";
            this._qcGrid.UltraGrid.DisplayLayout.Override.RowAppearance = appearance4;
            this._qcGrid.UltraGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this._qcGrid.UltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this._qcGrid.UltraGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this._qcGrid.UltraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            this._qcGrid.UltraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this._qcGrid.UltraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Default;
            this._qcGrid.UltraGrid.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this._qcGrid.UltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._qcGrid.UltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._qcGrid.UltraGrid.DisplayLayout.UseFixedHeaders = true;
            this._qcGrid.UltraGrid.Location = new System.Drawing.Point(4, 4);
            this._qcGrid.UltraGrid.Name = "QcGrid";
            this._qcGrid.UltraGrid.Size = new System.Drawing.Size(855, 541);
            this._qcGrid.UltraGrid.TabIndex = 6;
            this._qcGrid.UltraGrid.Visible = false;
            // 
            // ReporterControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._showRsdsCheckBox);
            this.Controls.Add(this._addReject);
            this.Controls.Add(this._addApprove);
            this.Controls.Add(this._addReview);
            this.Controls.Add(this.AdvancedButton);
            this.Controls.Add(this.ClearViewButton);
            this.Controls.Add(this.ExportButton);
            this.Controls.Add(this._sampleGrid.UltraGrid);
            this.Controls.Add(this._qcGrid.UltraGrid);
            this.Controls.Add(this._ultraChart);
            this.Name = "ReporterControl";
            ((System.ComponentModel.ISupportInitialize)(this._sampleGrid.UltraGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._qcGrid.UltraGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraChart)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private SampleGridControl _sampleGrid;
        private QcGridControl _qcGrid;
        private System.Windows.Forms.CheckBox _showRsdsCheckBox;
        private System.Windows.Forms.Button ExportButton;
        private System.Windows.Forms.Button ClearViewButton;
        private Infragistics.Win.UltraWinChart.UltraChart _ultraChart;
        private System.Windows.Forms.Button AdvancedButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem analyteAscendingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem massAscendingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem asDefinedInMethodToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem advancedToolStripMenuItem;
        private System.Windows.Forms.Button _addReview;
        private System.Windows.Forms.Button _addApprove;
        private System.Windows.Forms.Button _addReject;
    }
}
