/*
 * Lets the user edit the stored Modbus device addresses, register numbers, serial port name and
 * temperature unit, all held in Properties.Settings.Default. On load the dialog fills its boxes
 * from the settings, shows a check or uncheck image for each device from the found flags on
 * MainForm.ModBus, and subscribes to that object's search-complete event. It unsubscribes on
 * closing. Auto Configure starts a search with the typed addresses, and the completion handler
 * fills in the port and refreshes the images. Save writes the boxes back to the settings and
 * persists them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;


namespace K2000DFB
{
    internal partial class DeviceSetupDlg : Form
    {
        /// <summary>
        /// When false at load time, the address and register boxes are disabled; the port box, unit
        /// buttons and Auto Configure stay usable.
        /// </summary>
        internal static bool AllowEditing;

        /// <summary>
        /// Holds one delegate instance so the exact handler added in Load can be removed again in
        /// FormClosing.
        /// </summary>
        private OnModBusSearchComplete onCompleteHandler;

        private CheckProcess process = new CheckProcess();

        internal DeviceSetupDlg()
        {
            InitializeComponent();

            onCompleteHandler = new OnModBusSearchComplete(ModBus_SearchCompleteHandler);


            // We want to control the button appearance 
            buttonSetupDone.FlatStyle = FlatStyle.Flat;
            // BorderSize only has an effect because FlatStyle is Flat on the line above; the same
            // pairing repeats for each button.
            buttonSetupDone.FlatAppearance.BorderSize = 0;
            buttonSetupCancel.FlatStyle = FlatStyle.Flat;
            buttonSetupCancel.FlatAppearance.BorderSize = 0;
            buttonSearchComm.FlatStyle = FlatStyle.Flat;
            buttonSearchComm.FlatAppearance.BorderSize = 0;
            radioButtonUseDegF.FlatStyle = FlatStyle.Flat;
            radioButtonUseDegF.FlatAppearance.BorderSize = 0;
            radioButtonUseDegC.FlatStyle = FlatStyle.Flat;
            radioButtonUseDegC.FlatAppearance.BorderSize = 0;
        }

        private void DeviceSetupDlg_Load(object sender, EventArgs e)
        {
            // Fill Address controls with values from file
            textBoxDFBAddress1.Text = Properties.Settings.Default.ModBusDFBAddress.ToString();
            textBoxDFBAddress2.Text = Properties.Settings.Default.ModBusDFB2Address.ToString();


            textBoxDFBRHRegister.Text = Properties.Settings.Default.ModBusDFBRHGet.ToString();
            textBoxDFBTempRegister.Text = Properties.Settings.Default.ModBusDFBTGet.ToString();
            textBoxHumidtyGetRegister.Text = Properties.Settings.Default.ModBusRHGet.ToString();
            textBoxRHSetRegister.Text = Properties.Settings.Default.ModBusRHSet.ToString();
            textBoxTemperatureSetRegister.Text = Properties.Settings.Default.ModBusTSet.ToString();
            textBoxTempGetRegister.Text = Properties.Settings.Default.ModBusTGet.ToString();

            textBoxWatlowRHAddress.Text = Properties.Settings.Default.ModBusRHAddress.ToString();
            textBoxWatlowTempAddress.Text = Properties.Settings.Default.ModBusTAddress.ToString();

            // Setting Checked here raises the CheckedChanged handlers, and those write UseDegC
            // back into the settings.
            radioButtonUseDegC.Checked = Properties.Settings.Default.UseDegC;
            radioButtonUseDegF.Checked = !Properties.Settings.Default.UseDegC;

            textBoxPort1.Text = Properties.Settings.Default.Port1Name;


            // The images show the outcome of the most recent search kept by MainForm.ModBus, not a
            // fresh probe.
            pictureBoxDFB.Image = K200DFBForm.MainForm.ModBus.foundDFB1 ? Properties.Resources.check : Properties.Resources.uncheck;
            pictureBoxTemp.Image = K200DFBForm.MainForm.ModBus.foundT ? Properties.Resources.check : Properties.Resources.uncheck;
            pictureBoxRH.Image = K200DFBForm.MainForm.ModBus.foundRH ? Properties.Resources.check : Properties.Resources.uncheck;
            pictureBox1.Image = K200DFBForm.MainForm.ModBus.foundDFB2 ? Properties.Resources.check : Properties.Resources.uncheck;

            Icon = Properties.Resources.Icon1;

            // Subscribed only after the boxes are filled, so a completing search cannot be
            // overwritten by the load values.
            K200DFBForm.MainForm.ModBus.SearchCompleteHandler += onCompleteHandler;
            if (!AllowEditing)
            {
                Control[] controls = { textBoxDFBAddress1, textBoxDFBAddress2, textBoxDFBRHRegister, textBoxDFBTempRegister, textBoxHumidtyGetRegister, textBoxRHSetRegister, textBoxTemperatureSetRegister, 
                textBoxTempGetRegister, textBoxWatlowRHAddress, textBoxWatlowTempAddress};

                foreach( Control co in controls )
                {
                    co.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Returns 0 for empty, non-numeric or out-of-range text, so bad input is stored as 0. For
        /// example, "12a" gives 0, while " 7" gives 7 because surrounding whitespace is allowed.
        /// </summary>
        static private int safeParse(TextBox text)
        {
            int result = 0;
            if (int.TryParse(text.Text, out result))
                return result;
            return 0;
        }

        /// <summary>
        /// The Save button's DialogResult is OK, so the form closes after this runs. In this dialog
        /// only this path calls Settings.Save, which also persists the unit choice.
        /// </summary>
        private void buttonSetupDone_Click(object sender, EventArgs e)
        {
            // when OK is clicked, we want to ignore the unit setting
            // Set the Modbus Address settings
            Properties.Settings.Default.ModBusDFBAddress = safeParse(textBoxDFBAddress1);
            Properties.Settings.Default.ModBusDFB2Address = safeParse(textBoxDFBAddress2);

            Properties.Settings.Default.ModBusDFBRHGet = safeParse(textBoxDFBRHRegister);
            Properties.Settings.Default.ModBusDFBTGet = safeParse(textBoxDFBTempRegister);
            Properties.Settings.Default.ModBusRHGet = safeParse(textBoxHumidtyGetRegister);
            Properties.Settings.Default.ModBusRHSet = safeParse(textBoxRHSetRegister);
            Properties.Settings.Default.ModBusTSet = safeParse(textBoxTemperatureSetRegister);
            Properties.Settings.Default.ModBusTGet = safeParse(textBoxTempGetRegister);
            Properties.Settings.Default.ModBusRHAddress = safeParse(textBoxWatlowRHAddress);
            Properties.Settings.Default.ModBusTAddress = safeParse(textBoxWatlowTempAddress);

            Properties.Settings.Default.Port1Name = textBoxPort1.Text;

            Properties.Settings.Default.Save();
        }

        private void buttonSearchComm_Click(object sender, EventArgs e)
        {
            // Each unparsable box leaves its address at 0. Parsed values are cast to byte, so with
            // default unchecked arithmetic 300 becomes 44.
            byte dfb1 = 0;
            byte dfb2 = 0;
            byte rh = 0;
            byte temp = 0;

            try
            {
                int result = 0;
                if (int.TryParse(textBoxDFBAddress1.Text, out result))
                    dfb1 = (byte)result;
                if (int.TryParse(textBoxDFBAddress2.Text, out result))
                    dfb2 = (byte)result;
                result = 0;
                if (int.TryParse(textBoxWatlowRHAddress.Text, out result))
                    rh = (byte)result;
                result = 0;
                if (int.TryParse(textBoxWatlowTempAddress.Text, out result))
                    temp = (byte)result;

                // Cleared so a stale port name is not shown while the search runs; the completion
                // handler fills it in.
                textBoxPort1.Text = "";

                K200DFBForm.MainForm.ModBus.StartModBusSearch(rh, temp, dfb1, dfb2);
            }
            catch (Exception ex)
            {
                // Failures are only traced, and the dialog stays open unchanged.
                Trace.WriteLine("Search " + ex.Message);
            }
        }

        /// <summary>
        /// May be raised off the UI thread, so the work is posted through BeginInvoke before any
        /// control is touched.
        /// </summary>
        void ModBus_SearchCompleteHandler( string portName)
        {
            BeginInvoke((MethodInvoker)(() =>
                {
                    // A null port name clears the box instead of leaving the previous entry.
                    if( portName != null )
                        textBoxPort1.Text = portName;
                    else
                        textBoxPort1.Text = "";
                    pictureBoxDFB.Image = K200DFBForm.MainForm.ModBus.foundDFB1 ? Properties.Resources.check : Properties.Resources.uncheck;
                    pictureBox1.Image = K200DFBForm.MainForm.ModBus.foundDFB2 ? Properties.Resources.check : Properties.Resources.uncheck;
                    pictureBoxTemp.Image = K200DFBForm.MainForm.ModBus.foundT ? Properties.Resources.check : Properties.Resources.uncheck;
                    pictureBoxRH.Image = K200DFBForm.MainForm.ModBus.foundRH ? Properties.Resources.check : Properties.Resources.uncheck;
                }));
        }

        
        /// <summary>
        /// This writes false whenever this button's checked state changes, whether it is being
        /// checked or unchecked.
        /// </summary>
        private void radioButtonUseDegF_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.UseDegC = false;
        }

        /// <summary>
        /// This writes true whenever this button's checked state changes, whether it is being
        /// checked or unchecked.
        /// </summary>
        private void radioButtonUseDegC_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.UseDegC = true;
        }

        private void DeviceSetupDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without this, a later search would still call into this form and post work to a
            // window that no longer exists.
            K200DFBForm.MainForm.ModBus.SearchCompleteHandler -= onCompleteHandler;
        }
    }
}
