/*
 * Edits the chart's humidity, temperature and dewpoint axis ranges, their auto-scale flags and
 * five line colours, all held in the application settings. On load, the saved values fill the text
 * boxes, check boxes and colour swatches, and each auto-scale check box turns its pair of range
 * boxes on or off. The colour buttons change only the swatches, so nothing reaches the settings
 * until Apply. Apply parses the ranges, puts each pair in order and saves everything in one step.
 * If a range does not parse, the failure is logged on the main form and the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;

namespace K2000DFB
{
    internal class PlotScale : Form
    {
        private CheckProcess process = new CheckProcess();
        private Process myProcess;

        private IContainer components;
        private Label label1;
        private Label label2;
        private TextBox textBoxTempMax;
        private TextBox textBoxTempMin;
        private CheckBox checkBoxAutoScaleTemperature;
        private Button buttonAutoScaleDone;
        private CheckBox checkBoxAutoScaleDewpoint;
        private TextBox textBoxDewpointMin;
        private TextBox textBoxDewpointMax;
        private Label label5;
        private Label label6;
        private Button buttonPlotScaleCancel;
        private ColorDialog colorDialogSetup;
        private Button buttonTempColor;
        private PictureBox pictureBoxTempColor;
        private GroupBox groupBox1;
        private Button buttonTempDFBColor;
        private PictureBox pictureBoxTempDFB;
        private GroupBox groupBox3;
        private Button buttonDewpointColor;
        private PictureBox pictureBoxDewpointColor;
        private GroupBox groupBox2;
        private Button buttonDGBHumidityColor;
        private Button buttonHumidtyColor;
        private PictureBox pictureBoxHumidityDFBColor;
        private PictureBox pictureBoxHumidtyColor;
        private CheckBox checkBoxAutoScaleHumidity;
        private Label label3;
        private TextBox textBoxHumidityMin;
        private Label label4;
        private TextBox textBoxHumidityMax;

        internal PlotScale()
        {
            // The designer-built controls must exist before the flat styling below can touch them.
            InitializeComponent();           

            //Materialize buttons without border and customized colors
            buttonHumidtyColor.FlatStyle = FlatStyle.Flat;
            buttonHumidtyColor.FlatAppearance.BorderSize = 0;

            buttonTempColor.FlatStyle = FlatStyle.Flat;
            buttonTempColor.FlatAppearance.BorderSize = 0;

            buttonDewpointColor.FlatStyle = FlatStyle.Flat;
            buttonDewpointColor.FlatAppearance.BorderSize = 0;

            buttonDGBHumidityColor.FlatStyle = FlatStyle.Flat;
            buttonDGBHumidityColor.FlatAppearance.BorderSize = 0;

            buttonTempDFBColor.FlatStyle = FlatStyle.Flat;
            buttonTempDFBColor.FlatAppearance.BorderSize = 0;

            buttonAutoScaleDone.FlatStyle = FlatStyle.Flat;
            buttonAutoScaleDone.FlatAppearance.BorderSize = 0;

            buttonPlotScaleCancel.FlatStyle = FlatStyle.Flat;
            buttonPlotScaleCancel.FlatAppearance.BorderSize = 0;
        }        

        private void PlotScale_Load(object sender, EventArgs e)
        {
            // Values use two decimals in the user's culture, so a saved 23.5 shows as "23.50", or
            // "23,50" under a comma-decimal culture. Apply parses them back with the same culture.
            textBoxHumidityMax.Text = Properties.Settings.Default.HumidityScaleMax.ToString("F2", CultureInfo.CurrentCulture);
            textBoxHumidityMin.Text = Properties.Settings.Default.HumidityScaleMin.ToString("F2", CultureInfo.CurrentCulture);

            textBoxTempMax.Text = Properties.Settings.Default.TempScaleMax.ToString("F2", CultureInfo.CurrentCulture);
            textBoxTempMin.Text = Properties.Settings.Default.TempScaleMin.ToString("F2", CultureInfo.CurrentCulture);

            textBoxDewpointMax.Text = Properties.Settings.Default.DewpointScaleMax.ToString("F2", CultureInfo.CurrentCulture);
            textBoxDewpointMin.Text = Properties.Settings.Default.DewpointScaleMin.ToString("F2", CultureInfo.CurrentCulture);

            // The swatches' BackColor serves as the working copy of each colour. Apply saves
            // whatever the swatches hold, including the DFB swatches that may be hidden below.
            pictureBoxTempColor.BackColor = Properties.Settings.Default.ColorT;
            pictureBoxTempDFB.BackColor = Properties.Settings.Default.ColorDFBT;
            pictureBoxDewpointColor.BackColor = Properties.Settings.Default.ColorDew;
            pictureBoxHumidtyColor.BackColor = Properties.Settings.Default.ColorRH;
            pictureBoxHumidityDFBColor.BackColor = Properties.Settings.Default.ColorDFBRH;
            Icon = Properties.Resources.Icon1;

            checkBoxAutoScaleHumidity.Checked = Properties.Settings.Default.HumidityAutoScale;
            checkBoxAutoScaleTemperature.Checked = Properties.Settings.Default.TempAutoScale;
            checkBoxAutoScaleDewpoint.Checked = Properties.Settings.Default.DewpointAutoScale;

            // These direct calls are needed because assigning Checked does not reliably run the
            // handlers. Humidity is wired only to Click, and no event fires when the value equals
            // the control's initial unchecked state. Passing the real check box as sender matters,
            // because a null sender would disable the boxes.
            checkBoxAutoScaleDewpoint_CheckedChanged(this.checkBoxAutoScaleDewpoint, EventArgs.Empty);
            checkBoxAutoScaleHumidity_CheckedChanged(this.checkBoxAutoScaleHumidity, EventArgs.Empty);
            checkBoxAutoScaleTemperature_CheckedChanged(this.checkBoxAutoScaleTemperature, EventArgs.Empty);

            // Hiding the DFB swatches and buttons only stops them from being edited. Their loaded
            // colours are still written back on Apply.
            if (K200DFBForm.MainForm.disableDFBDisplay == true)
            {
                pictureBoxHumidityDFBColor.Visible = false;
                pictureBoxTempDFB.Visible = false;

                buttonDGBHumidityColor.Visible = false;
                buttonTempDFBColor.Visible = false;
            }
            else
            {
                if (K200DFBForm.MainForm.enableREFText == true)
                {
                    buttonTempDFBColor.Text = "Ref Line Color";
                    buttonDGBHumidityColor.Text = "Ref Line Color";
                }
            }
        }

        /// <summary>
        /// Range boxes are editable only while auto scale is off. A sender that is not a CheckBox
        /// disables them. This handler is wired to both Click and CheckedChanged, so a click may
        /// run it twice with the same result.
        /// </summary>
        private void checkBoxAutoScaleTemperature_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox c = sender as CheckBox;
            this.textBoxTempMax.Enabled = (c != null && !c.Checked);
            this.textBoxTempMin.Enabled = (c != null && !c.Checked);           
        }

        /// <summary>
        /// Same rule as for temperature, but this one is wired only to Click in
        /// InitializeComponent.
        /// </summary>
        private void checkBoxAutoScaleHumidity_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox c = sender as CheckBox;
            this.textBoxHumidityMax.Enabled = (c != null && !c.Checked);
            this.textBoxHumidityMin.Enabled = (c != null && !c.Checked);
        }

        private void checkBoxAutoScaleDewpoint_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox c = sender as CheckBox;
            this.textBoxDewpointMax.Enabled = (c != null && !c.Checked);
            this.textBoxDewpointMin.Enabled = (c != null && !c.Checked);
        }

        /// <summary>
        /// Each value starts from its saved setting, so a range whose auto scale is ticked keeps
        /// its previously saved bounds instead of reading its disabled text boxes.
        /// </summary>
        private void buttonAutoScaleDone_Click(object sender, EventArgs e)
        {
            double tMax = Properties.Settings.Default.TempScaleMax;
            double tMin = Properties.Settings.Default.TempScaleMin;
            double RHMax = Properties.Settings.Default.HumidityScaleMax;
            double RHMin = Properties.Settings.Default.HumidityScaleMin;
            double DewMax = Properties.Settings.Default.DewpointScaleMax;
            double DewMin = Properties.Settings.Default.DewpointScaleMin;
            bool success = false;

            try
            {
                if (!checkBoxAutoScaleHumidity.Checked)
                {
                    // This parses with the same culture used for display, so a value shown as
                    // "23,50" reads back as 23.5. Empty or unparsable text throws, which skips
                    // every save below, colours and auto scale flags included, and keeps the
                    // dialog open with the edits.
                    RHMax = double.Parse(textBoxHumidityMax.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    RHMin = double.Parse(textBoxHumidityMin.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                }
                if (!checkBoxAutoScaleTemperature.Checked)
                {
                    tMax = double.Parse(textBoxTempMax.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    tMin = double.Parse(textBoxTempMin.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                }
                if (!checkBoxAutoScaleDewpoint.Checked)
                {
                    DewMax = double.Parse(textBoxDewpointMax.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                    DewMin = double.Parse(textBoxDewpointMin.Text, NumberStyles.Float, CultureInfo.CurrentCulture);
                }

                // Reversed bounds are swapped rather than rejected. For example, Max 10 with Min
                // 30 is saved as Min 10, Max 30. Equal bounds pass through unchanged.
                if (tMax < tMin)
                {
                    double t = tMin;
                    tMin = tMax;
                    tMax = t;
                }

                if (RHMax < RHMin)
                {
                    double t = RHMin;
                    RHMin = RHMax;
                    RHMax = t;
                }

                if (DewMax < DewMin)
                {
                    double t = DewMin;
                    DewMin = DewMax;
                    DewMax = t;
                }
                // This is reached only after every parse succeeds, so the finally block saves all
                // settings or none of them.
                success = true;
            }
            catch (FormatException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // All settings are assigned before a single Save call, so a successful Apply
                // updates ranges, flags and colours together.
                if (success)
                {
                    Properties.Settings.Default.HumidityScaleMin = RHMin;
                    Properties.Settings.Default.HumidityScaleMax = RHMax;
                    Properties.Settings.Default.HumidityAutoScale = checkBoxAutoScaleHumidity.Checked;

                    Properties.Settings.Default.TempScaleMin = tMin;
                    Properties.Settings.Default.TempScaleMax = tMax;
                    Properties.Settings.Default.TempAutoScale = checkBoxAutoScaleTemperature.Checked;

                    Properties.Settings.Default.DewpointScaleMin = DewMin;
                    Properties.Settings.Default.DewpointScaleMax = DewMax;
                    Properties.Settings.Default.DewpointAutoScale = checkBoxAutoScaleDewpoint.Checked;

                    Properties.Settings.Default.ColorT = pictureBoxTempColor.BackColor;
                    Properties.Settings.Default.ColorDFBT = pictureBoxTempDFB.BackColor;
                    Properties.Settings.Default.ColorDew = pictureBoxDewpointColor.BackColor;
                    Properties.Settings.Default.ColorRH = pictureBoxHumidtyColor.BackColor;
                    Properties.Settings.Default.ColorDFBRH = pictureBoxHumidityDFBColor.BackColor;

                    Properties.Settings.Default.Save();
                }
                else
                {
                    K200DFBForm.MainForm.putActivityLog("Chart scale not applied: a range is not a number");
                    // The button's DialogResult is OK in the designer and would otherwise close
                    // the modal form. Clearing the form's result here cancels that close for this
                    // click.
                    DialogResult = DialogResult.None;
                }
            }         
        }

        private void buttonTempColor_Click(object sender, EventArgs e)
        {
            // The dialog starts from the saved colour, not from the swatch. Reopening it after an
            // unapplied pick therefore shows the stored colour again.
            colorDialogSetup.Color = Properties.Settings.Default.ColorT;
            // Only OK updates the swatch. Cancelling the colour dialog leaves any earlier pick in
            // place.
            if (colorDialogSetup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pictureBoxTempColor.BackColor = colorDialogSetup.Color;
            }            
        }
        /// <summary>
        /// Works like the temperature colour picker, for the humidity line.
        /// </summary>
        private void buttonHumidtyColor_Click(object sender, EventArgs e)
        {
            colorDialogSetup.Color = Properties.Settings.Default.ColorRH;
            if (colorDialogSetup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pictureBoxHumidtyColor.BackColor = colorDialogSetup.Color;
            }            
        }

        /// <summary>
        /// Works like the other pickers, for the humidity DFB or reference line. Its button is
        /// hidden when DFB display is disabled.
        /// </summary>
        private void buttonDGBHumidityColor_Click(object sender, EventArgs e)
        {
            colorDialogSetup.Color = Properties.Settings.Default.ColorDFBRH;
            if (colorDialogSetup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pictureBoxHumidityDFBColor.BackColor = colorDialogSetup.Color;
            }            
        }

        /// <summary>
        /// Works like the other pickers, for the dewpoint line.
        /// </summary>
        private void buttonDewpointColor_Click(object sender, EventArgs e)
        {
            colorDialogSetup.Color = Properties.Settings.Default.ColorDew;
            if (colorDialogSetup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pictureBoxDewpointColor.BackColor = colorDialogSetup.Color;
            }            
        }

        /// <summary>
        /// Works like the other pickers, for the temperature DFB or reference line.
        /// </summary>
        private void buttonTempDFBColor_Click(object sender, EventArgs e)
        {
            colorDialogSetup.Color = Properties.Settings.Default.ColorDFBT;
            if (colorDialogSetup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pictureBoxTempDFB.BackColor = colorDialogSetup.Color;
            }            
        }

        /// <summary>
        /// Releases the designer's components container when disposing, then lets the Form base
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires events. Apply carries DialogResult OK, and Cancel carries
        /// DialogResult Cancel with no handler, so Cancel closes without touching the settings. The
        /// dewpoint range boxes and labels belong to the form itself, not to the Dewpoint group box
        /// that they sit over. The humidity check box is wired only to Click, while the other two
        /// also listen to CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBoxTempMax = new TextBox();
            this.textBoxTempMin = new TextBox();
            this.checkBoxAutoScaleTemperature = new CheckBox();
            this.buttonAutoScaleDone = new Button();
            this.checkBoxAutoScaleDewpoint = new CheckBox();
            this.textBoxDewpointMin = new TextBox();
            this.textBoxDewpointMax = new TextBox();
            this.label5 = new Label();
            this.label6 = new Label();
            this.buttonPlotScaleCancel = new Button();
            this.colorDialogSetup = new ColorDialog();
            this.buttonTempColor = new Button();
            this.pictureBoxTempColor = new PictureBox();
            this.groupBox1 = new GroupBox();
            this.buttonTempDFBColor = new Button();
            this.pictureBoxTempDFB = new PictureBox();
            this.groupBox3 = new GroupBox();
            this.buttonDewpointColor = new Button();
            this.pictureBoxDewpointColor = new PictureBox();
            this.groupBox2 = new GroupBox();
            this.buttonDGBHumidityColor = new Button();
            this.buttonHumidtyColor = new Button();
            this.pictureBoxHumidityDFBColor = new PictureBox();
            this.pictureBoxHumidtyColor = new PictureBox();
            this.checkBoxAutoScaleHumidity = new CheckBox();
            this.label3 = new Label();
            this.textBoxHumidityMin = new TextBox();
            this.label4 = new Label();
            this.textBoxHumidityMax = new TextBox();
            ((ISupportInitialize)(this.pictureBoxTempColor)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxTempDFB)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxDewpointColor)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxHumidityDFBColor)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxHumidtyColor)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 44);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Temperature Max";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 72);
            this.label2.Name = "label2";
            this.label2.Size = new Size(87, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Temperature Min";
            // 
            // textBoxTempMax
            // 
            this.textBoxTempMax.Location = new Point(115, 41);
            this.textBoxTempMax.Name = "textBoxTempMax";
            this.textBoxTempMax.Size = new Size(60, 20);
            this.textBoxTempMax.TabIndex = 4;
            // 
            // textBoxTempMin
            // 
            this.textBoxTempMin.Location = new Point(115, 72);
            this.textBoxTempMin.Name = "textBoxTempMin";
            this.textBoxTempMin.Size = new Size(60, 20);
            this.textBoxTempMin.TabIndex = 5;
            // 
            // checkBoxAutoScaleTemperature
            // 
            this.checkBoxAutoScaleTemperature.AutoSize = true;
            this.checkBoxAutoScaleTemperature.CheckAlign = ContentAlignment.MiddleRight;
            this.checkBoxAutoScaleTemperature.Location = new Point(13, 19);
            this.checkBoxAutoScaleTemperature.Name = "checkBoxAutoScaleTemperature";
            this.checkBoxAutoScaleTemperature.Size = new Size(141, 17);
            this.checkBoxAutoScaleTemperature.TabIndex = 1;
            this.checkBoxAutoScaleTemperature.Text = "Auto Scale Temperature";
            this.checkBoxAutoScaleTemperature.UseVisualStyleBackColor = true;
            this.checkBoxAutoScaleTemperature.CheckedChanged += new EventHandler(this.checkBoxAutoScaleTemperature_CheckedChanged);
            this.checkBoxAutoScaleTemperature.Click += new EventHandler(this.checkBoxAutoScaleTemperature_CheckedChanged);
            // 
            // buttonAutoScaleDone
            // 
            this.buttonAutoScaleDone.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonAutoScaleDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAutoScaleDone.ForeColor = Color.Black;
            this.buttonAutoScaleDone.Location = new Point(526, 222);
            this.buttonAutoScaleDone.Name = "buttonAutoScaleDone";
            this.buttonAutoScaleDone.Size = new Size(75, 23);
            this.buttonAutoScaleDone.TabIndex = 10;
            this.buttonAutoScaleDone.Text = "Apply";
            this.buttonAutoScaleDone.UseVisualStyleBackColor = false;
            this.buttonAutoScaleDone.Click += new EventHandler(this.buttonAutoScaleDone_Click);
            // 
            // checkBoxAutoScaleDewpoint
            // 
            this.checkBoxAutoScaleDewpoint.AutoSize = true;
            this.checkBoxAutoScaleDewpoint.CheckAlign = ContentAlignment.MiddleRight;
            this.checkBoxAutoScaleDewpoint.Location = new Point(23, 18);
            this.checkBoxAutoScaleDewpoint.Name = "checkBoxAutoScaleDewpoint";
            this.checkBoxAutoScaleDewpoint.Size = new Size(121, 17);
            this.checkBoxAutoScaleDewpoint.TabIndex = 3;
            this.checkBoxAutoScaleDewpoint.Text = "Auto Scale Dewpoint";
            this.checkBoxAutoScaleDewpoint.UseVisualStyleBackColor = true;
            this.checkBoxAutoScaleDewpoint.CheckedChanged += new EventHandler(this.checkBoxAutoScaleDewpoint_CheckedChanged);
            this.checkBoxAutoScaleDewpoint.Click += new EventHandler(this.checkBoxAutoScaleDewpoint_CheckedChanged);
            // 
            // textBoxDewpointMin
            // 
            this.textBoxDewpointMin.Location = new Point(472, 76);
            this.textBoxDewpointMin.Name = "textBoxDewpointMin";
            this.textBoxDewpointMin.Size = new Size(60, 20);
            this.textBoxDewpointMin.TabIndex = 9;
            // 
            // textBoxDewpointMax
            // 
            this.textBoxDewpointMax.Location = new Point(472, 45);
            this.textBoxDewpointMax.Name = "textBoxDewpointMax";
            this.textBoxDewpointMax.Size = new Size(60, 20);
            this.textBoxDewpointMax.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(396, 76);
            this.label5.Name = "label5";
            this.label5.Size = new Size(72, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Dewpoint Min";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(396, 45);
            this.label6.Name = "label6";
            this.label6.Size = new Size(75, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Dewpoint Max";
            // 
            // buttonPlotScaleCancel
            // 
            this.buttonPlotScaleCancel.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonPlotScaleCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonPlotScaleCancel.ForeColor = Color.Black;
            this.buttonPlotScaleCancel.Location = new Point(445, 222);
            this.buttonPlotScaleCancel.Name = "buttonPlotScaleCancel";
            this.buttonPlotScaleCancel.Size = new Size(75, 23);
            this.buttonPlotScaleCancel.TabIndex = 13;
            this.buttonPlotScaleCancel.Text = "Cancel";
            this.buttonPlotScaleCancel.UseVisualStyleBackColor = false;
            // 
            // buttonTempColor
            // 
            this.buttonTempColor.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonTempColor.ForeColor = Color.Black;
            this.buttonTempColor.Location = new Point(66, 109);
            this.buttonTempColor.Name = "buttonTempColor";
            this.buttonTempColor.Size = new Size(109, 23);
            this.buttonTempColor.TabIndex = 14;
            this.buttonTempColor.Text = "Chamber Line Color";
            this.buttonTempColor.UseVisualStyleBackColor = false;
            this.buttonTempColor.Click += new EventHandler(this.buttonTempColor_Click);
            // 
            // pictureBoxTempColor
            // 
            this.pictureBoxTempColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxTempColor.Location = new Point(21, 109);
            this.pictureBoxTempColor.Name = "pictureBoxTempColor";
            this.pictureBoxTempColor.Size = new Size(24, 24);
            this.pictureBoxTempColor.TabIndex = 15;
            this.pictureBoxTempColor.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxTempMax);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.buttonTempDFBColor);
            this.groupBox1.Controls.Add(this.pictureBoxTempDFB);
            this.groupBox1.Controls.Add(this.buttonTempColor);
            this.groupBox1.Controls.Add(this.pictureBoxTempColor);
            this.groupBox1.Controls.Add(this.checkBoxAutoScaleTemperature);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxTempMin);
            this.groupBox1.Location = new Point(185, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(197, 199);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Temperature";
            // 
            // buttonTempDFBColor
            // 
            this.buttonTempDFBColor.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonTempDFBColor.ForeColor = Color.Black;
            this.buttonTempDFBColor.Location = new Point(66, 149);
            this.buttonTempDFBColor.Name = "buttonTempDFBColor";
            this.buttonTempDFBColor.Size = new Size(109, 23);
            this.buttonTempDFBColor.TabIndex = 16;
            this.buttonTempDFBColor.Text = "DFB Line Color";
            this.buttonTempDFBColor.UseVisualStyleBackColor = false;
            this.buttonTempDFBColor.Click += new EventHandler(this.buttonTempDFBColor_Click);
            // 
            // pictureBoxTempDFB
            // 
            this.pictureBoxTempDFB.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxTempDFB.Location = new Point(21, 149);
            this.pictureBoxTempDFB.Name = "pictureBoxTempDFB";
            this.pictureBoxTempDFB.Size = new Size(24, 24);
            this.pictureBoxTempDFB.TabIndex = 17;
            this.pictureBoxTempDFB.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.buttonDewpointColor);
            this.groupBox3.Controls.Add(this.pictureBoxDewpointColor);
            this.groupBox3.Controls.Add(this.checkBoxAutoScaleDewpoint);
            this.groupBox3.Location = new Point(388, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(213, 199);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Dewpoint";
            // 
            // buttonDewpointColor
            // 
            this.buttonDewpointColor.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonDewpointColor.ForeColor = Color.Black;
            this.buttonDewpointColor.Location = new Point(64, 111);
            this.buttonDewpointColor.Name = "buttonDewpointColor";
            this.buttonDewpointColor.Size = new Size(109, 23);
            this.buttonDewpointColor.TabIndex = 22;
            this.buttonDewpointColor.Text = "Dewpont Line Color";
            this.buttonDewpointColor.UseVisualStyleBackColor = false;
            this.buttonDewpointColor.Click += new EventHandler(this.buttonDewpointColor_Click);
            // 
            // pictureBoxDewpointColor
            // 
            this.pictureBoxDewpointColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxDewpointColor.Location = new Point(19, 111);
            this.pictureBoxDewpointColor.Name = "pictureBoxDewpointColor";
            this.pictureBoxDewpointColor.Size = new Size(24, 24);
            this.pictureBoxDewpointColor.TabIndex = 23;
            this.pictureBoxDewpointColor.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonDGBHumidityColor);
            this.groupBox2.Controls.Add(this.buttonHumidtyColor);
            this.groupBox2.Controls.Add(this.pictureBoxHumidityDFBColor);
            this.groupBox2.Controls.Add(this.pictureBoxHumidtyColor);
            this.groupBox2.Controls.Add(this.checkBoxAutoScaleHumidity);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBoxHumidityMin);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.textBoxHumidityMax);
            this.groupBox2.Location = new Point(2, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(177, 199);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Humidity";
            // 
            // buttonDGBHumidityColor
            // 
            this.buttonDGBHumidityColor.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonDGBHumidityColor.ForeColor = Color.Black;
            this.buttonDGBHumidityColor.Location = new Point(50, 150);
            this.buttonDGBHumidityColor.Name = "buttonDGBHumidityColor";
            this.buttonDGBHumidityColor.Size = new Size(109, 23);
            this.buttonDGBHumidityColor.TabIndex = 20;
            this.buttonDGBHumidityColor.Text = "DFB Line Color";
            this.buttonDGBHumidityColor.UseVisualStyleBackColor = false;
            this.buttonDGBHumidityColor.Click += new EventHandler(this.buttonDGBHumidityColor_Click);
            // 
            // buttonHumidtyColor
            // 
            this.buttonHumidtyColor.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonHumidtyColor.ForeColor = Color.Black;
            this.buttonHumidtyColor.Location = new Point(50, 110);
            this.buttonHumidtyColor.Name = "buttonHumidtyColor";
            this.buttonHumidtyColor.Size = new Size(109, 23);
            this.buttonHumidtyColor.TabIndex = 18;
            this.buttonHumidtyColor.Text = "Chamber Line Color";
            this.buttonHumidtyColor.UseVisualStyleBackColor = false;
            this.buttonHumidtyColor.Click += new EventHandler(this.buttonHumidtyColor_Click);
            // 
            // pictureBoxHumidityDFBColor
            // 
            this.pictureBoxHumidityDFBColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxHumidityDFBColor.Location = new Point(5, 150);
            this.pictureBoxHumidityDFBColor.Name = "pictureBoxHumidityDFBColor";
            this.pictureBoxHumidityDFBColor.Size = new Size(24, 24);
            this.pictureBoxHumidityDFBColor.TabIndex = 21;
            this.pictureBoxHumidityDFBColor.TabStop = false;
            // 
            // pictureBoxHumidtyColor
            // 
            this.pictureBoxHumidtyColor.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxHumidtyColor.Location = new Point(5, 110);
            this.pictureBoxHumidtyColor.Name = "pictureBoxHumidtyColor";
            this.pictureBoxHumidtyColor.Size = new Size(24, 24);
            this.pictureBoxHumidtyColor.TabIndex = 19;
            this.pictureBoxHumidtyColor.TabStop = false;
            // 
            // checkBoxAutoScaleHumidity
            // 
            this.checkBoxAutoScaleHumidity.AutoSize = true;
            this.checkBoxAutoScaleHumidity.CheckAlign = ContentAlignment.MiddleRight;
            this.checkBoxAutoScaleHumidity.Location = new Point(6, 18);
            this.checkBoxAutoScaleHumidity.Name = "checkBoxAutoScaleHumidity";
            this.checkBoxAutoScaleHumidity.Size = new Size(121, 17);
            this.checkBoxAutoScaleHumidity.TabIndex = 2;
            this.checkBoxAutoScaleHumidity.Text = "Auto Scale Humidity";
            this.checkBoxAutoScaleHumidity.UseVisualStyleBackColor = true;
            this.checkBoxAutoScaleHumidity.Click += new EventHandler(this.checkBoxAutoScaleHumidity_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(15, 44);
            this.label3.Name = "label3";
            this.label3.Size = new Size(70, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Humidity Max";
            // 
            // textBoxHumidityMin
            // 
            this.textBoxHumidityMin.Location = new Point(96, 69);
            this.textBoxHumidityMin.Name = "textBoxHumidityMin";
            this.textBoxHumidityMin.Size = new Size(60, 20);
            this.textBoxHumidityMin.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(15, 72);
            this.label4.Name = "label4";
            this.label4.Size = new Size(65, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Humidty Min";
            // 
            // textBoxHumidityMax
            // 
            this.textBoxHumidityMax.Location = new Point(96, 41);
            this.textBoxHumidityMax.Name = "textBoxHumidityMax";
            this.textBoxHumidityMax.Size = new Size(60, 20);
            this.textBoxHumidityMax.TabIndex = 6;
            // 
            // PlotScale
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(604, 257);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonPlotScaleCancel);
            this.Controls.Add(this.textBoxDewpointMin);
            this.Controls.Add(this.textBoxDewpointMax);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.buttonAutoScaleDone);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "PlotScale";
            this.Text = "Chart Scale Selection";
            this.Load += new EventHandler(this.PlotScale_Load);
            ((ISupportInitialize)(this.pictureBoxTempColor)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxTempDFB)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxDewpointColor)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxHumidityDFBColor)).EndInit();
            ((ISupportInitialize)(this.pictureBoxHumidtyColor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
