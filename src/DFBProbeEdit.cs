/*
 * Shows a dialog that loads one probe's stored values into text boxes and builds a new
 * user-defined probe from what was typed. The constructor fills the boxes from the probe, and
 * Valid checks that the name and the numbers parse. toProbe copies every stored probe and channel
 * attribute into a new XML element, then overwrites the edited ones. Each channel's range fields,
 * together with the shared supply voltage, are packed into that channel's setup string by
 * modbusSetup.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace K2000DFB
{
    /// <summary>
    /// Edits one probe: its name, instructions, photo, supply voltage and, for the humidity
    /// channel 0 and the temperature channel 1, the range code and the range limits that the
    /// probe's modbussetup sends to the module. toProbe turns the edit into a user probe.
    /// </summary>
    internal class DFBProbeEdit : Form
    {
        /// <summary>
        /// The probe being edited, read again by toProbe for the attributes that have no field on
        /// this form.
        /// </summary>
        private DFBProbe probe;

        internal DFBProbeEdit(DFBProbe probe)
        {
            this.probe = probe;
            InitializeComponent();
            // This must run after InitializeComponent, because the buttons do not exist until
            // then.
            buttonOK.FlatStyle = FlatStyle.Flat;
            buttonOK.FlatAppearance.BorderSize = 0;
            buttonCancel.FlatStyle = FlatStyle.Flat;
            buttonCancel.FlatAppearance.BorderSize = 0;

            textBoxName.Text = probe.Name;
            textBoxInstructions.Text = probe.Instructions;
            textBoxPhoto.Text = probe.getProbeElement(DFBProbe.PHOTO_ID);
            textBoxSupplyVoltage.Text = probe.SupplyVoltage.ToString(CultureInfo.CurrentCulture);
            // The stored range code is shown plus DFBProbe.RANGE_MIN, and modbusSetup writes the
            // shown number unchanged.
            textBoxHumidityRange.Text = (probe.ModBusHRange + DFBProbe.RANGE_MIN).ToString(CultureInfo.CurrentCulture);
            textBoxHumidityLow.Text = probe.ModBusHRangeLow.ToString(CultureInfo.CurrentCulture);
            textBoxHumidityHigh.Text = probe.ModBusHRangeHigh.ToString(CultureInfo.CurrentCulture);
            textBoxTemperatureRange.Text = (probe.ModBusTRange + DFBProbe.RANGE_MIN).ToString(CultureInfo.CurrentCulture);
            textBoxTemperatureLow.Text = probe.ModBusTRangeLow.ToString(CultureInfo.CurrentCulture);
            textBoxTemperatureHigh.Text = probe.ModBusTRangeHigh.ToString(CultureInfo.CurrentCulture);
            Icon = Properties.Resources.Icon1;
        }

        /// <summary>
        /// A name that is not empty, and every number a whole number that fits a short.
        /// </summary>
        internal bool Valid
        {
            get
            {
                // The name is trimmed first, so a name of only spaces counts as empty.
                if (textBoxName.Text.Trim().Length == 0)
                {
                    return false;
                }
                TextBox[] numbers = { textBoxSupplyVoltage, textBoxHumidityRange, textBoxHumidityLow, textBoxHumidityHigh,
                    textBoxTemperatureRange, textBoxTemperatureLow, textBoxTemperatureHigh };
                foreach (TextBox box in numbers)
                {
                    short value;
                    // NumberStyles.Integer allows surrounding spaces and a leading sign but no
                    // decimal point or group separator, so "12.5", "1,000" and "40000" (above
                    // 32767) all fail.
                    if (!short.TryParse(box.Text.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out value))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Creates a "probe" element in doc with the probe's stored attributes, replaced by the
        /// edited values, and returns the probe read back from it. Attributes the editor does not
        /// show, such as each channel's active, dataregister and decimal, stay as they were.
        /// </summary>
        internal DFBProbe toProbe(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("probe");
            // Copying the stored attributes first lets the later setAttribute calls replace only
            // the edited keys, while the others carry over.
            foreach (string k in DFBProbe.probeAttributeList)
            {
                setAttribute(element, k, probe.getProbeElement(k));
            }
            // Only channels 0 and 1 are copied, matching the two group boxes.
            for (int channel = 0; channel < 2; channel++)
            {
                foreach (string k in DFBProbe.channelAttributeList)
                {
                    setAttribute(element, DFBProbe.channelKey(channel, k), probe.getChannelElement(channel, k));
                }
            }
            // Instructions are kept untrimmed because the box is multiline and its line breaks are
            // part of the text.
            setAttribute(element, DFBProbe.NAME_ID, textBoxName.Text.Trim());
            setAttribute(element, DFBProbe.INSTRUCTIONS_ID, textBoxInstructions.Text);
            setAttribute(element, DFBProbe.PHOTO_ID, textBoxPhoto.Text.Trim());
            setAttribute(element, DFBProbe.USER_DEF, "true");
            // Both channels' setup strings carry the same supply voltage, because modbusSetup
            // always reads textBoxSupplyVoltage.
            setAttribute(element, DFBProbe.channelKey(0, DFBProbe.SETUP_ID), modbusSetup(textBoxHumidityRange, textBoxHumidityLow, textBoxHumidityHigh));
            setAttribute(element, DFBProbe.channelKey(1, DFBProbe.SETUP_ID), modbusSetup(textBoxTemperatureRange, textBoxTemperatureLow, textBoxTemperatureHigh));
            return new DFBProbe(element);
        }

        /// <summary>
        /// The register,value pairs that DFBProbe decodes: 601 range code, 602 low, 603 high and
        /// 618 supply voltage.
        /// </summary>
        private string modbusSetup(TextBox range, TextBox low, TextBox high)
        {
            // The arguments are already strings, so the numbers are written exactly as typed after
            // trimming. For example, range 3, low 0, high 100 and supply 24 give
            // "601,3,602,0,603,100,618,24".
            return string.Format(CultureInfo.InvariantCulture, "601,{0},602,{1},603,{2},618,{3}",
                range.Text.Trim(), low.Text.Trim(), high.Text.Trim(), textBoxSupplyVoltage.Text.Trim());
        }

        /// <summary>
        /// An empty value is left out, which DFBProbe reads the same as a missing attribute.
        /// </summary>
        private static void setAttribute(XmlElement element, string name, string value)
        {
            // Removing rather than setting an empty value also lets a cleared field drop a copied
            // attribute. For example, an emptied photo box removes PHOTO_ID.
            if (value == null || value.Length == 0)
            {
                element.RemoveAttribute(name);
            }
            else
            {
                element.SetAttribute(name, value);
            }
        }

        /// <summary>
        /// The label sits 3 px lower than the box to line up with its text, and the box starts 110
        /// px to its right. Both are added to the given parent, so group box fields use coordinates
        /// relative to that group box.
        /// </summary>
        private TextBox addField(Control parent, string caption, string name, int x, int y, int width)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y + 3);
            label.Text = caption;
            TextBox box = new TextBox();
            box.Location = new Point(x + 110, y);
            box.Name = name;
            box.Size = new Size(width, 20);
            parent.Controls.Add(label);
            parent.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// The fields are built here through addField, so they exist before the constructor fills
        /// them. The DialogResult values on OK and Cancel close the dialog with that result, and
        /// AcceptButton and CancelButton bind them to Enter and Escape.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxHumidity = new GroupBox();
            this.groupBoxTemperature = new GroupBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            //
            //fields
            //
            this.textBoxName = addField(this, "Name", "textBoxName", 12, 12, 300);
            this.textBoxPhoto = addField(this, "Photo file", "textBoxPhoto", 12, 38, 300);
            this.textBoxSupplyVoltage = addField(this, "Supply voltage", "textBoxSupplyVoltage", 12, 64, 60);
            this.textBoxInstructions = addField(this, "Instructions", "textBoxInstructions", 12, 90, 300);
            this.textBoxInstructions.Multiline = true;
            this.textBoxInstructions.Size = new Size(300, 80);
            //
            //groupBoxHumidity
            //
            this.groupBoxHumidity.Location = new Point(12, 180);
            this.groupBoxHumidity.Name = "groupBoxHumidity";
            this.groupBoxHumidity.Size = new Size(205, 105);
            this.groupBoxHumidity.Text = "Humidity (channel 0)";
            this.textBoxHumidityRange = addField(this.groupBoxHumidity, "Range code", "textBoxHumidityRange", 6, 20, 70);
            this.textBoxHumidityLow = addField(this.groupBoxHumidity, "Range low", "textBoxHumidityLow", 6, 46, 70);
            this.textBoxHumidityHigh = addField(this.groupBoxHumidity, "Range high", "textBoxHumidityHigh", 6, 72, 70);
            //
            //groupBoxTemperature
            //
            this.groupBoxTemperature.Location = new Point(223, 180);
            this.groupBoxTemperature.Name = "groupBoxTemperature";
            this.groupBoxTemperature.Size = new Size(205, 105);
            this.groupBoxTemperature.Text = "Temperature (channel 1)";
            this.textBoxTemperatureRange = addField(this.groupBoxTemperature, "Range code", "textBoxTemperatureRange", 6, 20, 70);
            this.textBoxTemperatureLow = addField(this.groupBoxTemperature, "Range low", "textBoxTemperatureLow", 6, 46, 70);
            this.textBoxTemperatureHigh = addField(this.groupBoxTemperature, "Range high", "textBoxTemperatureHigh", 6, 72, 70);
            //
            //buttonOK
            //
            this.buttonOK.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ForeColor = Color.Black;
            this.buttonOK.Location = new Point(272, 295);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = false;
            //
            //buttonCancel
            //
            this.buttonCancel.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = Color.Black;
            this.buttonCancel.Location = new Point(353, 295);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            //
            //this
            //
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(440, 330);
            this.Controls.Add(this.groupBoxHumidity);
            this.Controls.Add(this.groupBoxTemperature);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "DFBProbeEdit";
            this.Text = "Edit Probe";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox textBoxName;
        private TextBox textBoxInstructions;
        private TextBox textBoxPhoto;
        private TextBox textBoxSupplyVoltage;
        private GroupBox groupBoxHumidity;
        private TextBox textBoxHumidityRange;
        private TextBox textBoxHumidityLow;
        private TextBox textBoxHumidityHigh;
        private GroupBox groupBoxTemperature;
        private TextBox textBoxTemperatureRange;
        private TextBox textBoxTemperatureLow;
        private TextBox textBoxTemperatureHigh;
        private Button buttonOK;
        private Button buttonCancel;
    }
}
