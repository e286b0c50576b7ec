/*
 * A dialog that lists probes by name, shows the chosen probe's instructions and photo, and lets
 * the user pick one or manage user-defined probes. The caller sets ProbeList, and optionally
 * SelectedProbe, before showing it; the Load handler fills the list box and reselects the probe
 * whose name matches. Picking an entry updates SelectedProbe, the instructions, the photo and the
 * Edit and Delete buttons. Double-click or Select closes the dialog with OK. Create, Edit and
 * Delete change K200DFBForm.ExperimentDB.UserProbes, save and reload the probes, take the reloaded
 * Probes list and rerun the Load handler to refill the list box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace K2000DFB
{
    internal class DFBProbeDlg : Form
    {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose passes over it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The button styling must come after InitializeComponent, because that is where the
        /// buttons are created.
        /// </summary>
        internal DFBProbeDlg()
        {
            InitializeComponent();
            buttonDFBSelect.FlatStyle = FlatStyle.Flat;
            buttonDFBSelect.FlatAppearance.BorderSize = 0;
            buttonProbeEdit.FlatStyle = FlatStyle.Flat;
            buttonProbeEdit.FlatAppearance.BorderSize = 0;
            buttonDeleteUserProbe.FlatStyle = FlatStyle.Flat;
            buttonDeleteUserProbe.FlatAppearance.BorderSize = 0;
            buttonProbeNew.FlatStyle = FlatStyle.Flat;
            buttonProbeNew.FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// List box positions line up with indexes into this list, and the selection handlers rely
        /// on that.
        /// </summary>
        internal List<DFBProbe> ProbeList
        {
            get;
            set;
        }

        /// <summary>
        /// The caller may set this to preselect a probe; the match is made by Name, not by
        /// reference.
        /// </summary>
        internal DFBProbe SelectedProbe
        {
            get;
            set;
        }


        /// <summary>
        /// display the list of available probes.  select whichever one the user clicks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DFBProbeDlg_Load(object sender, EventArgs e)
        {
            // With no list, the method returns early, leaving the list box empty and the title
            // unchanged.
            if (ProbeList == null)
            {
                return;
            }

            int selectedIndex = -1;
            int index = 0;

            listBox1.BeginUpdate();
            listBox1.Items.Clear();
            foreach (DFBProbe loopProbe in ProbeList)
            {
                string sProbe = loopProbe.Name;
                listBox1.Items.Add(sProbe);
                // If several probes share the name, the last one wins: for names A, B, A with A
                // selected, selectedIndex ends as 2. With no match it stays at -1 and nothing is
                // selected.
                if ((SelectedProbe != null) && (SelectedProbe.Name == sProbe))
                {
                    selectedIndex = index;
                }
                index++;
            }
            // Clear left the index at -1, so setting a non-negative index raises
            // SelectedIndexChanged, which refreshes the instructions, photo and buttons.
            listBox1.SelectedIndex = selectedIndex;
            listBox1.EndUpdate();

            // The title follows the main form's enableREFText flag.
            if (K200DFBForm.MainForm.enableREFText)
            {
                this.Text = "Ref Probe Setup";
            }
            else
            {
                this.Text = "DFB Probe Setup";
            }
        }

        /// <summary>
        /// user selected a different probe.  Update the instructions, photo and edit buttons
        /// and the selected probe record so the user can see what is available and select.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox lb = sender as ListBox;
            if (lb == null)
            {
                return;
            }
            // This guard also covers the -1 index seen while the list box is cleared or refilled.
            if ((lb.SelectedIndex < 0) || (lb.SelectedIndex >= ProbeList.Count))
            {
                return;
            }
            DFBProbe selectedProbe = ProbeList[lb.SelectedIndex];
            this.SelectedProbe = selectedProbe;
            textBoxInstructions.Text = selectedProbe.Instructions;
            string imagePath = selectedProbe.Photo;
            // Only user probes can be edited or deleted; built-in probes can only be viewed and
            // selected.
            buttonProbeEdit.Enabled = selectedProbe.User;
            buttonDeleteUserProbe.Enabled = selectedProbe.User;

            // load the image now that we have the path.
            try
            {
                // A missing photo file leaves the previous picture on screen.
                if (File.Exists(imagePath))
                {
                    // The previous photo is disposed, which releases its file.
                    Image previous = pictureBox1.Image;
                    // A file that cannot be read as an image raises one of the exceptions caught
                    // below, and the old picture stays.
                    pictureBox1.Image = Image.FromFile(imagePath);
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                }
            }
            catch (System.IO.FileNotFoundException)
            { // ignore this error
            }
            catch (System.ArgumentException)
            { // ignore this error
            }
            catch (System.OutOfMemoryException)
            { // ignore this error
            }
        }

        /// <summary>
        /// Edit the selected user probe.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonProbeEdit_Click(object sender, EventArgs e)
        {
            ListBox lb = listBox1;
            if (lb == null)
            {
                return;
            }
            if ((lb.SelectedIndex < 0) || (lb.SelectedIndex >= ProbeList.Count))
            {
                return;
            }
            // The editor gets the probe shown at the list box position.
            using (DFBProbeEdit dlg = new DFBProbeEdit(ProbeList[lb.SelectedIndex]))
            {
                // The probe's own Index, not its list box position, picks the UserProbes slot to
                // overwrite.
                int index = ProbeList[lb.SelectedIndex].Index;
                // Changes are kept only when the editor returns OK and reports Valid.
                if ((dlg.ShowDialog(this) == DialogResult.OK) && dlg.Valid)
                {
                    // replace the user probe at its index, then save and reload the list.
                    K200DFBForm.ExperimentDB.UserProbes[index] = dlg.toProbe(K200DFBForm.ExperimentDB.userProbeXMLDoc);
                    // Saving before reloading makes Probes reflect the change. SelectedProbe still
                    // points to the old object, so the refill reselects it by name.
                    K200DFBForm.ExperimentDB.saveProbes();
                    K200DFBForm.ExperimentDB.loadProbes();
                    ProbeList = K200DFBForm.ExperimentDB.Probes;
                    DFBProbeDlg_Load(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Add new user defined probe.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonProbeNew_Click(object sender, EventArgs e)
        {
            // A blank probe starts the editor; on success the result is appended to the end of
            // UserProbes.
            using (DFBProbeEdit dlg = new DFBProbeEdit(new DFBProbe()))
            {
                if ((dlg.ShowDialog(this) == DialogResult.OK) && dlg.Valid)
                {
                    K200DFBForm.ExperimentDB.UserProbes.Add(dlg.toProbe(K200DFBForm.ExperimentDB.userProbeXMLDoc));
                    K200DFBForm.ExperimentDB.saveProbes();
                    K200DFBForm.ExperimentDB.loadProbes();
                    ProbeList = K200DFBForm.ExperimentDB.Probes;
                    DFBProbeDlg_Load(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// quick way to select a probe is to doubleclick it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            ListBox lb = sender as ListBox;
            if (lb == null)
            {
                return;
            }
            if ((lb.SelectedIndex < 0) || (lb.SelectedIndex >= ProbeList.Count))
            {
                return;
            }
            DFBProbe selectedProbe = ProbeList[lb.SelectedIndex];
            this.SelectedProbe = selectedProbe;
            // Returning OK tells the caller that showed this dialog to read SelectedProbe.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// remove a user defined probe from the database on the disk.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteUserProbe_Click(object sender, EventArgs e)
        {
            // Only a selected user probe can be deleted; built-in probes are left alone.
            if ((SelectedProbe == null) || !SelectedProbe.User)
            {
                return;
            }
            // The removal uses the probe's Index, as Edit does, not the list box position.
            K200DFBForm.ExperimentDB.UserProbes.RemoveAt(SelectedProbe.Index);
            // Nothing is selected after a delete, so Delete and Select cannot act on the removed
            // probe again.
            SelectedProbe = null;
            K200DFBForm.ExperimentDB.saveProbes();
            K200DFBForm.ExperimentDB.loadProbes();
            ProbeList = K200DFBForm.ExperimentDB.Probes;
            DFBProbeDlg_Load(this, EventArgs.Empty);
        }

        /// <summary>
        /// off to components to free all resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases container components, then lets the base Form dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Load handler is attached first, so showing the form fills the list. The Select
        /// button's DialogResult of OK closes the dialog without a click handler.
        /// </summary>
        private void InitializeComponent()
        {
            //
            //DFBProbeDlg
            //	
            Load += DFBProbeDlg_Load;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DFBProbeDlg));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonDeleteUserProbe = new System.Windows.Forms.Button();
            this.buttonProbeNew = new System.Windows.Forms.Button();
            this.buttonProbeEdit = new System.Windows.Forms.Button();
            this.buttonDFBSelect = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxInstructions = new System.Windows.Forms.TextBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            //
            //groupBox1
            //
            this.groupBox1.Controls.Add(this.buttonDeleteUserProbe);
            this.groupBox1.Controls.Add(this.buttonProbeNew);
            this.groupBox1.Controls.Add(this.buttonProbeEdit);
            this.groupBox1.Controls.Add(this.buttonDFBSelect);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(796, 646);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Available Probes";
            //
            //buttonDeleteUserProbe
            //
            this.buttonDeleteUserProbe.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonDeleteUserProbe.ForeColor = Color.Black;
            this.buttonDeleteUserProbe.Location = new System.Drawing.Point(266, 354);
            this.buttonDeleteUserProbe.Name = "buttonDeleteUserProbe";
            this.buttonDeleteUserProbe.Size = new System.Drawing.Size(54, 23);
            this.buttonDeleteUserProbe.TabIndex = 12;
            this.buttonDeleteUserProbe.Text = "Delete";
            this.buttonDeleteUserProbe.UseVisualStyleBackColor = false;
            this.buttonDeleteUserProbe.Click += new System.EventHandler(this.buttonDeleteUserProbe_Click);
            //
            //buttonProbeNew
            //
            this.buttonProbeNew.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonProbeNew.ForeColor = Color.Black;
            this.buttonProbeNew.Location = new System.Drawing.Point(326, 354);
            this.buttonProbeNew.Name = "buttonProbeNew";
            this.buttonProbeNew.Size = new System.Drawing.Size(57, 23);
            this.buttonProbeNew.TabIndex = 11;
            this.buttonProbeNew.Text = "Create";
            this.buttonProbeNew.UseVisualStyleBackColor = false;
            this.buttonProbeNew.Click += new System.EventHandler(this.buttonProbeNew_Click);
            //
            //buttonProbeEdit
            //
            this.buttonProbeEdit.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonProbeEdit.ForeColor = Color.Black;
            this.buttonProbeEdit.Location = new System.Drawing.Point(213, 354);
            this.buttonProbeEdit.Name = "buttonProbeEdit";
            this.buttonProbeEdit.Size = new System.Drawing.Size(47, 23);
            this.buttonProbeEdit.TabIndex = 10;
            this.buttonProbeEdit.Text = "Edit";
            this.buttonProbeEdit.UseVisualStyleBackColor = false;
            this.buttonProbeEdit.Click += new System.EventHandler(this.buttonProbeEdit_Click);
            //
            //buttonDFBSelect
            //
            this.buttonDFBSelect.BackColor = Color.FromArgb(71, 198, 144);
            this.buttonDFBSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonDFBSelect.ForeColor = Color.Black;
            this.buttonDFBSelect.Location = new System.Drawing.Point(16, 354);
            this.buttonDFBSelect.Name = "buttonDFBSelect";
            this.buttonDFBSelect.Size = new System.Drawing.Size(75, 23);
            this.buttonDFBSelect.TabIndex = 1;
            this.buttonDFBSelect.Text = "Select";
            this.buttonDFBSelect.UseVisualStyleBackColor = false;
            //
            //groupBox3
            //
            this.groupBox3.Controls.Add(this.pictureBox1);
            this.groupBox3.Location = new System.Drawing.Point(410, 13);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(380, 367);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            //
            //pictureBox1
            //
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 14);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(364, 347);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            //
            //groupBox2
            //
            this.groupBox2.Controls.Add(this.textBoxInstructions);
            this.groupBox2.Location = new System.Drawing.Point(6, 392);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(784, 248);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Instructions";
            //
            //textBoxInstructions
            //
            this.textBoxInstructions.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.textBoxInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxInstructions.Location = new System.Drawing.Point(7, 19);
            this.textBoxInstructions.Multiline = true;
            this.textBoxInstructions.Name = "textBoxInstructions";
            this.textBoxInstructions.ReadOnly = true;
            this.textBoxInstructions.Size = new System.Drawing.Size(756, 223);
            this.textBoxInstructions.TabIndex = 0;
            //
            //listBox1
            //
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(16, 19);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(367, 329);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            //
            //this
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 670);
            this.Controls.Add(this.groupBox1);
            this.Name = "DFBProbeDlg";
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// These controls are created and placed in InitializeComponent; the handlers above read
        /// and update them.
        /// </summary>
        private GroupBox groupBox1;
        private Button buttonDFBSelect;
        private ListBox listBox1;
        private GroupBox groupBox3;
        private GroupBox groupBox2;
        private PictureBox pictureBox1;
        private TextBox textBoxInstructions;
        private Button buttonProbeNew;
        private Button buttonProbeEdit;
        private Button buttonDeleteUserProbe;
}
}
