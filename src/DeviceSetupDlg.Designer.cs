namespace K2000DFB
{
    partial class DeviceSetupDlg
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
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxDFBAddress2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBoxDFB = new System.Windows.Forms.PictureBox();
            this.pictureBoxTemp = new System.Windows.Forms.PictureBox();
            this.textBoxDFBAddress1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxWatlowTempAddress = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxWatlowRHAddress = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxDFBRHRegister = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxDFBTempRegister = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxTempGetRegister = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxHumidtyGetRegister = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxTemperatureSetRegister = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxRHSetRegister = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonSearchComm = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBoxPort1 = new System.Windows.Forms.TextBox();
            this.buttonSetupDone = new System.Windows.Forms.Button();
            this.buttonSetupCancel = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioButtonUseDegC = new System.Windows.Forms.RadioButton();
            this.radioButtonUseDegF = new System.Windows.Forms.RadioButton();
            this.pictureBoxRH = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDFB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTemp)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRH)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Port Name";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.textBoxDFBAddress2);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.pictureBoxDFB);
            this.groupBox1.Controls.Add(this.pictureBoxTemp);
            this.groupBox1.Controls.Add(this.textBoxDFBAddress1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textBoxWatlowTempAddress);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBoxWatlowRHAddress);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(16, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(238, 183);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ModBus Addresses";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(145, 135);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(33, 33);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // textBoxDFBAddress2
            // 
            this.textBoxDFBAddress2.Location = new System.Drawing.Point(83, 139);
            this.textBoxDFBAddress2.Name = "textBoxDFBAddress2";
            this.textBoxDFBAddress2.Size = new System.Drawing.Size(38, 20);
            this.textBoxDFBAddress2.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 142);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "DFB #2";
            // 
            // pictureBoxDFB
            // 
            this.pictureBoxDFB.Location = new System.Drawing.Point(145, 94);
            this.pictureBoxDFB.Name = "pictureBoxDFB";
            this.pictureBoxDFB.Size = new System.Drawing.Size(33, 33);
            this.pictureBoxDFB.TabIndex = 7;
            this.pictureBoxDFB.TabStop = false;
            // 
            // pictureBoxTemp
            // 
            this.pictureBoxTemp.Location = new System.Drawing.Point(145, 55);
            this.pictureBoxTemp.Name = "pictureBoxTemp";
            this.pictureBoxTemp.Size = new System.Drawing.Size(33, 33);
            this.pictureBoxTemp.TabIndex = 6;
            this.pictureBoxTemp.TabStop = false;
            // 
            // textBoxDFBAddress1
            // 
            this.textBoxDFBAddress1.Location = new System.Drawing.Point(83, 98);
            this.textBoxDFBAddress1.Name = "textBoxDFBAddress1";
            this.textBoxDFBAddress1.Size = new System.Drawing.Size(38, 20);
            this.textBoxDFBAddress1.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 101);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "DFB #1";
            // 
            // textBoxWatlowTempAddress
            // 
            this.textBoxWatlowTempAddress.Location = new System.Drawing.Point(83, 60);
            this.textBoxWatlowTempAddress.Name = "textBoxWatlowTempAddress";
            this.textBoxWatlowTempAddress.Size = new System.Drawing.Size(38, 20);
            this.textBoxWatlowTempAddress.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Temp Control";
            // 
            // textBoxWatlowRHAddress
            // 
            this.textBoxWatlowRHAddress.Location = new System.Drawing.Point(83, 23);
            this.textBoxWatlowRHAddress.Name = "textBoxWatlowRHAddress";
            this.textBoxWatlowRHAddress.Size = new System.Drawing.Size(38, 20);
            this.textBoxWatlowRHAddress.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "RH Control";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxDFBRHRegister);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.textBoxDFBTempRegister);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.textBoxTempGetRegister);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.textBoxHumidtyGetRegister);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.textBoxTemperatureSetRegister);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.textBoxRHSetRegister);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(260, 15);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(234, 210);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Modbus Register Locations";
            // 
            // textBoxDFBRHRegister
            // 
            this.textBoxDFBRHRegister.AcceptsReturn = true;
            this.textBoxDFBRHRegister.Location = new System.Drawing.Point(120, 163);
            this.textBoxDFBRHRegister.Name = "textBoxDFBRHRegister";
            this.textBoxDFBRHRegister.Size = new System.Drawing.Size(61, 20);
            this.textBoxDFBRHRegister.TabIndex = 11;
            this.textBoxDFBRHRegister.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 166);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(47, 13);
            this.label11.TabIndex = 10;
            this.label11.Text = "DFB RH";
            this.label11.Visible = false;
            // 
            // textBoxDFBTempRegister
            // 
            this.textBoxDFBTempRegister.AcceptsReturn = true;
            this.textBoxDFBTempRegister.Location = new System.Drawing.Point(120, 136);
            this.textBoxDFBTempRegister.Name = "textBoxDFBTempRegister";
            this.textBoxDFBTempRegister.Size = new System.Drawing.Size(61, 20);
            this.textBoxDFBTempRegister.TabIndex = 9;
            this.textBoxDFBTempRegister.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 139);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 13);
            this.label10.TabIndex = 8;
            this.label10.Text = "DFB Temp";
            this.label10.Visible = false;
            // 
            // textBoxTempGetRegister
            // 
            this.textBoxTempGetRegister.Location = new System.Drawing.Point(120, 106);
            this.textBoxTempGetRegister.Name = "textBoxTempGetRegister";
            this.textBoxTempGetRegister.Size = new System.Drawing.Size(61, 20);
            this.textBoxTempGetRegister.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 109);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(87, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Temperature Get";
            // 
            // textBoxHumidtyGetRegister
            // 
            this.textBoxHumidtyGetRegister.Location = new System.Drawing.Point(120, 80);
            this.textBoxHumidtyGetRegister.Name = "textBoxHumidtyGetRegister";
            this.textBoxHumidtyGetRegister.Size = new System.Drawing.Size(61, 20);
            this.textBoxHumidtyGetRegister.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 83);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "Humidity Get";
            // 
            // textBoxTemperatureSetRegister
            // 
            this.textBoxTemperatureSetRegister.Location = new System.Drawing.Point(120, 50);
            this.textBoxTemperatureSetRegister.Name = "textBoxTemperatureSetRegister";
            this.textBoxTemperatureSetRegister.Size = new System.Drawing.Size(61, 20);
            this.textBoxTemperatureSetRegister.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(86, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Temperature Set";
            // 
            // textBoxRHSetRegister
            // 
            this.textBoxRHSetRegister.Location = new System.Drawing.Point(120, 20);
            this.textBoxRHSetRegister.Name = "textBoxRHSetRegister";
            this.textBoxRHSetRegister.Size = new System.Drawing.Size(61, 20);
            this.textBoxRHSetRegister.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Humidity Set";
            // 
            // buttonSearchComm
            // 
            this.buttonSearchComm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonSearchComm.ForeColor = System.Drawing.Color.Black;
            this.buttonSearchComm.Location = new System.Drawing.Point(40, 50);
            this.buttonSearchComm.Name = "buttonSearchComm";
            this.buttonSearchComm.Size = new System.Drawing.Size(110, 41);
            this.buttonSearchComm.TabIndex = 5;
            this.buttonSearchComm.Text = "Auto Configure";
            this.buttonSearchComm.UseVisualStyleBackColor = false;
            this.buttonSearchComm.Click += new System.EventHandler(this.buttonSearchComm_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBoxPort1);
            this.groupBox3.Controls.Add(this.buttonSearchComm);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(16, 209);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(200, 109);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Comm Port";
            // 
            // textBoxPort1
            // 
            this.textBoxPort1.Location = new System.Drawing.Point(83, 19);
            this.textBoxPort1.Name = "textBoxPort1";
            this.textBoxPort1.Size = new System.Drawing.Size(67, 20);
            this.textBoxPort1.TabIndex = 6;
            // 
            // buttonSetupDone
            // 
            this.buttonSetupDone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonSetupDone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonSetupDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSetupDone.ForeColor = System.Drawing.Color.Black;
            this.buttonSetupDone.Location = new System.Drawing.Point(515, 15);
            this.buttonSetupDone.Name = "buttonSetupDone";
            this.buttonSetupDone.Size = new System.Drawing.Size(75, 23);
            this.buttonSetupDone.TabIndex = 7;
            this.buttonSetupDone.Text = "Save";
            this.buttonSetupDone.UseVisualStyleBackColor = false;
            this.buttonSetupDone.Click += new System.EventHandler(this.buttonSetupDone_Click);
            // 
            // buttonSetupCancel
            // 
            this.buttonSetupCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.buttonSetupCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSetupCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonSetupCancel.Location = new System.Drawing.Point(515, 44);
            this.buttonSetupCancel.Name = "buttonSetupCancel";
            this.buttonSetupCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonSetupCancel.TabIndex = 8;
            this.buttonSetupCancel.Text = "Cancel";
            this.buttonSetupCancel.UseVisualStyleBackColor = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioButtonUseDegC);
            this.groupBox4.Controls.Add(this.radioButtonUseDegF);
            this.groupBox4.Location = new System.Drawing.Point(260, 231);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(142, 72);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Temperature Units";
            // 
            // radioButtonUseDegC
            // 
            this.radioButtonUseDegC.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonUseDegC.AutoSize = true;
            this.radioButtonUseDegC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.radioButtonUseDegC.ForeColor = System.Drawing.Color.Black;
            this.radioButtonUseDegC.Location = new System.Drawing.Point(74, 28);
            this.radioButtonUseDegC.Name = "radioButtonUseDegC";
            this.radioButtonUseDegC.Size = new System.Drawing.Size(28, 23);
            this.radioButtonUseDegC.TabIndex = 1;
            this.radioButtonUseDegC.TabStop = true;
            this.radioButtonUseDegC.Text = "°C";
            this.radioButtonUseDegC.UseVisualStyleBackColor = false;
            this.radioButtonUseDegC.CheckedChanged += new System.EventHandler(this.radioButtonUseDegC_CheckedChanged);
            // 
            // radioButtonUseDegF
            // 
            this.radioButtonUseDegF.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonUseDegF.AutoSize = true;
            this.radioButtonUseDegF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(198)))), ((int)(((byte)(144)))));
            this.radioButtonUseDegF.ForeColor = System.Drawing.Color.Black;
            this.radioButtonUseDegF.Location = new System.Drawing.Point(19, 28);
            this.radioButtonUseDegF.Name = "radioButtonUseDegF";
            this.radioButtonUseDegF.Size = new System.Drawing.Size(27, 23);
            this.radioButtonUseDegF.TabIndex = 0;
            this.radioButtonUseDegF.TabStop = true;
            this.radioButtonUseDegF.Text = "°F";
            this.radioButtonUseDegF.UseVisualStyleBackColor = false;
            this.radioButtonUseDegF.CheckedChanged += new System.EventHandler(this.radioButtonUseDegF_CheckedChanged);
            // 
            // pictureBoxRH
            // 
            this.pictureBoxRH.Location = new System.Drawing.Point(161, 28);
            this.pictureBoxRH.Name = "pictureBoxRH";
            this.pictureBoxRH.Size = new System.Drawing.Size(33, 33);
            this.pictureBoxRH.TabIndex = 6;
            this.pictureBoxRH.TabStop = false;
            // 
            // DeviceSetupDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 331);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.pictureBoxRH);
            this.Controls.Add(this.buttonSetupCancel);
            this.Controls.Add(this.buttonSetupDone);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "DeviceSetupDlg";
            this.Text = "Device Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviceSetupDlg_FormClosing);
            this.Load += new System.EventHandler(this.DeviceSetupDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDFB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTemp)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRH)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxDFBAddress1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxWatlowTempAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxWatlowRHAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxRHSetRegister;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxDFBRHRegister;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxDFBTempRegister;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxTempGetRegister;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBoxHumidtyGetRegister;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxTemperatureSetRegister;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button buttonSearchComm;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button buttonSetupDone;
        private System.Windows.Forms.Button buttonSetupCancel;
        private System.Windows.Forms.PictureBox pictureBoxRH;
        private System.Windows.Forms.PictureBox pictureBoxDFB;
        private System.Windows.Forms.PictureBox pictureBoxTemp;
        private System.Windows.Forms.TextBox textBoxPort1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton radioButtonUseDegC;
        private System.Windows.Forms.RadioButton radioButtonUseDegF;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox textBoxDFBAddress2;
        private System.Windows.Forms.Label label5;
    }
}
