using System;

namespace ToolConnect
{
	public partial class RawData : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RawData()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RawData));
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.staticImageButton = new System.Windows.Forms.Button();
			this.spikeDetButton = new System.Windows.Forms.Button();
			this.progressBarReadingFile = new System.Windows.Forms.ProgressBar();
			this.progressReadingLabel = new System.Windows.Forms.Label();
			this.startIntervalTextBox = new System.Windows.Forms.TextBox();
			this.intervalDataLabel = new System.Windows.Forms.Label();
			this.endIntervalTextBox = new System.Windows.Forms.TextBox();
			this.electrodeSelectionLabel = new System.Windows.Forms.Label();
			this.textBoxElectrodeAPS = new System.Windows.Forms.TextBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.spikeDetectionAlgorithmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sDDTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pTSDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.threshComputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAutoThreshComput = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemManualThreshComput = new System.Windows.Forms.ToolStripMenuItem();
			this.plotOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.colorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.blueToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.redToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.blackToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.greenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.yellowToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.greyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.cyanToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.lineWidthToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.pt1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pt2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pt3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectExperimentList = new System.Windows.Forms.CheckedListBox();
			this.selectPhaseList = new System.Windows.Forms.CheckedListBox();
			this.playDataButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.playDataWorker = new System.ComponentModel.BackgroundWorker();
			this.trackBarSpeed = new System.Windows.Forms.TrackBar();
			this.labelSpeed = new System.Windows.Forms.Label();
			this.labelFrameWidth = new System.Windows.Forms.Label();
			this.textBoxSpeed = new System.Windows.Forms.TextBox();
			this.backgroundWorkerReadData = new System.ComponentModel.BackgroundWorker();
			this.startReadingButton = new System.Windows.Forms.Button();
			this.spikeDetectionWorker = new System.ComponentModel.BackgroundWorker();
			this.nSDTextBox = new System.Windows.Forms.TextBox();
			this.coverageNWinTextBox = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SpikeDetTypeLabel = new System.Windows.Forms.Label();
			this.slidingWinTextBox = new System.Windows.Forms.TextBox();
			this.nSDLabel = new System.Windows.Forms.Label();
			this.coverageNWinLabel = new System.Windows.Forms.Label();
			this.slidingWinLabel = new System.Windows.Forms.Label();
			this.outputFormatCheckBox = new System.Windows.Forms.CheckBox();
			this.progressSpikeDetLabel = new System.Windows.Forms.Label();
			this.progressBarSpikeDet = new System.Windows.Forms.ProgressBar();
			this.rpTextBox = new System.Windows.Forms.TextBox();
			this.labelRP = new System.Windows.Forms.Label();
			this.fsTextBox = new System.Windows.Forms.TextBox();
			this.fsLabel = new System.Windows.Forms.Label();
			this.raster = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.viewRasterButton = new System.Windows.Forms.Button();
			this.backgroundWorkerRasterPlot = new System.ComponentModel.BackgroundWorker();
			this.pauseButton = new System.Windows.Forms.Button();
			this.playRawAndSpikesWorker = new System.ComponentModel.BackgroundWorker();
			this.labelOverlap = new System.Windows.Forms.Label();
			this.overlapTextBox = new System.Windows.Forms.TextBox();
			this.winDurationLabel = new System.Windows.Forms.Label();
			this.winDurationTextBox = new System.Windows.Forms.TextBox();
			this.threshComputIntervalLabel = new System.Windows.Forms.Label();
			this.threshIntStartTextBox = new System.Windows.Forms.TextBox();
			this.threshIntEndTextBox = new System.Windows.Forms.TextBox();
			this.threshSelectionToLabel = new System.Windows.Forms.Label();
			this.threshTypeLabel = new System.Windows.Forms.Label();
			this.viewThreshButton = new System.Windows.Forms.Button();
			this.listBoxChannels = new System.Windows.Forms.ListBox();
			this.meanThreshValueLabel = new System.Windows.Forms.Label();
			this.spikeDetTimeLabel = new System.Windows.Forms.Label();
			this.runControlTestCheckBox = new System.Windows.Forms.CheckBox();
			this.tolleranceTextBox = new System.Windows.Forms.TextBox();
			this.tolleranceLabel = new System.Windows.Forms.Label();
			this.relevanceLabel = new System.Windows.Forms.Label();
			this.relevanceTextBox = new System.Windows.Forms.TextBox();
			this.controlTestLabel = new System.Windows.Forms.Label();
			this.excludedChLabel = new System.Windows.Forms.Label();
			this.controlTestMaxThreshTextbox = new System.Windows.Forms.TextBox();
			this.controlTestMaxThreshLabel = new System.Windows.Forms.Label();
			this.ctrlTestNSdLabel = new System.Windows.Forms.Label();
			this.viewNetRasterButton = new System.Windows.Forms.Button();
			this.mfrLabel = new System.Windows.Forms.Label();
			this.mfrTextBox = new System.Windows.Forms.TextBox();
			this.maxMsLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.chart1).BeginInit();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.trackBarSpeed).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.raster).BeginInit();
			this.SuspendLayout();
			//
			//chart1
			//
			chartArea1.AxisX.IsLabelAutoFit = false;
			chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.6f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			chartArea1.AxisX.LabelStyle.Format = "0";
			chartArea1.AxisX.LabelStyle.Interval = 0.0;
			chartArea1.AxisX.Title = "time (ms)";
			chartArea1.AxisX.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			chartArea1.AxisY.IsLabelAutoFit = false;
			chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.6f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			chartArea1.AxisY.LabelStyle.Format = "0";
			chartArea1.AxisY.LabelStyle.Interval = 0.0;
			chartArea1.AxisY.Title = "Amplitude (uV)";
			chartArea1.AxisY.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			chartArea1.Name = "ChartArea1";
			this.chart1.ChartAreas.Add(chartArea1);
			this.chart1.Location = new System.Drawing.Point(1095, 55);
			this.chart1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.chart1.Name = "chart1";
			series1.ChartArea = "ChartArea1";
			series1.Color = System.Drawing.Color.FromArgb(192, 0, 0);
			series1.IsVisibleInLegend = false;
			series1.Name = "Series1";
			this.chart1.Series.Add(series1);
			this.chart1.Size = new System.Drawing.Size(909, 487);
			this.chart1.TabIndex = 86;
			this.chart1.Text = "chart1";
			this.chart1.Visible = false;
			//
			//staticImageButton
			//
			this.staticImageButton.Font = new System.Drawing.Font("Segoe Print", 8f, System.Drawing.FontStyle.Bold);
			this.staticImageButton.ForeColor = System.Drawing.Color.DarkRed;
			this.staticImageButton.Location = new System.Drawing.Point(28, 394);
			this.staticImageButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.staticImageButton.Name = "staticImageButton";
			this.staticImageButton.Size = new System.Drawing.Size(262, 75);
			this.staticImageButton.TabIndex = 87;
			this.staticImageButton.Text = "Static Image";
			this.staticImageButton.UseVisualStyleBackColor = true;
			this.staticImageButton.Visible = false;
			this.staticImageButton.Click += new System.EventHandler(this.staticImageButton_Click);
			//
			//spikeDetButton
			//
			this.spikeDetButton.Font = new System.Drawing.Font("Segoe Print", 8f, System.Drawing.FontStyle.Bold);
			this.spikeDetButton.ForeColor = System.Drawing.Color.DarkRed;
			this.spikeDetButton.Location = new System.Drawing.Point(28, 505);
			this.spikeDetButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.spikeDetButton.Name = "spikeDetButton";
			this.spikeDetButton.Size = new System.Drawing.Size(304, 75);
			this.spikeDetButton.TabIndex = 88;
			this.spikeDetButton.Text = "Start Spike Detection";
			this.spikeDetButton.UseVisualStyleBackColor = true;
			this.spikeDetButton.Visible = false;
			this.spikeDetButton.Click += new System.EventHandler(this.spikeDetectionButton_Click);
			//
			//progressBarReadingFile
			//
			this.progressBarReadingFile.Location = new System.Drawing.Point(28, 75);
			this.progressBarReadingFile.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.progressBarReadingFile.Name = "progressBarReadingFile";
			this.progressBarReadingFile.Size = new System.Drawing.Size(486, 30);
			this.progressBarReadingFile.TabIndex = 89;
			this.progressBarReadingFile.Visible = false;
			//
			//progressReadingLabel
			//
			this.progressReadingLabel.AutoSize = true;
			this.progressReadingLabel.Location = new System.Drawing.Point(28, 45);
			this.progressReadingLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.progressReadingLabel.Name = "progressReadingLabel";
			this.progressReadingLabel.Size = new System.Drawing.Size(221, 25);
			this.progressReadingLabel.TabIndex = 90;
			this.progressReadingLabel.Text = "Progress reading files";
			this.progressReadingLabel.Visible = false;
			//
			//startIntervalTextBox
			//
			this.startIntervalTextBox.Location = new System.Drawing.Point(27, 341);
			this.startIntervalTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.startIntervalTextBox.Name = "startIntervalTextBox";
			this.startIntervalTextBox.Size = new System.Drawing.Size(94, 31);
			this.startIntervalTextBox.TabIndex = 95;
			this.startIntervalTextBox.Text = "0";
			this.startIntervalTextBox.Visible = false;
			//
			//intervalDataLabel
			//
			this.intervalDataLabel.AutoSize = true;
			this.intervalDataLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.intervalDataLabel.Location = new System.Drawing.Point(27, 302);
			this.intervalDataLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.intervalDataLabel.Name = "intervalDataLabel";
			this.intervalDataLabel.Size = new System.Drawing.Size(275, 25);
			this.intervalDataLabel.TabIndex = 94;
			this.intervalDataLabel.Text = "Interval time to view (ms)";
			this.intervalDataLabel.Visible = false;
			//
			//endIntervalTextBox
			//
			this.endIntervalTextBox.Location = new System.Drawing.Point(129, 341);
			this.endIntervalTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.endIntervalTextBox.Name = "endIntervalTextBox";
			this.endIntervalTextBox.Size = new System.Drawing.Size(98, 31);
			this.endIntervalTextBox.TabIndex = 93;
			this.endIntervalTextBox.Text = "5000";
			this.endIntervalTextBox.Visible = false;
			//
			//electrodeSelectionLabel
			//
			this.electrodeSelectionLabel.AutoSize = true;
			this.electrodeSelectionLabel.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.electrodeSelectionLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.electrodeSelectionLabel.Font = new System.Drawing.Font("Segoe Script", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.electrodeSelectionLabel.Location = new System.Drawing.Point(26, 122);
			this.electrodeSelectionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.electrodeSelectionLabel.Name = "electrodeSelectionLabel";
			this.electrodeSelectionLabel.Size = new System.Drawing.Size(129, 36);
			this.electrodeSelectionLabel.TabIndex = 97;
			this.electrodeSelectionLabel.Text = "Electrode ";
			this.electrodeSelectionLabel.Visible = false;
			//
			//textBoxElectrodeAPS
			//
			this.textBoxElectrodeAPS.Location = new System.Drawing.Point(28, 194);
			this.textBoxElectrodeAPS.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.textBoxElectrodeAPS.Name = "textBoxElectrodeAPS";
			this.textBoxElectrodeAPS.Size = new System.Drawing.Size(80, 31);
			this.textBoxElectrodeAPS.TabIndex = 96;
			this.textBoxElectrodeAPS.Text = "14,3";
			this.textBoxElectrodeAPS.Visible = false;
			//
			//menuStrip1
			//
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.optionsToolStripMenuItem,
				this.plotOptionsToolStripMenuItem
			});
			this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(9, 3, 0, 3);
			this.menuStrip1.Size = new System.Drawing.Size(1992, 24);
			this.menuStrip1.TabIndex = 98;
			this.menuStrip1.Text = "menuStrip1";
			//
			//optionsToolStripMenuItem
			//
			this.optionsToolStripMenuItem.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.spikeDetectionAlgorithmToolStripMenuItem,
				this.threshComputToolStripMenuItem
			});
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(258, 36);
			this.optionsToolStripMenuItem.Text = "Computation Options";
			this.optionsToolStripMenuItem.Visible = false;
			//
			//spikeDetectionAlgorithmToolStripMenuItem
			//
			this.spikeDetectionAlgorithmToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.sDDTToolStripMenuItem,
				this.pTSDToolStripMenuItem
			});
			this.spikeDetectionAlgorithmToolStripMenuItem.Name = "spikeDetectionAlgorithmToolStripMenuItem";
			this.spikeDetectionAlgorithmToolStripMenuItem.Size = new System.Drawing.Size(396, 38);
			this.spikeDetectionAlgorithmToolStripMenuItem.Text = "Spike Detection Algorithm";
			//
			//sDDTToolStripMenuItem
			//
			this.sDDTToolStripMenuItem.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.sDDTToolStripMenuItem.Checked = true;
			this.sDDTToolStripMenuItem.CheckOnClick = true;
			this.sDDTToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.sDDTToolStripMenuItem.Name = "sDDTToolStripMenuItem";
			this.sDDTToolStripMenuItem.Size = new System.Drawing.Size(174, 38);
			this.sDDTToolStripMenuItem.Text = "SDDT";
			this.sDDTToolStripMenuItem.Click += new System.EventHandler(this.sDDTToolStripMenuItem_Click);
			//
			//pTSDToolStripMenuItem
			//
			this.pTSDToolStripMenuItem.CheckOnClick = true;
			this.pTSDToolStripMenuItem.Name = "pTSDToolStripMenuItem";
			this.pTSDToolStripMenuItem.Size = new System.Drawing.Size(174, 38);
			this.pTSDToolStripMenuItem.Text = "PTSD";
			this.pTSDToolStripMenuItem.Click += new System.EventHandler(this.pTSDToolStripMenuItem_Click);
			//
			//threshComputToolStripMenuItem
			//
			this.threshComputToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuAutoThreshComput,
				this.toolStripMenuItemManualThreshComput
			});
			this.threshComputToolStripMenuItem.Name = "threshComputToolStripMenuItem";
			this.threshComputToolStripMenuItem.Size = new System.Drawing.Size(396, 38);
			this.threshComputToolStripMenuItem.Text = "Threshold Computation";
			//
			//toolStripMenuAutoThreshComput
			//
			this.toolStripMenuAutoThreshComput.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.toolStripMenuAutoThreshComput.Checked = true;
			this.toolStripMenuAutoThreshComput.CheckOnClick = true;
			this.toolStripMenuAutoThreshComput.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuAutoThreshComput.Name = "toolStripMenuAutoThreshComput";
			this.toolStripMenuAutoThreshComput.Size = new System.Drawing.Size(299, 38);
			this.toolStripMenuAutoThreshComput.Text = "Automatic";
			this.toolStripMenuAutoThreshComput.Click += new System.EventHandler(this.autoThreshComputStripMenuItem_Click);
			//
			//toolStripMenuItemManualThreshComput
			//
			this.toolStripMenuItemManualThreshComput.BackColor = System.Drawing.Color.Transparent;
			this.toolStripMenuItemManualThreshComput.CheckOnClick = true;
			this.toolStripMenuItemManualThreshComput.Name = "toolStripMenuItemManualThreshComput";
			this.toolStripMenuItemManualThreshComput.Size = new System.Drawing.Size(299, 38);
			this.toolStripMenuItemManualThreshComput.Text = "Manual Selection";
			this.toolStripMenuItemManualThreshComput.Click += new System.EventHandler(this.manualThreshComputStripMenuItem_Click);
			//
			//plotOptionsToolStripMenuItem
			//
			this.plotOptionsToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
			this.plotOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.colorToolStripMenuItem1,
				this.lineWidthToolStripMenuItem1
			});
			this.plotOptionsToolStripMenuItem.Name = "plotOptionsToolStripMenuItem";
			this.plotOptionsToolStripMenuItem.Size = new System.Drawing.Size(159, 36);
			this.plotOptionsToolStripMenuItem.Text = "Plot Options";
			this.plotOptionsToolStripMenuItem.Visible = false;
			//
			//colorToolStripMenuItem1
			//
			this.colorToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.blueToolStripMenuItem1,
				this.redToolStripMenuItem1,
				this.blackToolStripMenuItem1,
				this.greenToolStripMenuItem1,
				this.yellowToolStripMenuItem1,
				this.greyToolStripMenuItem1,
				this.cyanToolStripMenuItem1
			});
			this.colorToolStripMenuItem1.Name = "colorToolStripMenuItem1";
			this.colorToolStripMenuItem1.Size = new System.Drawing.Size(229, 38);
			this.colorToolStripMenuItem1.Text = "Color";
			//
			//blueToolStripMenuItem1
			//
			this.blueToolStripMenuItem1.Checked = true;
			this.blueToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.blueToolStripMenuItem1.Name = "blueToolStripMenuItem1";
			this.blueToolStripMenuItem1.Size = new System.Drawing.Size(183, 38);
			this.blueToolStripMenuItem1.Text = "Blue";
			this.blueToolStripMenuItem1.Click += new System.EventHandler(this.blueToolStripMenuItem1_Click);
			//
			//redToolStripMenuItem1
			//
			this.redToolStripMenuItem1.Name = "redToolStripMenuItem1";
			this.redToolStripMenuItem1.Size = new System.Drawing.Size(183, 38);
			this.redToolStripMenuItem1.Text = "Red";
			this.redToolStripMenuItem1.Click += new System.EventHandler(this.redToolStripMenuItem1_Click);
			//
			//blackToolStripMenuItem1
			//
			this.blackToolStripMenuItem1.Name = "blackToolStripMenuItem1";
			this.blackToolStripMenuItem1.Size = new System.Drawing.Size(183, 38);
			this.blackToolStripMenuItem1.Text = "Black";
			this.blackToolStripMenuItem1.Click += new System.EventHandler(this.blackToolStripMenuItem1_Click);
			//
			//greenToolStripMenuItem1
			//
			this.greenToolStripMenuItem1.Name = "greenToolStripMenuItem1";
			this.greenToolStripMenuItem1.Size = new System.Drawing.Size(183, 38);
			this.greenToolStripMenuItem1.Text = "Green";
			this.greenToolStripMenuItem1.Click += new System.EventHandler(this.greenToolStripMenuItem1_Click);
			//
			//yellowToolStripMenuItem1
			//
			this.yellowToolStripMenuItem1.Name = "yellowToolStripMenuItem1";
			this.yellowToolStripMenuItem1.Size = new System.Drawing.Size(183, 38);
			this.yellowToolStripMenuItem1.Text = "Yellow";
			this.yellowToolStripMenuItem1.Click += new System.EventHandler(this.yellowToolStripMenuItem1_Click);
			//
			//greyToolStripMenuItem1
			//
			this.greyToolStripMenuItem1.Name = "greyToolStripMenuItem1";
			this.greyToolStripMenuItem1.Size = new System.Drawing.Size(183, 38);
			this.greyToolStripMenuItem1.Text = "Grey";
			this.greyToolStripMenuItem1.Click += new System.EventHandler(this.greyToolStripMenuItem1_Click);
			//
			//cyanToolStripMenuItem1
			//
			this.cyanToolStripMenuItem1.Name = "cyanToolStripMenuItem1";
			this.cyanToolStripMenuItem1.Size = new System.Drawing.Size(183, 38);
			this.cyanToolStripMenuItem1.Text = "Cyan";
			this.cyanToolStripMenuItem1.Click += new System.EventHandler(this.cyanToolStripMenuItem1_Click);
			//
			//lineWidthToolStripMenuItem1
			//
			this.lineWidthToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.pt1ToolStripMenuItem,
				this.pt2ToolStripMenuItem,
				this.pt3ToolStripMenuItem
			});
			this.lineWidthToolStripMenuItem1.Name = "lineWidthToolStripMenuItem1";
			this.lineWidthToolStripMenuItem1.Size = new System.Drawing.Size(229, 38);
			this.lineWidthToolStripMenuItem1.Text = "Line Width";
			//
			//pt1ToolStripMenuItem
			//
			this.pt1ToolStripMenuItem.Checked = true;
			this.pt1ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.pt1ToolStripMenuItem.Name = "pt1ToolStripMenuItem";
			this.pt1ToolStripMenuItem.Size = new System.Drawing.Size(156, 38);
			this.pt1ToolStripMenuItem.Text = "1 pt";
			this.pt1ToolStripMenuItem.Click += new System.EventHandler(this.pt1ToolStripMenuItem_Click);
			//
			//pt2ToolStripMenuItem
			//
			this.pt2ToolStripMenuItem.Name = "pt2ToolStripMenuItem";
			this.pt2ToolStripMenuItem.Size = new System.Drawing.Size(156, 38);
			this.pt2ToolStripMenuItem.Text = "2 pt";
			this.pt2ToolStripMenuItem.Click += new System.EventHandler(this.pt2ToolStripMenuItem_Click);
			//
			//pt3ToolStripMenuItem
			//
			this.pt3ToolStripMenuItem.Name = "pt3ToolStripMenuItem";
			this.pt3ToolStripMenuItem.Size = new System.Drawing.Size(156, 38);
			this.pt3ToolStripMenuItem.Text = "3 pt";
			this.pt3ToolStripMenuItem.Click += new System.EventHandler(this.pt3ToolStripMenuItem_Click);
			//
			//selectExperimentList
			//
			this.selectExperimentList.BackColor = System.Drawing.SystemColors.Menu;
			this.selectExperimentList.CheckOnClick = true;
			this.selectExperimentList.FormattingEnabled = true;
			this.selectExperimentList.Location = new System.Drawing.Point(694, 55);
			this.selectExperimentList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.selectExperimentList.Name = "selectExperimentList";
			this.selectExperimentList.Size = new System.Drawing.Size(254, 82);
			this.selectExperimentList.TabIndex = 102;
			this.selectExperimentList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.experimentsList_ItemCheck);
			this.selectExperimentList.SelectedIndexChanged += new System.EventHandler(this.selectedExp_SelectedIndexChanged);
			//
			//selectPhaseList
			//
			this.selectPhaseList.BackColor = System.Drawing.SystemColors.Menu;
			this.selectPhaseList.CheckOnClick = true;
			this.selectPhaseList.FormattingEnabled = true;
			this.selectPhaseList.Location = new System.Drawing.Point(694, 209);
			this.selectPhaseList.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.selectPhaseList.Name = "selectPhaseList";
			this.selectPhaseList.Size = new System.Drawing.Size(254, 82);
			this.selectPhaseList.TabIndex = 103;
			this.selectPhaseList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.phasesList_ItemCheck);
			this.selectPhaseList.SelectedIndexChanged += new System.EventHandler(this.selectedPhase_SelectedIndexChanged);
			//
			//playDataButton
			//
			this.playDataButton.BackgroundImage = (System.Drawing.Image)resources.GetObject("playDataButton.BackgroundImage");
			this.playDataButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.playDataButton.Cursor = System.Windows.Forms.Cursors.Default;
			this.playDataButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.playDataButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.playDataButton.Location = new System.Drawing.Point(258, 152);
			this.playDataButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.playDataButton.Name = "playDataButton";
			this.playDataButton.Size = new System.Drawing.Size(118, 106);
			this.playDataButton.TabIndex = 104;
			this.playDataButton.UseVisualStyleBackColor = true;
			this.playDataButton.Visible = false;
			this.playDataButton.Click += new System.EventHandler(this.playDataButton_Click);
			//
			//stopButton
			//
			this.stopButton.BackgroundImage = (System.Drawing.Image)resources.GetObject("stopButton.BackgroundImage");
			this.stopButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.stopButton.Cursor = System.Windows.Forms.Cursors.Default;
			this.stopButton.Enabled = false;
			this.stopButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.stopButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.stopButton.Location = new System.Drawing.Point(538, 152);
			this.stopButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(118, 106);
			this.stopButton.TabIndex = 105;
			this.stopButton.UseVisualStyleBackColor = true;
			this.stopButton.Visible = false;
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			//
			//playDataWorker
			//
			this.playDataWorker.WorkerSupportsCancellation = true;
			this.playDataWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPlayData_DoWork);
			this.playDataWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.playDataWorker_RunWorkerCompleted);
			//
			//trackBarSpeed
			//
			this.trackBarSpeed.Location = new System.Drawing.Point(363, 306);
			this.trackBarSpeed.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.trackBarSpeed.Name = "trackBarSpeed";
			this.trackBarSpeed.Size = new System.Drawing.Size(274, 90);
			this.trackBarSpeed.TabIndex = 106;
			this.trackBarSpeed.Visible = false;
			this.trackBarSpeed.Scroll += new System.EventHandler(this.trackBarSpeed_Scroll);
			//
			//labelSpeed
			//
			this.labelSpeed.AutoSize = true;
			this.labelSpeed.Font = new System.Drawing.Font("Segoe Print", 10.8f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.labelSpeed.Location = new System.Drawing.Point(455, 263);
			this.labelSpeed.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelSpeed.Name = "labelSpeed";
			this.labelSpeed.Size = new System.Drawing.Size(102, 50);
			this.labelSpeed.TabIndex = 107;
			this.labelSpeed.Text = "speed";
			this.labelSpeed.Visible = false;
			//
			//labelFrameWidth
			//
			this.labelFrameWidth.AutoSize = true;
			this.labelFrameWidth.Location = new System.Drawing.Point(330, 409);
			this.labelFrameWidth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelFrameWidth.Name = "labelFrameWidth";
			this.labelFrameWidth.Size = new System.Drawing.Size(182, 25);
			this.labelFrameWidth.TabIndex = 109;
			this.labelFrameWidth.Text = "Frame Width (ms)";
			this.labelFrameWidth.Visible = false;
			//
			//textBoxSpeed
			//
			this.textBoxSpeed.Location = new System.Drawing.Point(520, 406);
			this.textBoxSpeed.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.textBoxSpeed.Name = "textBoxSpeed";
			this.textBoxSpeed.Size = new System.Drawing.Size(61, 31);
			this.textBoxSpeed.TabIndex = 108;
			this.textBoxSpeed.Text = "20";
			this.textBoxSpeed.Visible = false;
			this.textBoxSpeed.TextChanged += new System.EventHandler(this.textBoxSpeed_TextChanged);
			//
			//backgroundWorkerReadData
			//
			this.backgroundWorkerReadData.WorkerSupportsCancellation = true;
			this.backgroundWorkerReadData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerReadData_DoWork);
			this.backgroundWorkerReadData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.readingDataWorker_RunWorkerCompleted);
			//
			//startReadingButton
			//
			this.startReadingButton.Font = new System.Drawing.Font("Segoe Print", 8f, System.Drawing.FontStyle.Bold);
			this.startReadingButton.ForeColor = System.Drawing.Color.DarkRed;
			this.startReadingButton.Location = new System.Drawing.Point(694, 341);
			this.startReadingButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.startReadingButton.Name = "startReadingButton";
			this.startReadingButton.Size = new System.Drawing.Size(255, 75);
			this.startReadingButton.TabIndex = 110;
			this.startReadingButton.Text = "Start Reading";
			this.startReadingButton.UseVisualStyleBackColor = true;
			this.startReadingButton.Click += new System.EventHandler(this.readDataButton_Click);
			//
			//spikeDetectionWorker
			//
			this.spikeDetectionWorker.WorkerSupportsCancellation = true;
			this.spikeDetectionWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSpikeDetection_DoWork);
			this.spikeDetectionWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.spikeDetectionWorker_RunWorkerCompleted);
			//
			//nSDTextBox
			//
			this.nSDTextBox.Location = new System.Drawing.Point(538, 664);
			this.nSDTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.nSDTextBox.Name = "nSDTextBox";
			this.nSDTextBox.Size = new System.Drawing.Size(112, 31);
			this.nSDTextBox.TabIndex = 111;
			this.nSDTextBox.Text = "6";
			this.nSDTextBox.Visible = false;
			//
			//coverageNWinTextBox
			//
			this.coverageNWinTextBox.Location = new System.Drawing.Point(538, 823);
			this.coverageNWinTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.coverageNWinTextBox.Name = "coverageNWinTextBox";
			this.coverageNWinTextBox.Size = new System.Drawing.Size(112, 31);
			this.coverageNWinTextBox.TabIndex = 113;
			this.coverageNWinTextBox.Text = "5";
			this.coverageNWinTextBox.Visible = false;
			//
			//pictureBox1
			//
			this.pictureBox1.BackgroundImage = (System.Drawing.Image)resources.GetObject("pictureBox1.BackgroundImage");
			this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox1.Location = new System.Drawing.Point(28, 589);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(436, 222);
			this.pictureBox1.TabIndex = 114;
			this.pictureBox1.TabStop = false;
			//
			//SpikeDetTypeLabel
			//
			this.SpikeDetTypeLabel.AutoSize = true;
			this.SpikeDetTypeLabel.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.SpikeDetTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SpikeDetTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.SpikeDetTypeLabel.Location = new System.Drawing.Point(524, 980);
			this.SpikeDetTypeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.SpikeDetTypeLabel.Name = "SpikeDetTypeLabel";
			this.SpikeDetTypeLabel.Size = new System.Drawing.Size(303, 31);
			this.SpikeDetTypeLabel.TabIndex = 115;
			this.SpikeDetTypeLabel.Text = "Spike Detection - 'SDDT'";
			this.SpikeDetTypeLabel.Visible = false;
			//
			//slidingWinTextBox
			//
			this.slidingWinTextBox.Location = new System.Drawing.Point(538, 1069);
			this.slidingWinTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.slidingWinTextBox.Name = "slidingWinTextBox";
			this.slidingWinTextBox.Size = new System.Drawing.Size(112, 31);
			this.slidingWinTextBox.TabIndex = 116;
			this.slidingWinTextBox.Text = "4";
			this.slidingWinTextBox.Visible = false;
			//
			//nSDLabel
			//
			this.nSDLabel.AutoSize = true;
			this.nSDLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.nSDLabel.Location = new System.Drawing.Point(532, 630);
			this.nSDLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.nSDLabel.Name = "nSDLabel";
			this.nSDLabel.Size = new System.Drawing.Size(319, 25);
			this.nSDLabel.TabIndex = 117;
			this.nSDLabel.Text = "number of standard deviation";
			this.nSDLabel.Visible = false;
			//
			//coverageNWinLabel
			//
			this.coverageNWinLabel.AutoSize = true;
			this.coverageNWinLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.coverageNWinLabel.Location = new System.Drawing.Point(532, 786);
			this.coverageNWinLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.coverageNWinLabel.Name = "coverageNWinLabel";
			this.coverageNWinLabel.Size = new System.Drawing.Size(495, 25);
			this.coverageNWinLabel.TabIndex = 119;
			this.coverageNWinLabel.Text = "% of covering (default 30 windows X duration)";
			this.coverageNWinLabel.Visible = false;
			//
			//slidingWinLabel
			//
			this.slidingWinLabel.AutoSize = true;
			this.slidingWinLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.slidingWinLabel.Location = new System.Drawing.Point(532, 1033);
			this.slidingWinLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.slidingWinLabel.Name = "slidingWinLabel";
			this.slidingWinLabel.Size = new System.Drawing.Size(226, 25);
			this.slidingWinLabel.TabIndex = 120;
			this.slidingWinLabel.Text = "Sliding Window (ms)";
			this.slidingWinLabel.Visible = false;
			//
			//outputFormatCheckBox
			//
			this.outputFormatCheckBox.AutoSize = true;
			this.outputFormatCheckBox.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.outputFormatCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.outputFormatCheckBox.Location = new System.Drawing.Point(28, 1044);
			this.outputFormatCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.outputFormatCheckBox.Name = "outputFormatCheckBox";
			this.outputFormatCheckBox.Size = new System.Drawing.Size(334, 29);
			this.outputFormatCheckBox.TabIndex = 121;
			this.outputFormatCheckBox.Text = "Output: Text File Time Stamps";
			this.outputFormatCheckBox.UseVisualStyleBackColor = false;
			this.outputFormatCheckBox.Visible = false;
			//
			//progressSpikeDetLabel
			//
			this.progressSpikeDetLabel.AutoSize = true;
			this.progressSpikeDetLabel.Location = new System.Drawing.Point(1090, 1238);
			this.progressSpikeDetLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.progressSpikeDetLabel.Name = "progressSpikeDetLabel";
			this.progressSpikeDetLabel.Size = new System.Drawing.Size(255, 25);
			this.progressSpikeDetLabel.TabIndex = 123;
			this.progressSpikeDetLabel.Text = "Progress Spike Detection";
			this.progressSpikeDetLabel.Visible = false;
			//
			//progressBarSpikeDet
			//
			this.progressBarSpikeDet.Location = new System.Drawing.Point(1096, 1202);
			this.progressBarSpikeDet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.progressBarSpikeDet.Name = "progressBarSpikeDet";
			this.progressBarSpikeDet.Size = new System.Drawing.Size(676, 31);
			this.progressBarSpikeDet.TabIndex = 122;
			this.progressBarSpikeDet.Visible = false;
			//
			//rpTextBox
			//
			this.rpTextBox.Location = new System.Drawing.Point(538, 1147);
			this.rpTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.rpTextBox.Name = "rpTextBox";
			this.rpTextBox.Size = new System.Drawing.Size(112, 31);
			this.rpTextBox.TabIndex = 125;
			this.rpTextBox.Text = "1";
			this.rpTextBox.Visible = false;
			//
			//labelRP
			//
			this.labelRP.AutoSize = true;
			this.labelRP.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.labelRP.Location = new System.Drawing.Point(532, 1112);
			this.labelRP.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelRP.Name = "labelRP";
			this.labelRP.Size = new System.Drawing.Size(227, 25);
			this.labelRP.TabIndex = 126;
			this.labelRP.Text = "Refractory Period (ms)";
			this.labelRP.Visible = false;
			//
			//fsTextBox
			//
			this.fsTextBox.Location = new System.Drawing.Point(538, 589);
			this.fsTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.fsTextBox.Name = "fsTextBox";
			this.fsTextBox.Size = new System.Drawing.Size(112, 31);
			this.fsTextBox.TabIndex = 128;
			this.fsTextBox.Text = "10000";
			this.fsTextBox.Visible = false;
			//
			//fsLabel
			//
			this.fsLabel.AutoSize = true;
			this.fsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.fsLabel.Location = new System.Drawing.Point(532, 552);
			this.fsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.fsLabel.Name = "fsLabel";
			this.fsLabel.Size = new System.Drawing.Size(278, 25);
			this.fsLabel.TabIndex = 129;
			this.fsLabel.Text = "Frequency Sampling (Hz)";
			this.fsLabel.Visible = false;
			//
			//raster
			//
			chartArea2.AxisX.IsLabelAutoFit = false;
			chartArea2.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.6f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			chartArea2.AxisX.LabelStyle.Format = "0";
			chartArea2.AxisX.Title = "time (ms)";
			chartArea2.AxisX.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			chartArea2.AxisY.IsLabelAutoFit = false;
			chartArea2.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			chartArea2.AxisY.LabelStyle.Format = "0";
			chartArea2.AxisY.Title = "Spikes";
			chartArea2.AxisY.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			chartArea2.Name = "ChartArea1";
			this.raster.ChartAreas.Add(chartArea2);
			this.raster.Location = new System.Drawing.Point(1096, 566);
			this.raster.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.raster.Name = "raster";
			series2.ChartArea = "ChartArea1";
			series2.Color = System.Drawing.Color.FromArgb(192, 0, 0);
			series2.IsVisibleInLegend = false;
			series2.Name = "Series1";
			this.raster.Series.Add(series2);
			this.raster.Size = new System.Drawing.Size(909, 598);
			this.raster.TabIndex = 130;
			this.raster.Text = "chart2";
			this.raster.Visible = false;
			//
			//viewRasterButton
			//
			this.viewRasterButton.Font = new System.Drawing.Font("Segoe Print", 7.6f, System.Drawing.FontStyle.Bold);
			this.viewRasterButton.ForeColor = System.Drawing.Color.DarkRed;
			this.viewRasterButton.Location = new System.Drawing.Point(18, 1175);
			this.viewRasterButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.viewRasterButton.Name = "viewRasterButton";
			this.viewRasterButton.Size = new System.Drawing.Size(204, 66);
			this.viewRasterButton.TabIndex = 132;
			this.viewRasterButton.Text = "View Raster";
			this.viewRasterButton.UseVisualStyleBackColor = true;
			this.viewRasterButton.Visible = false;
			this.viewRasterButton.Click += new System.EventHandler(this.rasterPlotButtonStatic_Click);
			//
			//backgroundWorkerRasterPlot
			//
			this.backgroundWorkerRasterPlot.WorkerSupportsCancellation = true;
			this.backgroundWorkerRasterPlot.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRasterPlot_DoWork);
			//
			//pauseButton
			//
			this.pauseButton.BackgroundImage = (System.Drawing.Image)resources.GetObject("pauseButton.BackgroundImage");
			this.pauseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pauseButton.Cursor = System.Windows.Forms.Cursors.Default;
			this.pauseButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.pauseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.pauseButton.Location = new System.Drawing.Point(394, 152);
			this.pauseButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.pauseButton.Name = "pauseButton";
			this.pauseButton.Size = new System.Drawing.Size(118, 106);
			this.pauseButton.TabIndex = 135;
			this.pauseButton.UseVisualStyleBackColor = true;
			this.pauseButton.Visible = false;
			this.pauseButton.Click += new System.EventHandler(this.pauseButton_Click);
			//
			//playRawAndSpikesWorker
			//
			this.playRawAndSpikesWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPlayRawAndSpikes_DoWork);
			this.playRawAndSpikesWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.playRawAndSpikesWorker_RunWorkerCompleted);
			//
			//labelOverlap
			//
			this.labelOverlap.AutoSize = true;
			this.labelOverlap.Location = new System.Drawing.Point(770, 1112);
			this.labelOverlap.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelOverlap.Name = "labelOverlap";
			this.labelOverlap.Size = new System.Drawing.Size(187, 25);
			this.labelOverlap.TabIndex = 136;
			this.labelOverlap.Text = "Overlap (samples)";
			this.labelOverlap.Visible = false;
			//
			//overlapTextBox
			//
			this.overlapTextBox.Location = new System.Drawing.Point(774, 1147);
			this.overlapTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.overlapTextBox.Name = "overlapTextBox";
			this.overlapTextBox.Size = new System.Drawing.Size(102, 31);
			this.overlapTextBox.TabIndex = 137;
			this.overlapTextBox.Text = "5";
			this.overlapTextBox.Visible = false;
			//
			//winDurationLabel
			//
			this.winDurationLabel.AutoSize = true;
			this.winDurationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.winDurationLabel.Location = new System.Drawing.Point(532, 702);
			this.winDurationLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.winDurationLabel.Name = "winDurationLabel";
			this.winDurationLabel.Size = new System.Drawing.Size(235, 25);
			this.winDurationLabel.TabIndex = 118;
			this.winDurationLabel.Text = "window duration (ms)";
			this.winDurationLabel.Visible = false;
			//
			//winDurationTextBox
			//
			this.winDurationTextBox.Location = new System.Drawing.Point(538, 741);
			this.winDurationTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.winDurationTextBox.Name = "winDurationTextBox";
			this.winDurationTextBox.Size = new System.Drawing.Size(112, 31);
			this.winDurationTextBox.TabIndex = 112;
			this.winDurationTextBox.Text = "200";
			this.winDurationTextBox.Visible = false;
			//
			//threshComputIntervalLabel
			//
			this.threshComputIntervalLabel.AutoSize = true;
			this.threshComputIntervalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.threshComputIntervalLabel.Location = new System.Drawing.Point(532, 867);
			this.threshComputIntervalLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.threshComputIntervalLabel.Name = "threshComputIntervalLabel";
			this.threshComputIntervalLabel.Size = new System.Drawing.Size(365, 25);
			this.threshComputIntervalLabel.TabIndex = 138;
			this.threshComputIntervalLabel.Text = "threshold computation interval (s)";
			this.threshComputIntervalLabel.Visible = false;
			//
			//threshIntStartTextBox
			//
			this.threshIntStartTextBox.Location = new System.Drawing.Point(538, 906);
			this.threshIntStartTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.threshIntStartTextBox.Name = "threshIntStartTextBox";
			this.threshIntStartTextBox.Size = new System.Drawing.Size(67, 31);
			this.threshIntStartTextBox.TabIndex = 139;
			this.threshIntStartTextBox.Text = "0";
			this.threshIntStartTextBox.Visible = false;
			//
			//threshIntEndTextBox
			//
			this.threshIntEndTextBox.Location = new System.Drawing.Point(650, 906);
			this.threshIntEndTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.threshIntEndTextBox.Name = "threshIntEndTextBox";
			this.threshIntEndTextBox.Size = new System.Drawing.Size(67, 31);
			this.threshIntEndTextBox.TabIndex = 140;
			this.threshIntEndTextBox.Text = "50";
			this.threshIntEndTextBox.Visible = false;
			//
			//threshSelectionToLabel
			//
			this.threshSelectionToLabel.AutoSize = true;
			this.threshSelectionToLabel.Location = new System.Drawing.Point(614, 908);
			this.threshSelectionToLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.threshSelectionToLabel.Name = "threshSelectionToLabel";
			this.threshSelectionToLabel.Size = new System.Drawing.Size(36, 25);
			this.threshSelectionToLabel.TabIndex = 141;
			this.threshSelectionToLabel.Text = "to:";
			this.threshSelectionToLabel.Visible = false;
			//
			//threshTypeLabel
			//
			this.threshTypeLabel.AutoSize = true;
			this.threshTypeLabel.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.threshTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.threshTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.threshTypeLabel.Location = new System.Drawing.Point(524, 505);
			this.threshTypeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.threshTypeLabel.Name = "threshTypeLabel";
			this.threshTypeLabel.Size = new System.Drawing.Size(427, 31);
			this.threshTypeLabel.TabIndex = 142;
			this.threshTypeLabel.Text = "Threshold Computation (Automatic)";
			this.threshTypeLabel.Visible = false;
			//
			//viewThreshButton
			//
			this.viewThreshButton.Font = new System.Drawing.Font("Segoe Print", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.viewThreshButton.ForeColor = System.Drawing.Color.DarkRed;
			this.viewThreshButton.Location = new System.Drawing.Point(740, 902);
			this.viewThreshButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.viewThreshButton.Name = "viewThreshButton";
			this.viewThreshButton.Size = new System.Drawing.Size(90, 44);
			this.viewThreshButton.TabIndex = 143;
			this.viewThreshButton.Text = "view";
			this.viewThreshButton.UseVisualStyleBackColor = true;
			this.viewThreshButton.Visible = false;
			this.viewThreshButton.Click += new System.EventHandler(this.viewThreshButton_Click);
			//
			//listBoxChannels
			//
			this.listBoxChannels.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f);
			this.listBoxChannels.FormattingEnabled = true;
			this.listBoxChannels.IntegralHeight = false;
			this.listBoxChannels.ItemHeight = 29;
			this.listBoxChannels.Location = new System.Drawing.Point(26, 171);
			this.listBoxChannels.Name = "listBoxChannels";
			this.listBoxChannels.ScrollAlwaysVisible = true;
			this.listBoxChannels.Size = new System.Drawing.Size(85, 120);
			this.listBoxChannels.TabIndex = 144;
			this.listBoxChannels.Visible = false;
			//
			//meanThreshValueLabel
			//
			this.meanThreshValueLabel.AutoSize = true;
			this.meanThreshValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.meanThreshValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.2f, System.Drawing.FontStyle.Bold);
			this.meanThreshValueLabel.ForeColor = System.Drawing.Color.DarkRed;
			this.meanThreshValueLabel.Location = new System.Drawing.Point(530, 1195);
			this.meanThreshValueLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.meanThreshValueLabel.Name = "meanThreshValueLabel";
			this.meanThreshValueLabel.Size = new System.Drawing.Size(406, 28);
			this.meanThreshValueLabel.TabIndex = 145;
			this.meanThreshValueLabel.Text = "mean threshold value (all channels): ";
			this.meanThreshValueLabel.Visible = false;
			//
			//spikeDetTimeLabel
			//
			this.spikeDetTimeLabel.AutoSize = true;
			this.spikeDetTimeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5f, System.Drawing.FontStyle.Bold);
			this.spikeDetTimeLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.spikeDetTimeLabel.Location = new System.Drawing.Point(1344, 1239);
			this.spikeDetTimeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.spikeDetTimeLabel.Name = "spikeDetTimeLabel";
			this.spikeDetTimeLabel.Size = new System.Drawing.Size(72, 22);
			this.spikeDetTimeLabel.TabIndex = 146;
			this.spikeDetTimeLabel.Text = "[Time:]";
			this.spikeDetTimeLabel.Visible = false;
			//
			//runControlTestCheckBox
			//
			this.runControlTestCheckBox.AutoSize = true;
			this.runControlTestCheckBox.BackColor = System.Drawing.Color.DeepSkyBlue;
			this.runControlTestCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.runControlTestCheckBox.Location = new System.Drawing.Point(28, 981);
			this.runControlTestCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.runControlTestCheckBox.Name = "runControlTestCheckBox";
			this.runControlTestCheckBox.Size = new System.Drawing.Size(451, 29);
			this.runControlTestCheckBox.TabIndex = 147;
			this.runControlTestCheckBox.Text = "Run Control Test (exclude noisy channels)";
			this.runControlTestCheckBox.UseVisualStyleBackColor = false;
			this.runControlTestCheckBox.Visible = false;
			this.runControlTestCheckBox.CheckedChanged += new System.EventHandler(this.runControlTest_CheckedChanged);
			//
			//tolleranceTextBox
			//
			this.tolleranceTextBox.Location = new System.Drawing.Point(194, 905);
			this.tolleranceTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.tolleranceTextBox.Name = "tolleranceTextBox";
			this.tolleranceTextBox.Size = new System.Drawing.Size(102, 31);
			this.tolleranceTextBox.TabIndex = 151;
			this.tolleranceTextBox.Text = "0.3";
			this.tolleranceTextBox.Visible = false;
			//
			//tolleranceLabel
			//
			this.tolleranceLabel.AutoSize = true;
			this.tolleranceLabel.Location = new System.Drawing.Point(188, 870);
			this.tolleranceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.tolleranceLabel.Name = "tolleranceLabel";
			this.tolleranceLabel.Size = new System.Drawing.Size(113, 25);
			this.tolleranceLabel.TabIndex = 150;
			this.tolleranceLabel.Text = "Tollerance";
			this.tolleranceLabel.Visible = false;
			//
			//relevanceLabel
			//
			this.relevanceLabel.AutoSize = true;
			this.relevanceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.relevanceLabel.Location = new System.Drawing.Point(21, 870);
			this.relevanceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.relevanceLabel.Name = "relevanceLabel";
			this.relevanceLabel.Size = new System.Drawing.Size(120, 25);
			this.relevanceLabel.TabIndex = 149;
			this.relevanceLabel.Text = "Relevance ";
			this.relevanceLabel.Visible = false;
			//
			//relevanceTextBox
			//
			this.relevanceTextBox.Location = new System.Drawing.Point(27, 905);
			this.relevanceTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.relevanceTextBox.Name = "relevanceTextBox";
			this.relevanceTextBox.Size = new System.Drawing.Size(112, 31);
			this.relevanceTextBox.TabIndex = 148;
			this.relevanceTextBox.Text = "0.0001";
			this.relevanceTextBox.Visible = false;
			//
			//controlTestLabel
			//
			this.controlTestLabel.AutoSize = true;
			this.controlTestLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.controlTestLabel.ForeColor = System.Drawing.Color.DarkRed;
			this.controlTestLabel.Location = new System.Drawing.Point(21, 830);
			this.controlTestLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.controlTestLabel.Name = "controlTestLabel";
			this.controlTestLabel.Size = new System.Drawing.Size(282, 25);
			this.controlTestLabel.TabIndex = 152;
			this.controlTestLabel.Text = "Control Test Parameters: ";
			this.controlTestLabel.Visible = false;
			//
			//excludedChLabel
			//
			this.excludedChLabel.AutoSize = true;
			this.excludedChLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.excludedChLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.2f, System.Drawing.FontStyle.Bold);
			this.excludedChLabel.ForeColor = System.Drawing.Color.DarkRed;
			this.excludedChLabel.Location = new System.Drawing.Point(537, 1238);
			this.excludedChLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.excludedChLabel.Name = "excludedChLabel";
			this.excludedChLabel.Size = new System.Drawing.Size(218, 28);
			this.excludedChLabel.TabIndex = 153;
			this.excludedChLabel.Text = "excluded channels:";
			this.excludedChLabel.Visible = false;
			//
			//controlTestMaxThreshTextbox
			//
			this.controlTestMaxThreshTextbox.Location = new System.Drawing.Point(27, 922);
			this.controlTestMaxThreshTextbox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.controlTestMaxThreshTextbox.Name = "controlTestMaxThreshTextbox";
			this.controlTestMaxThreshTextbox.Size = new System.Drawing.Size(82, 31);
			this.controlTestMaxThreshTextbox.TabIndex = 154;
			this.controlTestMaxThreshTextbox.Text = "100";
			this.controlTestMaxThreshTextbox.Visible = false;
			//
			//controlTestMaxThreshLabel
			//
			this.controlTestMaxThreshLabel.AutoSize = true;
			this.controlTestMaxThreshLabel.Location = new System.Drawing.Point(21, 888);
			this.controlTestMaxThreshLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.controlTestMaxThreshLabel.Name = "controlTestMaxThreshLabel";
			this.controlTestMaxThreshLabel.Size = new System.Drawing.Size(124, 25);
			this.controlTestMaxThreshLabel.TabIndex = 155;
			this.controlTestMaxThreshLabel.Text = "max thresh:";
			this.controlTestMaxThreshLabel.Visible = false;
			//
			//ctrlTestNSdLabel
			//
			this.ctrlTestNSdLabel.AutoSize = true;
			this.ctrlTestNSdLabel.Location = new System.Drawing.Point(110, 928);
			this.ctrlTestNSdLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.ctrlTestNSdLabel.Name = "ctrlTestNSdLabel";
			this.ctrlTestNSdLabel.Size = new System.Drawing.Size(130, 25);
			this.ctrlTestNSdLabel.TabIndex = 156;
			this.ctrlTestNSdLabel.Text = "* #SD (muV)";
			this.ctrlTestNSdLabel.Visible = false;
			//
			//viewNetRasterButton
			//
			this.viewNetRasterButton.Font = new System.Drawing.Font("Segoe Print", 7.875f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.viewNetRasterButton.ForeColor = System.Drawing.Color.DarkRed;
			this.viewNetRasterButton.Location = new System.Drawing.Point(258, 1181);
			this.viewNetRasterButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.viewNetRasterButton.Name = "viewNetRasterButton";
			this.viewNetRasterButton.Size = new System.Drawing.Size(236, 59);
			this.viewNetRasterButton.TabIndex = 198;
			this.viewNetRasterButton.Text = "Network raster and ISI plot";
			this.viewNetRasterButton.UseVisualStyleBackColor = true;
			this.viewNetRasterButton.Visible = false;
			this.viewNetRasterButton.Click += new System.EventHandler(this.networkRasterButton_Click);
			//
			//mfrLabel
			//
			this.mfrLabel.AutoSize = true;
			this.mfrLabel.Location = new System.Drawing.Point(28, 1267);
			this.mfrLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.mfrLabel.Name = "mfrLabel";
			this.mfrLabel.Size = new System.Drawing.Size(130, 25);
			this.mfrLabel.TabIndex = 195;
			this.mfrLabel.Text = "mfr (spike/s)";
			//
			//mfrTextBox
			//
			this.mfrTextBox.Location = new System.Drawing.Point(33, 1300);
			this.mfrTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.mfrTextBox.Name = "mfrTextBox";
			this.mfrTextBox.Size = new System.Drawing.Size(126, 31);
			this.mfrTextBox.TabIndex = 194;
			this.mfrTextBox.Text = "0.1";
			//
			//maxMsLabel
			//
			this.maxMsLabel.AutoSize = true;
			this.maxMsLabel.Location = new System.Drawing.Point(235, 347);
			this.maxMsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.maxMsLabel.Name = "maxMsLabel";
			this.maxMsLabel.Size = new System.Drawing.Size(106, 25);
			this.maxMsLabel.TabIndex = 199;
			this.maxMsLabel.Text = "max (ms):";
			this.maxMsLabel.Visible = false;
			//
			//RawData
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(12f, 25f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(1992, 1422);
			this.Controls.Add(this.maxMsLabel);
			this.Controls.Add(this.viewNetRasterButton);
			this.Controls.Add(this.mfrLabel);
			this.Controls.Add(this.mfrTextBox);
			this.Controls.Add(this.ctrlTestNSdLabel);
			this.Controls.Add(this.controlTestMaxThreshLabel);
			this.Controls.Add(this.controlTestMaxThreshTextbox);
			this.Controls.Add(this.excludedChLabel);
			this.Controls.Add(this.controlTestLabel);
			this.Controls.Add(this.tolleranceTextBox);
			this.Controls.Add(this.tolleranceLabel);
			this.Controls.Add(this.relevanceLabel);
			this.Controls.Add(this.relevanceTextBox);
			this.Controls.Add(this.runControlTestCheckBox);
			this.Controls.Add(this.spikeDetTimeLabel);
			this.Controls.Add(this.meanThreshValueLabel);
			this.Controls.Add(this.listBoxChannels);
			this.Controls.Add(this.viewThreshButton);
			this.Controls.Add(this.threshTypeLabel);
			this.Controls.Add(this.threshSelectionToLabel);
			this.Controls.Add(this.threshIntEndTextBox);
			this.Controls.Add(this.threshIntStartTextBox);
			this.Controls.Add(this.threshComputIntervalLabel);
			this.Controls.Add(this.overlapTextBox);
			this.Controls.Add(this.labelOverlap);
			this.Controls.Add(this.pauseButton);
			this.Controls.Add(this.viewRasterButton);
			this.Controls.Add(this.raster);
			this.Controls.Add(this.fsLabel);
			this.Controls.Add(this.fsTextBox);
			this.Controls.Add(this.labelRP);
			this.Controls.Add(this.rpTextBox);
			this.Controls.Add(this.progressSpikeDetLabel);
			this.Controls.Add(this.progressBarSpikeDet);
			this.Controls.Add(this.outputFormatCheckBox);
			this.Controls.Add(this.slidingWinLabel);
			this.Controls.Add(this.coverageNWinLabel);
			this.Controls.Add(this.winDurationLabel);
			this.Controls.Add(this.nSDLabel);
			this.Controls.Add(this.slidingWinTextBox);
			this.Controls.Add(this.SpikeDetTypeLabel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.coverageNWinTextBox);
			this.Controls.Add(this.winDurationTextBox);
			this.Controls.Add(this.nSDTextBox);
			this.Controls.Add(this.startReadingButton);
			this.Controls.Add(this.labelFrameWidth);
			this.Controls.Add(this.textBoxSpeed);
			this.Controls.Add(this.labelSpeed);
			this.Controls.Add(this.trackBarSpeed);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.playDataButton);
			this.Controls.Add(this.selectPhaseList);
			this.Controls.Add(this.selectExperimentList);
			this.Controls.Add(this.electrodeSelectionLabel);
			this.Controls.Add(this.textBoxElectrodeAPS);
			this.Controls.Add(this.startIntervalTextBox);
			this.Controls.Add(this.intervalDataLabel);
			this.Controls.Add(this.endIntervalTextBox);
			this.Controls.Add(this.progressReadingLabel);
			this.Controls.Add(this.progressBarReadingFile);
			this.Controls.Add(this.spikeDetButton);
			this.Controls.Add(this.staticImageButton);
			this.Controls.Add(this.chart1);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MainMenuStrip = this.menuStrip1;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "RawData";
			this.Text = "RawData";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.rawData_FormClosed);
			this.Load += new System.EventHandler(this.RawData_Load);
			this.Resize += new System.EventHandler(this.RawData_Resize);
			((System.ComponentModel.ISupportInitialize)this.chart1).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.trackBarSpeed).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.raster).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
		private System.Windows.Forms.Button staticImageButton;
		private System.Windows.Forms.Button spikeDetButton;
		private System.Windows.Forms.ProgressBar progressBarReadingFile;
		private System.Windows.Forms.Label progressReadingLabel;
		private System.Windows.Forms.TextBox startIntervalTextBox;
		private System.Windows.Forms.Label intervalDataLabel;
		private System.Windows.Forms.TextBox endIntervalTextBox;
		private System.Windows.Forms.Label electrodeSelectionLabel;
		private System.Windows.Forms.TextBox textBoxElectrodeAPS;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem spikeDetectionAlgorithmToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sDDTToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pTSDToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem threshComputToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuAutoThreshComput;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemManualThreshComput;
		private System.Windows.Forms.ToolStripMenuItem plotOptionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem colorToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem blueToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem redToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem blackToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem greenToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem yellowToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem greyToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem cyanToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem lineWidthToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem pt1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pt2ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pt3ToolStripMenuItem;
		private System.Windows.Forms.CheckedListBox selectExperimentList;
		private System.Windows.Forms.CheckedListBox selectPhaseList;
		private System.Windows.Forms.Button playDataButton;
		private System.Windows.Forms.Button stopButton;
		private System.ComponentModel.BackgroundWorker playDataWorker;
		private System.Windows.Forms.TrackBar trackBarSpeed;
		private System.Windows.Forms.Label labelSpeed;
		private System.Windows.Forms.Label labelFrameWidth;
		private System.Windows.Forms.TextBox textBoxSpeed;
		private System.ComponentModel.BackgroundWorker backgroundWorkerReadData;
		private System.Windows.Forms.Button startReadingButton;
		private System.ComponentModel.BackgroundWorker spikeDetectionWorker;
		private System.Windows.Forms.TextBox nSDTextBox;
		private System.Windows.Forms.TextBox coverageNWinTextBox;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label SpikeDetTypeLabel;
		private System.Windows.Forms.TextBox slidingWinTextBox;
		private System.Windows.Forms.Label nSDLabel;
		private System.Windows.Forms.Label coverageNWinLabel;
		private System.Windows.Forms.Label slidingWinLabel;
		internal System.Windows.Forms.CheckBox outputFormatCheckBox;
		private System.Windows.Forms.Label progressSpikeDetLabel;
		private System.Windows.Forms.ProgressBar progressBarSpikeDet;
		private System.Windows.Forms.TextBox rpTextBox;
		private System.Windows.Forms.Label labelRP;
		private System.Windows.Forms.TextBox fsTextBox;
		private System.Windows.Forms.Label fsLabel;
		private System.Windows.Forms.DataVisualization.Charting.Chart raster;
		private System.Windows.Forms.Button viewRasterButton;
		private System.ComponentModel.BackgroundWorker backgroundWorkerRasterPlot;
		private System.Windows.Forms.Button pauseButton;
		private System.ComponentModel.BackgroundWorker playRawAndSpikesWorker;
		private System.Windows.Forms.Label labelOverlap;
		private System.Windows.Forms.TextBox overlapTextBox;
		private System.Windows.Forms.Label winDurationLabel;
		private System.Windows.Forms.TextBox winDurationTextBox;
		private System.Windows.Forms.Label threshComputIntervalLabel;
		private System.Windows.Forms.TextBox threshIntStartTextBox;
		private System.Windows.Forms.TextBox threshIntEndTextBox;
		private System.Windows.Forms.Label threshSelectionToLabel;
		private System.Windows.Forms.Label threshTypeLabel;
		private System.Windows.Forms.Button viewThreshButton;
		private System.Windows.Forms.ListBox listBoxChannels;
		private System.Windows.Forms.Label meanThreshValueLabel;
		private System.Windows.Forms.Label spikeDetTimeLabel;
		private System.Windows.Forms.CheckBox runControlTestCheckBox;
		private System.Windows.Forms.TextBox tolleranceTextBox;
		private System.Windows.Forms.Label tolleranceLabel;
		private System.Windows.Forms.Label relevanceLabel;
		private System.Windows.Forms.TextBox relevanceTextBox;
		private System.Windows.Forms.Label controlTestLabel;
		private System.Windows.Forms.Label excludedChLabel;
		private System.Windows.Forms.TextBox controlTestMaxThreshTextbox;
		private System.Windows.Forms.Label controlTestMaxThreshLabel;
		private System.Windows.Forms.Label ctrlTestNSdLabel;
		private System.Windows.Forms.Button viewNetRasterButton;
		private System.Windows.Forms.Label mfrLabel;
		private System.Windows.Forms.TextBox mfrTextBox;
		private System.Windows.Forms.Label maxMsLabel;
	}
}
