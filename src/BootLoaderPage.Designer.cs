namespace TelsaRia
{
    partial class BootLoaderPage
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
            this.groupBoxBootLoaderProgram = new System.Windows.Forms.GroupBox();
            this.ckBoxP1Cmd = new System.Windows.Forms.CheckBox();
            this.ckBox55 = new System.Windows.Forms.CheckBox();
            this.radioButtonFuelLevelSensor = new System.Windows.Forms.RadioButton();
            this.radioButtonPortableConfigurator = new System.Windows.Forms.RadioButton();
            this.progressBar = new TelsaRia.BasicProgressBar();
            this.txBoxWarning = new System.Windows.Forms.TextBox();
            this.txBoxFirmwareFilePath = new System.Windows.Forms.TextBox();
            this.comBoxComPort = new System.Windows.Forms.ComboBox();
            this.btnProgram = new System.Windows.Forms.Button();
            this.btnBrowserFile = new System.Windows.Forms.Button();
            this.comBoxBaudRate = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBoxBootLoaderProgram.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 91);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(151, 15);
            this.label1.TabIndex = 22;
            this.label1.Text = "Firmware File Path";
            // 
            // groupBoxBootLoaderProgram
            // 
            this.groupBoxBootLoaderProgram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxBootLoaderProgram.Controls.Add(this.ckBoxP1Cmd);
            this.groupBoxBootLoaderProgram.Controls.Add(this.ckBox55);
            this.groupBoxBootLoaderProgram.Controls.Add(this.radioButtonFuelLevelSensor);
            this.groupBoxBootLoaderProgram.Controls.Add(this.radioButtonPortableConfigurator);
            this.groupBoxBootLoaderProgram.Controls.Add(this.progressBar);
            this.groupBoxBootLoaderProgram.Controls.Add(this.txBoxWarning);
            this.groupBoxBootLoaderProgram.Controls.Add(this.txBoxFirmwareFilePath);
            this.groupBoxBootLoaderProgram.Controls.Add(this.comBoxComPort);
            this.groupBoxBootLoaderProgram.Controls.Add(this.btnProgram);
            this.groupBoxBootLoaderProgram.Controls.Add(this.btnBrowserFile);
            this.groupBoxBootLoaderProgram.Controls.Add(this.label1);
            this.groupBoxBootLoaderProgram.Controls.Add(this.comBoxBaudRate);
            this.groupBoxBootLoaderProgram.Controls.Add(this.label10);
            this.groupBoxBootLoaderProgram.Controls.Add(this.label9);
            this.groupBoxBootLoaderProgram.Location = new System.Drawing.Point(17, 46);
            this.groupBoxBootLoaderProgram.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxBootLoaderProgram.Name = "groupBoxBootLoaderProgram";
            this.groupBoxBootLoaderProgram.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxBootLoaderProgram.Size = new System.Drawing.Size(861, 335);
            this.groupBoxBootLoaderProgram.TabIndex = 23;
            this.groupBoxBootLoaderProgram.TabStop = false;
            this.groupBoxBootLoaderProgram.Text = "Update Firmware";
            this.groupBoxBootLoaderProgram.Enter += new System.EventHandler(this.groupBoxBootLoaderProgram_Enter);
            // 
            // ckBoxP1Cmd
            // 
            this.ckBoxP1Cmd.AutoSize = true;
            this.ckBoxP1Cmd.Location = new System.Drawing.Point(697, 169);
            this.ckBoxP1Cmd.Margin = new System.Windows.Forms.Padding(4);
            this.ckBoxP1Cmd.Name = "ckBoxP1Cmd";
            this.ckBoxP1Cmd.Size = new System.Drawing.Size(45, 19);
            this.ckBoxP1Cmd.TabIndex = 24;
            this.ckBoxP1Cmd.Text = "P1";
            this.ckBoxP1Cmd.UseVisualStyleBackColor = true;
            // 
            // ckBox55
            // 
            this.ckBox55.AutoSize = true;
            this.ckBox55.Location = new System.Drawing.Point(561, 168);
            this.ckBox55.Margin = new System.Windows.Forms.Padding(4);
            this.ckBox55.Name = "ckBox55";
            this.ckBox55.Size = new System.Drawing.Size(125, 19);
            this.ckBox55.TabIndex = 24;
            this.ckBox55.Text = "Old Firmware";
            this.ckBox55.UseVisualStyleBackColor = true;
            // 
            // radioButtonFuelLevelSensor
            // 
            this.radioButtonFuelLevelSensor.AutoSize = true;
            this.radioButtonFuelLevelSensor.Checked = true;
            this.radioButtonFuelLevelSensor.Location = new System.Drawing.Point(180, 168);
            this.radioButtonFuelLevelSensor.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonFuelLevelSensor.Name = "radioButtonFuelLevelSensor";
            this.radioButtonFuelLevelSensor.Size = new System.Drawing.Size(164, 19);
            this.radioButtonFuelLevelSensor.TabIndex = 4;
            this.radioButtonFuelLevelSensor.TabStop = true;
            this.radioButtonFuelLevelSensor.Text = "Fuel Level Sensor";
            this.radioButtonFuelLevelSensor.UseVisualStyleBackColor = true;
            // 
            // radioButtonPortableConfigurator
            // 
            this.radioButtonPortableConfigurator.AutoSize = true;
            this.radioButtonPortableConfigurator.Location = new System.Drawing.Point(355, 168);
            this.radioButtonPortableConfigurator.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonPortableConfigurator.Name = "radioButtonPortableConfigurator";
            this.radioButtonPortableConfigurator.Size = new System.Drawing.Size(196, 19);
            this.radioButtonPortableConfigurator.TabIndex = 3;
            this.radioButtonPortableConfigurator.Text = "Portable Configurator";
            this.radioButtonPortableConfigurator.UseVisualStyleBackColor = true;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar.Font = new System.Drawing.Font("Consolas", 18F);
            this.progressBar.ForeColor = System.Drawing.Color.LightGreen;
            this.progressBar.Location = new System.Drawing.Point(180, 194);
            this.progressBar.Margin = new System.Windows.Forms.Padding(4);
            this.progressBar.Name = "progressBar";
            this.progressBar.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.progressBar.Size = new System.Drawing.Size(555, 50);
            this.progressBar.TabIndex = 23;
            this.progressBar.TextStyle = TelsaRia.BasicProgressBar.TextStyleType.Percentage;
            this.progressBar.Value = 60;
            // 
            // txBoxWarning
            // 
            this.txBoxWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txBoxWarning.Location = new System.Drawing.Point(180, 259);
            this.txBoxWarning.Margin = new System.Windows.Forms.Padding(4);
            this.txBoxWarning.Multiline = true;
            this.txBoxWarning.Name = "txBoxWarning";
            this.txBoxWarning.ReadOnly = true;
            this.txBoxWarning.Size = new System.Drawing.Size(553, 68);
            this.txBoxWarning.TabIndex = 5;
            this.txBoxWarning.Text = "Warning!\r\nDo not interrupt power supply of the sensor while the loading process i" +
    "s in progress.";
            // 
            // txBoxFirmwareFilePath
            // 
            this.txBoxFirmwareFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txBoxFirmwareFilePath.Location = new System.Drawing.Point(180, 91);
            this.txBoxFirmwareFilePath.Margin = new System.Windows.Forms.Padding(4);
            this.txBoxFirmwareFilePath.Multiline = true;
            this.txBoxFirmwareFilePath.Name = "txBoxFirmwareFilePath";
            this.txBoxFirmwareFilePath.ReadOnly = true;
            this.txBoxFirmwareFilePath.Size = new System.Drawing.Size(553, 65);
            this.txBoxFirmwareFilePath.TabIndex = 2;
            // 
            // comBoxComPort
            // 
            this.comBoxComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxComPort.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comBoxComPort.FormattingEnabled = true;
            this.comBoxComPort.Location = new System.Drawing.Point(180, 36);
            this.comBoxComPort.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.comBoxComPort.Name = "comBoxComPort";
            this.comBoxComPort.Size = new System.Drawing.Size(129, 25);
            this.comBoxComPort.TabIndex = 0;
            // 
            // btnProgram
            // 
            this.btnProgram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProgram.BackColor = System.Drawing.SystemColors.Control;
            this.btnProgram.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnProgram.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnProgram.Location = new System.Drawing.Point(744, 194);
            this.btnProgram.Margin = new System.Windows.Forms.Padding(5);
            this.btnProgram.Name = "btnProgram";
            this.btnProgram.Size = new System.Drawing.Size(111, 50);
            this.btnProgram.TabIndex = 4;
            this.btnProgram.Text = "Program";
            this.btnProgram.UseVisualStyleBackColor = false;
            this.btnProgram.Click += new System.EventHandler(this.btnProgram_Click);
            // 
            // btnBrowserFile
            // 
            this.btnBrowserFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowserFile.BackColor = System.Drawing.SystemColors.Control;
            this.btnBrowserFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBrowserFile.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBrowserFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBrowserFile.Location = new System.Drawing.Point(744, 91);
            this.btnBrowserFile.Margin = new System.Windows.Forms.Padding(5);
            this.btnBrowserFile.Name = "btnBrowserFile";
            this.btnBrowserFile.Size = new System.Drawing.Size(111, 66);
            this.btnBrowserFile.TabIndex = 3;
            this.btnBrowserFile.Text = "Browser ...";
            this.btnBrowserFile.UseVisualStyleBackColor = false;
            this.btnBrowserFile.Click += new System.EventHandler(this.btnBrowserFile_Click);
            // 
            // comBoxBaudRate
            // 
            this.comBoxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxBaudRate.FormattingEnabled = true;
            this.comBoxBaudRate.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "14400",
            "19200",
            "38400",
            "56000",
            "57600",
            "115200"});
            this.comBoxBaudRate.Location = new System.Drawing.Point(460, 38);
            this.comBoxBaudRate.Margin = new System.Windows.Forms.Padding(4);
            this.comBoxBaudRate.Name = "comBoxBaudRate";
            this.comBoxBaudRate.Size = new System.Drawing.Size(100, 23);
            this.comBoxBaudRate.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(369, 42);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 15);
            this.label10.TabIndex = 18;
            this.label10.Text = "Baud Rate";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 42);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 15);
            this.label9.TabIndex = 18;
            this.label9.Text = "COM Port";
            // 
            // BootLoaderPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(895, 396);
            this.Controls.Add(this.groupBoxBootLoaderProgram);
            this.IsOnPaint = true;
            this.IsOnResize = true;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximizeBox = false;
            this.Name = "BootLoaderPage";
            this.Text = "Boot Loader";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BootLoaderPage_FormClosed);
            this.Load += new System.EventHandler(this.BootLoaderPage_Load);
            this.groupBoxBootLoaderProgram.ResumeLayout(false);
            this.groupBoxBootLoaderProgram.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.GroupBox groupBoxBootLoaderProgram;
        private System.Windows.Forms.TextBox txBoxFirmwareFilePath;
        private System.Windows.Forms.ComboBox comBoxComPort;
        private System.Windows.Forms.Button btnProgram;
        private System.Windows.Forms.Button btnBrowserFile;
        private System.Windows.Forms.ComboBox comBoxBaudRate;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txBoxWarning;
        private BasicProgressBar progressBar;
        private System.Windows.Forms.RadioButton radioButtonFuelLevelSensor;
        private System.Windows.Forms.RadioButton radioButtonPortableConfigurator;
        private System.Windows.Forms.CheckBox ckBox55;
        private System.Windows.Forms.CheckBox ckBoxP1Cmd;
    }
}
