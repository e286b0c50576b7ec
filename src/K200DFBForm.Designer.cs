namespace K2000DFB
{
    partial class K200DFBForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.deviceSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.probeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxReadings = new System.Windows.Forms.GroupBox();
            this.labelTemperatureCaption = new System.Windows.Forms.Label();
            this.labelTemperature = new System.Windows.Forms.Label();
            this.labelHumidityCaption = new System.Windows.Forms.Label();
            this.labelHumidity = new System.Windows.Forms.Label();
            this.labelDewPointCaption = new System.Windows.Forms.Label();
            this.labelDewPoint = new System.Windows.Forms.Label();
            this.labelUnitSetTemperatureCaption = new System.Windows.Forms.Label();
            this.labelUnitSetTemperature = new System.Windows.Forms.Label();
            this.labelDFBTemperatureCaption = new System.Windows.Forms.Label();
            this.labelDFBTemperature = new System.Windows.Forms.Label();
            this.labelDFBHumidityCaption = new System.Windows.Forms.Label();
            this.labelDFBHumidity = new System.Windows.Forms.Label();
            this.labelAmbientTemperatureCaption = new System.Windows.Forms.Label();
            this.labelAmbientTemperature = new System.Windows.Forms.Label();
            this.labelAmbientHumidityCaption = new System.Windows.Forms.Label();
            this.labelAmbientHumidity = new System.Windows.Forms.Label();
            this.labelUnitStatus = new System.Windows.Forms.Label();
            this.labelDesiccantStatus = new System.Windows.Forms.Label();
            this.groupBoxSetPoints = new System.Windows.Forms.GroupBox();
            this.labelSetTemperatureCaption = new System.Windows.Forms.Label();
            this.textBoxSetTemperature = new System.Windows.Forms.TextBox();
            this.labelSetPointTemperature = new System.Windows.Forms.Label();
            this.labelSetHumidityCaption = new System.Windows.Forms.Label();
            this.textBoxSetHumidity = new System.Windows.Forms.TextBox();
            this.labelSetPointHumidity = new System.Windows.Forms.Label();
            this.buttonSetPoints = new System.Windows.Forms.Button();
            this.labelAmbientCaption = new System.Windows.Forms.Label();
            this.textBoxAmbientTemperature = new System.Windows.Forms.TextBox();
            this.textBoxAmbientHumidity = new System.Windows.Forms.TextBox();
            this.buttonSetAmbient = new System.Windows.Forms.Button();
            this.groupBoxUnit = new System.Windows.Forms.GroupBox();
            this.buttonOverrideWarmup = new System.Windows.Forms.Button();
            this.buttonDesiccant1 = new System.Windows.Forms.Button();
            this.buttonDesiccant2 = new System.Windows.Forms.Button();
            this.buttonDesiccant3 = new System.Windows.Forms.Button();
            this.buttonDesiccant4 = new System.Windows.Forms.Button();
            this.groupBoxExperiment = new System.Windows.Forms.GroupBox();
            this.listBoxExperiments = new System.Windows.Forms.ListBox();
            this.listBoxPhases = new System.Windows.Forms.ListBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.labelPhase = new System.Windows.Forms.Label();
            this.labelRuntime = new System.Windows.Forms.Label();
            this.panelChart = new System.Windows.Forms.Panel();
            this.listBoxActivity = new System.Windows.Forms.ListBox();
            this.timerTick = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.groupBoxReadings.SuspendLayout();
            this.groupBoxSetPoints.SuspendLayout();
            this.groupBoxUnit.SuspendLayout();
            this.groupBoxExperiment.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceSetupToolStripMenuItem,
            this.probeToolStripMenuItem,
            this.chartScaleToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1180, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // deviceSetupToolStripMenuItem
            // 
            this.deviceSetupToolStripMenuItem.Name = "deviceSetupToolStripMenuItem";
            this.deviceSetupToolStripMenuItem.Text = "Device Setup";
            this.deviceSetupToolStripMenuItem.Click += new System.EventHandler(this.deviceSetupToolStripMenuItem_Click);
            // 
            // probeToolStripMenuItem
            // 
            this.probeToolStripMenuItem.Name = "probeToolStripMenuItem";
            this.probeToolStripMenuItem.Text = "Probe";
            this.probeToolStripMenuItem.Click += new System.EventHandler(this.probeToolStripMenuItem_Click);
            // 
            // chartScaleToolStripMenuItem
            // 
            this.chartScaleToolStripMenuItem.Name = "chartScaleToolStripMenuItem";
            this.chartScaleToolStripMenuItem.Text = "Chart Scale";
            this.chartScaleToolStripMenuItem.Click += new System.EventHandler(this.chartScaleToolStripMenuItem_Click);
            // 
            // groupBoxReadings
            // 
            this.groupBoxReadings.Location = new System.Drawing.Point(12, 30);
            this.groupBoxReadings.Name = "groupBoxReadings";
            this.groupBoxReadings.Size = new System.Drawing.Size(330, 250);
            this.groupBoxReadings.TabIndex = 1;
            this.groupBoxReadings.TabStop = false;
            this.groupBoxReadings.Text = "Readings";
            // 
            // labelTemperatureCaption
            // 
            this.labelTemperatureCaption.Location = new System.Drawing.Point(10, 20);
            this.labelTemperatureCaption.Name = "labelTemperatureCaption";
            this.labelTemperatureCaption.Size = new System.Drawing.Size(150, 18);
            this.labelTemperatureCaption.TabIndex = 2;
            this.labelTemperatureCaption.Text = "Chamber Temperature";
            // 
            // labelTemperature
            // 
            this.labelTemperature.Location = new System.Drawing.Point(170, 20);
            this.labelTemperature.Name = "labelTemperature";
            this.labelTemperature.Size = new System.Drawing.Size(150, 18);
            this.labelTemperature.TabIndex = 3;
            this.labelTemperature.Text = "--";
            // 
            // labelHumidityCaption
            // 
            this.labelHumidityCaption.Location = new System.Drawing.Point(10, 44);
            this.labelHumidityCaption.Name = "labelHumidityCaption";
            this.labelHumidityCaption.Size = new System.Drawing.Size(150, 18);
            this.labelHumidityCaption.TabIndex = 4;
            this.labelHumidityCaption.Text = "Chamber Humidity";
            // 
            // labelHumidity
            // 
            this.labelHumidity.Location = new System.Drawing.Point(170, 44);
            this.labelHumidity.Name = "labelHumidity";
            this.labelHumidity.Size = new System.Drawing.Size(150, 18);
            this.labelHumidity.TabIndex = 5;
            this.labelHumidity.Text = "--";
            // 
            // labelDewPointCaption
            // 
            this.labelDewPointCaption.Location = new System.Drawing.Point(10, 68);
            this.labelDewPointCaption.Name = "labelDewPointCaption";
            this.labelDewPointCaption.Size = new System.Drawing.Size(150, 18);
            this.labelDewPointCaption.TabIndex = 6;
            this.labelDewPointCaption.Text = "Dew Point";
            // 
            // labelDewPoint
            // 
            this.labelDewPoint.Location = new System.Drawing.Point(170, 68);
            this.labelDewPoint.Name = "labelDewPoint";
            this.labelDewPoint.Size = new System.Drawing.Size(150, 18);
            this.labelDewPoint.TabIndex = 7;
            this.labelDewPoint.Text = "--";
            // 
            // labelUnitSetTemperatureCaption
            // 
            this.labelUnitSetTemperatureCaption.Location = new System.Drawing.Point(10, 92);
            this.labelUnitSetTemperatureCaption.Name = "labelUnitSetTemperatureCaption";
            this.labelUnitSetTemperatureCaption.Size = new System.Drawing.Size(150, 18);
            this.labelUnitSetTemperatureCaption.TabIndex = 8;
            this.labelUnitSetTemperatureCaption.Text = "Unit Set Point";
            // 
            // labelUnitSetTemperature
            // 
            this.labelUnitSetTemperature.Location = new System.Drawing.Point(170, 92);
            this.labelUnitSetTemperature.Name = "labelUnitSetTemperature";
            this.labelUnitSetTemperature.Size = new System.Drawing.Size(150, 18);
            this.labelUnitSetTemperature.TabIndex = 9;
            this.labelUnitSetTemperature.Text = "--";
            // 
            // labelDFBTemperatureCaption
            // 
            this.labelDFBTemperatureCaption.Location = new System.Drawing.Point(10, 116);
            this.labelDFBTemperatureCaption.Name = "labelDFBTemperatureCaption";
            this.labelDFBTemperatureCaption.Size = new System.Drawing.Size(150, 18);
            this.labelDFBTemperatureCaption.TabIndex = 10;
            this.labelDFBTemperatureCaption.Text = "DFB Temperature";
            // 
            // labelDFBTemperature
            // 
            this.labelDFBTemperature.Location = new System.Drawing.Point(170, 116);
            this.labelDFBTemperature.Name = "labelDFBTemperature";
            this.labelDFBTemperature.Size = new System.Drawing.Size(150, 18);
            this.labelDFBTemperature.TabIndex = 11;
            this.labelDFBTemperature.Text = "--";
            // 
            // labelDFBHumidityCaption
            // 
            this.labelDFBHumidityCaption.Location = new System.Drawing.Point(10, 140);
            this.labelDFBHumidityCaption.Name = "labelDFBHumidityCaption";
            this.labelDFBHumidityCaption.Size = new System.Drawing.Size(150, 18);
            this.labelDFBHumidityCaption.TabIndex = 12;
            this.labelDFBHumidityCaption.Text = "DFB Humidity";
            // 
            // labelDFBHumidity
            // 
            this.labelDFBHumidity.Location = new System.Drawing.Point(170, 140);
            this.labelDFBHumidity.Name = "labelDFBHumidity";
            this.labelDFBHumidity.Size = new System.Drawing.Size(150, 18);
            this.labelDFBHumidity.TabIndex = 13;
            this.labelDFBHumidity.Text = "--";
            // 
            // labelAmbientTemperatureCaption
            // 
            this.labelAmbientTemperatureCaption.Location = new System.Drawing.Point(10, 164);
            this.labelAmbientTemperatureCaption.Name = "labelAmbientTemperatureCaption";
            this.labelAmbientTemperatureCaption.Size = new System.Drawing.Size(150, 18);
            this.labelAmbientTemperatureCaption.TabIndex = 14;
            this.labelAmbientTemperatureCaption.Text = "Ambient Temperature";
            // 
            // labelAmbientTemperature
            // 
            this.labelAmbientTemperature.Location = new System.Drawing.Point(170, 164);
            this.labelAmbientTemperature.Name = "labelAmbientTemperature";
            this.labelAmbientTemperature.Size = new System.Drawing.Size(150, 18);
            this.labelAmbientTemperature.TabIndex = 15;
            this.labelAmbientTemperature.Text = "--";
            // 
            // labelAmbientHumidityCaption
            // 
            this.labelAmbientHumidityCaption.Location = new System.Drawing.Point(10, 188);
            this.labelAmbientHumidityCaption.Name = "labelAmbientHumidityCaption";
            this.labelAmbientHumidityCaption.Size = new System.Drawing.Size(150, 18);
            this.labelAmbientHumidityCaption.TabIndex = 16;
            this.labelAmbientHumidityCaption.Text = "Ambient Humidity";
            // 
            // labelAmbientHumidity
            // 
            this.labelAmbientHumidity.Location = new System.Drawing.Point(170, 188);
            this.labelAmbientHumidity.Name = "labelAmbientHumidity";
            this.labelAmbientHumidity.Size = new System.Drawing.Size(150, 18);
            this.labelAmbientHumidity.TabIndex = 17;
            this.labelAmbientHumidity.Text = "--";
            // 
            // labelUnitStatus
            // 
            this.labelUnitStatus.Location = new System.Drawing.Point(10, 212);
            this.labelUnitStatus.Name = "labelUnitStatus";
            this.labelUnitStatus.Size = new System.Drawing.Size(310, 18);
            this.labelUnitStatus.TabIndex = 18;
            this.labelUnitStatus.Text = "";
            // 
            // labelDesiccantStatus
            // 
            this.labelDesiccantStatus.Location = new System.Drawing.Point(10, 236);
            this.labelDesiccantStatus.Name = "labelDesiccantStatus";
            this.labelDesiccantStatus.Size = new System.Drawing.Size(310, 18);
            this.labelDesiccantStatus.TabIndex = 19;
            this.labelDesiccantStatus.Text = "";
            // 
            // groupBoxSetPoints
            // 
            this.groupBoxSetPoints.Location = new System.Drawing.Point(12, 285);
            this.groupBoxSetPoints.Name = "groupBoxSetPoints";
            this.groupBoxSetPoints.Size = new System.Drawing.Size(330, 140);
            this.groupBoxSetPoints.TabIndex = 20;
            this.groupBoxSetPoints.TabStop = false;
            this.groupBoxSetPoints.Text = "Set Points";
            // 
            // labelSetTemperatureCaption
            // 
            this.labelSetTemperatureCaption.Location = new System.Drawing.Point(10, 25);
            this.labelSetTemperatureCaption.Name = "labelSetTemperatureCaption";
            this.labelSetTemperatureCaption.Size = new System.Drawing.Size(80, 18);
            this.labelSetTemperatureCaption.TabIndex = 21;
            this.labelSetTemperatureCaption.Text = "Temperature";
            // 
            // textBoxSetTemperature
            // 
            this.textBoxSetTemperature.Location = new System.Drawing.Point(95, 22);
            this.textBoxSetTemperature.Name = "textBoxSetTemperature";
            this.textBoxSetTemperature.Size = new System.Drawing.Size(60, 20);
            this.textBoxSetTemperature.TabIndex = 22;
            // 
            // labelSetPointTemperature
            // 
            this.labelSetPointTemperature.Location = new System.Drawing.Point(165, 25);
            this.labelSetPointTemperature.Name = "labelSetPointTemperature";
            this.labelSetPointTemperature.Size = new System.Drawing.Size(155, 18);
            this.labelSetPointTemperature.TabIndex = 23;
            this.labelSetPointTemperature.Text = "";
            // 
            // labelSetHumidityCaption
            // 
            this.labelSetHumidityCaption.Location = new System.Drawing.Point(10, 51);
            this.labelSetHumidityCaption.Name = "labelSetHumidityCaption";
            this.labelSetHumidityCaption.Size = new System.Drawing.Size(80, 18);
            this.labelSetHumidityCaption.TabIndex = 24;
            this.labelSetHumidityCaption.Text = "Humidity %";
            // 
            // textBoxSetHumidity
            // 
            this.textBoxSetHumidity.Location = new System.Drawing.Point(95, 48);
            this.textBoxSetHumidity.Name = "textBoxSetHumidity";
            this.textBoxSetHumidity.Size = new System.Drawing.Size(60, 20);
            this.textBoxSetHumidity.TabIndex = 25;
            // 
            // labelSetPointHumidity
            // 
            this.labelSetPointHumidity.Location = new System.Drawing.Point(165, 51);
            this.labelSetPointHumidity.Name = "labelSetPointHumidity";
            this.labelSetPointHumidity.Size = new System.Drawing.Size(155, 18);
            this.labelSetPointHumidity.TabIndex = 26;
            this.labelSetPointHumidity.Text = "";
            // 
            // buttonSetPoints
            // 
            this.buttonSetPoints.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonSetPoints.ForeColor = System.Drawing.Color.Black;
            this.buttonSetPoints.Location = new System.Drawing.Point(95, 74);
            this.buttonSetPoints.Name = "buttonSetPoints";
            this.buttonSetPoints.Size = new System.Drawing.Size(60, 25);
            this.buttonSetPoints.TabIndex = 27;
            this.buttonSetPoints.Text = "Set";
            this.buttonSetPoints.UseVisualStyleBackColor = false;
            this.buttonSetPoints.Click += new System.EventHandler(this.buttonSetPoints_Click);
            // 
            // labelAmbientCaption
            // 
            this.labelAmbientCaption.Location = new System.Drawing.Point(10, 110);
            this.labelAmbientCaption.Name = "labelAmbientCaption";
            this.labelAmbientCaption.Size = new System.Drawing.Size(90, 18);
            this.labelAmbientCaption.TabIndex = 28;
            this.labelAmbientCaption.Text = "Ambient T, %RH";
            // 
            // textBoxAmbientTemperature
            // 
            this.textBoxAmbientTemperature.Location = new System.Drawing.Point(105, 107);
            this.textBoxAmbientTemperature.Name = "textBoxAmbientTemperature";
            this.textBoxAmbientTemperature.Size = new System.Drawing.Size(50, 20);
            this.textBoxAmbientTemperature.TabIndex = 29;
            // 
            // textBoxAmbientHumidity
            // 
            this.textBoxAmbientHumidity.Location = new System.Drawing.Point(160, 107);
            this.textBoxAmbientHumidity.Name = "textBoxAmbientHumidity";
            this.textBoxAmbientHumidity.Size = new System.Drawing.Size(50, 20);
            this.textBoxAmbientHumidity.TabIndex = 30;
            // 
            // buttonSetAmbient
            // 
            this.buttonSetAmbient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonSetAmbient.ForeColor = System.Drawing.Color.Black;
            this.buttonSetAmbient.Location = new System.Drawing.Point(220, 104);
            this.buttonSetAmbient.Name = "buttonSetAmbient";
            this.buttonSetAmbient.Size = new System.Drawing.Size(100, 25);
            this.buttonSetAmbient.TabIndex = 31;
            this.buttonSetAmbient.Text = "Set Ambient";
            this.buttonSetAmbient.UseVisualStyleBackColor = false;
            this.buttonSetAmbient.Click += new System.EventHandler(this.buttonSetAmbient_Click);
            // 
            // groupBoxUnit
            // 
            this.groupBoxUnit.Location = new System.Drawing.Point(12, 430);
            this.groupBoxUnit.Name = "groupBoxUnit";
            this.groupBoxUnit.Size = new System.Drawing.Size(330, 85);
            this.groupBoxUnit.TabIndex = 32;
            this.groupBoxUnit.TabStop = false;
            this.groupBoxUnit.Text = "Unit Commands";
            // 
            // buttonOverrideWarmup
            // 
            this.buttonOverrideWarmup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonOverrideWarmup.ForeColor = System.Drawing.Color.Black;
            this.buttonOverrideWarmup.Location = new System.Drawing.Point(10, 20);
            this.buttonOverrideWarmup.Name = "buttonOverrideWarmup";
            this.buttonOverrideWarmup.Size = new System.Drawing.Size(150, 25);
            this.buttonOverrideWarmup.TabIndex = 33;
            this.buttonOverrideWarmup.Text = "Override Warm-up";
            this.buttonOverrideWarmup.UseVisualStyleBackColor = false;
            this.buttonOverrideWarmup.Click += new System.EventHandler(this.buttonOverrideWarmup_Click);
            // 
            // buttonDesiccant1
            // 
            this.buttonDesiccant1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonDesiccant1.ForeColor = System.Drawing.Color.Black;
            this.buttonDesiccant1.Location = new System.Drawing.Point(10, 52);
            this.buttonDesiccant1.Name = "buttonDesiccant1";
            this.buttonDesiccant1.Size = new System.Drawing.Size(72, 25);
            this.buttonDesiccant1.TabIndex = 34;
            this.buttonDesiccant1.Text = "Desiccant 1";
            this.buttonDesiccant1.UseVisualStyleBackColor = false;
            this.buttonDesiccant1.Click += new System.EventHandler(this.buttonDesiccant_Click);
            // 
            // buttonDesiccant2
            // 
            this.buttonDesiccant2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonDesiccant2.ForeColor = System.Drawing.Color.Black;
            this.buttonDesiccant2.Location = new System.Drawing.Point(88, 52);
            this.buttonDesiccant2.Name = "buttonDesiccant2";
            this.buttonDesiccant2.Size = new System.Drawing.Size(72, 25);
            this.buttonDesiccant2.TabIndex = 35;
            this.buttonDesiccant2.Text = "Desiccant 2";
            this.buttonDesiccant2.UseVisualStyleBackColor = false;
            this.buttonDesiccant2.Click += new System.EventHandler(this.buttonDesiccant_Click);
            // 
            // buttonDesiccant3
            // 
            this.buttonDesiccant3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonDesiccant3.ForeColor = System.Drawing.Color.Black;
            this.buttonDesiccant3.Location = new System.Drawing.Point(166, 52);
            this.buttonDesiccant3.Name = "buttonDesiccant3";
            this.buttonDesiccant3.Size = new System.Drawing.Size(72, 25);
            this.buttonDesiccant3.TabIndex = 36;
            this.buttonDesiccant3.Text = "Desiccant 3";
            this.buttonDesiccant3.UseVisualStyleBackColor = false;
            this.buttonDesiccant3.Click += new System.EventHandler(this.buttonDesiccant_Click);
            // 
            // buttonDesiccant4
            // 
            this.buttonDesiccant4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonDesiccant4.ForeColor = System.Drawing.Color.Black;
            this.buttonDesiccant4.Location = new System.Drawing.Point(244, 52);
            this.buttonDesiccant4.Name = "buttonDesiccant4";
            this.buttonDesiccant4.Size = new System.Drawing.Size(72, 25);
            this.buttonDesiccant4.TabIndex = 37;
            this.buttonDesiccant4.Text = "Desiccant 4";
            this.buttonDesiccant4.UseVisualStyleBackColor = false;
            this.buttonDesiccant4.Click += new System.EventHandler(this.buttonDesiccant_Click);
            // 
            // groupBoxExperiment
            // 
            this.groupBoxExperiment.Location = new System.Drawing.Point(12, 520);
            this.groupBoxExperiment.Name = "groupBoxExperiment";
            this.groupBoxExperiment.Size = new System.Drawing.Size(330, 230);
            this.groupBoxExperiment.TabIndex = 38;
            this.groupBoxExperiment.TabStop = false;
            this.groupBoxExperiment.Text = "Experiment";
            // 
            // listBoxExperiments
            // 
            this.listBoxExperiments.FormattingEnabled = true;
            this.listBoxExperiments.Location = new System.Drawing.Point(10, 20);
            this.listBoxExperiments.Name = "listBoxExperiments";
            this.listBoxExperiments.Size = new System.Drawing.Size(150, 121);
            this.listBoxExperiments.TabIndex = 39;
            this.listBoxExperiments.SelectedIndexChanged += new System.EventHandler(this.listBoxExperiments_SelectedIndexChanged);
            // 
            // listBoxPhases
            // 
            this.listBoxPhases.FormattingEnabled = true;
            this.listBoxPhases.Location = new System.Drawing.Point(170, 20);
            this.listBoxPhases.Name = "listBoxPhases";
            this.listBoxPhases.Size = new System.Drawing.Size(150, 121);
            this.listBoxPhases.TabIndex = 40;
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonStart.ForeColor = System.Drawing.Color.Black;
            this.buttonStart.Location = new System.Drawing.Point(10, 150);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(72, 25);
            this.buttonStart.TabIndex = 41;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonStop.ForeColor = System.Drawing.Color.Black;
            this.buttonStop.Location = new System.Drawing.Point(88, 150);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(72, 25);
            this.buttonStop.TabIndex = 42;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = false;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonPrevious.ForeColor = System.Drawing.Color.Black;
            this.buttonPrevious.Location = new System.Drawing.Point(166, 150);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(72, 25);
            this.buttonPrevious.TabIndex = 43;
            this.buttonPrevious.Text = "Previous";
            this.buttonPrevious.UseVisualStyleBackColor = false;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonNext.ForeColor = System.Drawing.Color.Black;
            this.buttonNext.Location = new System.Drawing.Point(244, 150);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(72, 25);
            this.buttonNext.TabIndex = 44;
            this.buttonNext.Text = "Next";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // labelPhase
            // 
            this.labelPhase.Location = new System.Drawing.Point(10, 182);
            this.labelPhase.Name = "labelPhase";
            this.labelPhase.Size = new System.Drawing.Size(310, 18);
            this.labelPhase.TabIndex = 45;
            this.labelPhase.Text = "Phase:";
            // 
            // labelRuntime
            // 
            this.labelRuntime.Location = new System.Drawing.Point(10, 204);
            this.labelRuntime.Name = "labelRuntime";
            this.labelRuntime.Size = new System.Drawing.Size(310, 18);
            this.labelRuntime.TabIndex = 46;
            this.labelRuntime.Text = "Total runtime:";
            // 
            // panelChart
            // 
            this.panelChart.BackColor = System.Drawing.Color.White;
            this.panelChart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelChart.Location = new System.Drawing.Point(350, 30);
            this.panelChart.Name = "panelChart";
            this.panelChart.Size = new System.Drawing.Size(818, 520);
            this.panelChart.TabIndex = 47;
            this.panelChart.Paint += new System.Windows.Forms.PaintEventHandler(this.panelChart_Paint);
            // 
            // listBoxActivity
            // 
            this.listBoxActivity.FormattingEnabled = true;
            this.listBoxActivity.HorizontalScrollbar = true;
            this.listBoxActivity.Location = new System.Drawing.Point(350, 556);
            this.listBoxActivity.Name = "listBoxActivity";
            this.listBoxActivity.Size = new System.Drawing.Size(818, 199);
            this.listBoxActivity.TabIndex = 48;
            // 
            // timerTick
            // 
            this.timerTick.Interval = 1000;
            this.timerTick.Tick += new System.EventHandler(this.timerTick_Tick);
            // 
            // groupBoxReadings controls
            // 
            this.groupBoxReadings.Controls.Add(this.labelTemperatureCaption);
            this.groupBoxReadings.Controls.Add(this.labelTemperature);
            this.groupBoxReadings.Controls.Add(this.labelHumidityCaption);
            this.groupBoxReadings.Controls.Add(this.labelHumidity);
            this.groupBoxReadings.Controls.Add(this.labelDewPointCaption);
            this.groupBoxReadings.Controls.Add(this.labelDewPoint);
            this.groupBoxReadings.Controls.Add(this.labelUnitSetTemperatureCaption);
            this.groupBoxReadings.Controls.Add(this.labelUnitSetTemperature);
            this.groupBoxReadings.Controls.Add(this.labelDFBTemperatureCaption);
            this.groupBoxReadings.Controls.Add(this.labelDFBTemperature);
            this.groupBoxReadings.Controls.Add(this.labelDFBHumidityCaption);
            this.groupBoxReadings.Controls.Add(this.labelDFBHumidity);
            this.groupBoxReadings.Controls.Add(this.labelAmbientTemperatureCaption);
            this.groupBoxReadings.Controls.Add(this.labelAmbientTemperature);
            this.groupBoxReadings.Controls.Add(this.labelAmbientHumidityCaption);
            this.groupBoxReadings.Controls.Add(this.labelAmbientHumidity);
            this.groupBoxReadings.Controls.Add(this.labelUnitStatus);
            this.groupBoxReadings.Controls.Add(this.labelDesiccantStatus);
            // 
            // groupBoxSetPoints controls
            // 
            this.groupBoxSetPoints.Controls.Add(this.labelSetTemperatureCaption);
            this.groupBoxSetPoints.Controls.Add(this.textBoxSetTemperature);
            this.groupBoxSetPoints.Controls.Add(this.labelSetPointTemperature);
            this.groupBoxSetPoints.Controls.Add(this.labelSetHumidityCaption);
            this.groupBoxSetPoints.Controls.Add(this.textBoxSetHumidity);
            this.groupBoxSetPoints.Controls.Add(this.labelSetPointHumidity);
            this.groupBoxSetPoints.Controls.Add(this.buttonSetPoints);
            this.groupBoxSetPoints.Controls.Add(this.labelAmbientCaption);
            this.groupBoxSetPoints.Controls.Add(this.textBoxAmbientTemperature);
            this.groupBoxSetPoints.Controls.Add(this.textBoxAmbientHumidity);
            this.groupBoxSetPoints.Controls.Add(this.buttonSetAmbient);
            // 
            // groupBoxUnit controls
            // 
            this.groupBoxUnit.Controls.Add(this.buttonOverrideWarmup);
            this.groupBoxUnit.Controls.Add(this.buttonDesiccant1);
            this.groupBoxUnit.Controls.Add(this.buttonDesiccant2);
            this.groupBoxUnit.Controls.Add(this.buttonDesiccant3);
            this.groupBoxUnit.Controls.Add(this.buttonDesiccant4);
            // 
            // groupBoxExperiment controls
            // 
            this.groupBoxExperiment.Controls.Add(this.listBoxExperiments);
            this.groupBoxExperiment.Controls.Add(this.listBoxPhases);
            this.groupBoxExperiment.Controls.Add(this.buttonStart);
            this.groupBoxExperiment.Controls.Add(this.buttonStop);
            this.groupBoxExperiment.Controls.Add(this.buttonPrevious);
            this.groupBoxExperiment.Controls.Add(this.buttonNext);
            this.groupBoxExperiment.Controls.Add(this.labelPhase);
            this.groupBoxExperiment.Controls.Add(this.labelRuntime);
            // 
            // K200DFBForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1180, 767);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBoxReadings);
            this.Controls.Add(this.groupBoxSetPoints);
            this.Controls.Add(this.groupBoxUnit);
            this.Controls.Add(this.groupBoxExperiment);
            this.Controls.Add(this.panelChart);
            this.Controls.Add(this.listBoxActivity);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "K200DFBForm";
            this.Text = "K2000 DFB Chamber Control";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.K200DFBForm_FormClosing);
            this.Load += new System.EventHandler(this.K200DFBForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBoxReadings.ResumeLayout(false);
            this.groupBoxReadings.PerformLayout();
            this.groupBoxSetPoints.ResumeLayout(false);
            this.groupBoxSetPoints.PerformLayout();
            this.groupBoxUnit.ResumeLayout(false);
            this.groupBoxUnit.PerformLayout();
            this.groupBoxExperiment.ResumeLayout(false);
            this.groupBoxExperiment.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deviceSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem probeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartScaleToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBoxReadings;
        private System.Windows.Forms.Label labelTemperatureCaption;
        private System.Windows.Forms.Label labelTemperature;
        private System.Windows.Forms.Label labelHumidityCaption;
        private System.Windows.Forms.Label labelHumidity;
        private System.Windows.Forms.Label labelDewPointCaption;
        private System.Windows.Forms.Label labelDewPoint;
        private System.Windows.Forms.Label labelUnitSetTemperatureCaption;
        private System.Windows.Forms.Label labelUnitSetTemperature;
        private System.Windows.Forms.Label labelDFBTemperatureCaption;
        private System.Windows.Forms.Label labelDFBTemperature;
        private System.Windows.Forms.Label labelDFBHumidityCaption;
        private System.Windows.Forms.Label labelDFBHumidity;
        private System.Windows.Forms.Label labelAmbientTemperatureCaption;
        private System.Windows.Forms.Label labelAmbientTemperature;
        private System.Windows.Forms.Label labelAmbientHumidityCaption;
        private System.Windows.Forms.Label labelAmbientHumidity;
        private System.Windows.Forms.Label labelUnitStatus;
        private System.Windows.Forms.Label labelDesiccantStatus;
        private System.Windows.Forms.GroupBox groupBoxSetPoints;
        private System.Windows.Forms.Label labelSetTemperatureCaption;
        private System.Windows.Forms.TextBox textBoxSetTemperature;
        private System.Windows.Forms.Label labelSetPointTemperature;
        private System.Windows.Forms.Label labelSetHumidityCaption;
        private System.Windows.Forms.TextBox textBoxSetHumidity;
        private System.Windows.Forms.Label labelSetPointHumidity;
        private System.Windows.Forms.Button buttonSetPoints;
        private System.Windows.Forms.Label labelAmbientCaption;
        private System.Windows.Forms.TextBox textBoxAmbientTemperature;
        private System.Windows.Forms.TextBox textBoxAmbientHumidity;
        private System.Windows.Forms.Button buttonSetAmbient;
        private System.Windows.Forms.GroupBox groupBoxUnit;
        private System.Windows.Forms.Button buttonOverrideWarmup;
        private System.Windows.Forms.Button buttonDesiccant1;
        private System.Windows.Forms.Button buttonDesiccant2;
        private System.Windows.Forms.Button buttonDesiccant3;
        private System.Windows.Forms.Button buttonDesiccant4;
        private System.Windows.Forms.GroupBox groupBoxExperiment;
        private System.Windows.Forms.ListBox listBoxExperiments;
        private System.Windows.Forms.ListBox listBoxPhases;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonPrevious;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Label labelPhase;
        private System.Windows.Forms.Label labelRuntime;
        private System.Windows.Forms.Panel panelChart;
        private System.Windows.Forms.ListBox listBoxActivity;
        private System.Windows.Forms.Timer timerTick;
    }
}
