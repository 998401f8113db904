/*
 * A WinForms start form that lets the user pick a serial port, opens it, and confirms a device
 * answers before handing the open port to MainPage. Start fills the port list and launches a
 * polling thread. The Connection button opens the port, arms a deadline and sets the shared Setup
 * status to Login. The thread then asks for the working mode and the address until a valid address
 * arrives or the deadline passes. The UI thread and the poller share setup.WriteStatus,
 * IsThreadRunning and serialPortProtocol, and the poller reaches controls only through InvokeGui.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using TelsaRia.Class.TalveRa.FuelLevelSensor;
using TelsaRia.Class.TalveRa;

namespace TelsaRia
{
    public class LoginPage : BackgroundPage
    {
        Thread threadReceiveMessageToSerialPort;
        /// <summary>
        /// One protocol object serves the whole form: the poller, the radio-button handlers and,
        /// after login, MainPage and ChangeModel all receive this same instance.
        /// </summary>
        SerialPortProtocol serialPortProtocol = new SerialPortProtocol(false,80);
        Setup setup;
        public LoginPage()
        {
            InitializeComponent();
        }
        private void LoginPage_Load(object sender, EventArgs e)
        {
            serialPortProtocol.isDebug = false;
            serialPortProtocol.OnErrorSerialPort += SerialPortProtocol_OnErrorSerialPort;
            serialPortProtocol.auto_change_model = false;
            IsOnResize = false;
            this.Icon = new System.Drawing.Icon(Config.GetIconPath("favicon", "ico"));
            this.Start();
        }
        public void Start()
        {
            // ToList takes a snapshot because closing a form removes it from
            // Application.OpenForms, which would break enumeration of the live collection. Forms
            // are matched by Name, so every form except this one is closed.
            foreach (Form openForm in Application.OpenForms.Cast<Form>().ToList())
            {
                if (openForm.Name != this.Name) openForm.Close();
            }
            // A new Setup is made on each call, so a status or deadline from an earlier session
            // does not carry over. It must exist before the thread starts, because the loop reads
            // setup.WriteStatus on every pass.
            setup = new Setup();
            IsThreadRunning = true;
            InitSerialPort();
            BtnMinimizeMaximizeClose[1].Enabled = false;  
            // With no serial ports found there is nothing to connect to, so the Connection button
            // is disabled.
            if (comBoxComPort.Items.Count < 1) btnOpen.Enabled = false;
            // A new Thread is foreground by default, so it keeps the process alive until
            // IsThreadRunning turns false and the loop exits.
            threadReceiveMessageToSerialPort = new Thread(ReceiveMessageToSerialPort);
            threadReceiveMessageToSerialPort.Start();
            if (serialPortProtocol.IsOpen) btnOpen.Text = "Disconnection"; else btnOpen.Text = "Connection";
            btnBootLoader.Enabled = true;
            radioBtnRS232.Enabled = true;
            radioBtnRS485.Enabled = true;
            radioBtnAuto.Enabled = true;
            // UnitType is stored as an int and cast to the nested enum in declaration order: Auto
            // = 0, RS485 = 1, RS232 = 2. Any other value matches no case and leaves every radio
            // button unchecked.
            switch ((FuelLevelSensor.Type)Properties.Settings.Default.UnitType)
            {
                case FuelLevelSensor.Type.RS232:
                    radioBtnRS232.Checked = true;
                    break;
                case FuelLevelSensor.Type.RS485:
                    radioBtnRS485.Checked = true;
                    break;
                case FuelLevelSensor.Type.Auto:
                    radioBtnAuto.Checked = true;
                    break;
            }
            // The radio buttons are shown only while auto_change_model is true; Load sets it to
            // false before calling Start.
            if (serialPortProtocol.auto_change_model)
            {
                radioBtnAuto.Visible = true;
                radioBtnRS232.Visible = true;
                radioBtnRS485.Visible = true;
            }
            else
            {
                radioBtnAuto.Visible = false;
                radioBtnRS232.Visible = false;
                radioBtnRS485.Visible = false;
            }
        }
        public class FuelLevelSensor
        {
            public enum Type
            {
                Auto,
                RS485,
                RS232
            }
        }
        /// <summary>
        /// Background poll loop. It does work only while the port is open and the status is Login,
        /// sleeps 5 ms between passes, and ends once IsThreadRunning is false.
        /// </summary>
        void ReceiveMessageToSerialPort()
        {
            // Declared outside the loop so the last detected or switched mode carries from one
            // pass to the next.
            PortableConfigurator.CurrentMode currentMode = PortableConfigurator.CurrentMode.RS232;
            while (IsThreadRunning)
            {
                try
                {
                    if (serialPortProtocol.IsOpen)
                    {
                        // Only Login and LoginSuccessfully do anything; any other status just
                        // idles through the 5 ms sleep.
                        switch (setup.WriteStatus)
                        {
                            case Setup.Status.Login:
                                SerialPortProtocol.ReceiveMessageData receive = serialPortProtocol.Read_working_mode();
                                // The mode byte is used only before the deadline, when the CRC8
                                // check passes and the reply code is 0xa1. Any other reply, and any
                                // reply past the deadline, goes to the timeout check.
                                if (setup.IsTimeOut() == false && receive.CRC8IsError() == false && receive.Code() == 0xa1)
                                {
                                    // Only "00" and "01" change the mode; any other string keeps
                                    // the value from the previous pass.
                                    switch (receive.Data(0x01))
                                    {
                                        case "00":
                                            currentMode = PortableConfigurator.CurrentMode.RS232;
                                            break;
                                        case "01":
                                            currentMode = PortableConfigurator.CurrentMode.RS485;
                                            break;
                                    }
                                    // The address request is sent only after a valid mode reply,
                                    // and its reply must carry code 0x04.
                                    receive = serialPortProtocol.Read_Address();  
                                    if (receive.CRC8IsError() == false && receive.Code() == 0x04)
                                    {
                                        string dataStr = receive.Data(1);
                                        if (string.IsNullOrEmpty(dataStr) == false)
                                        {
                                            try
                                            {
                                                // The address arrives as hex text, for example "1F"
                                                // gives 31. Text that is not hex throws, and the
                                                // catch below handles it.
                                                int address = Convert.ToInt32(dataStr, 16);
                                                // An address outside 0 to 255 causes no change, so
                                                // the next pass sends both requests again.
                                                if (address >= 0 && address <= 255)
                                                {
                                                    // The status is changed before the GUI hop, so the
                                                    // next pass reaches LoginSuccessfully and ends the
                                                    // loop rather than logging in twice.
                                                    setup.WriteStatus = Setup.Status.LoginSuccessfully;
                                                    // The detected mode is saved in UnitType. It reaches
                                                    // disk only when SaveConfig, inside the delegate,
                                                    // calls Save.
                                                    Properties.Settings.Default.UnitType = (int)currentMode;
                                                    // BeginInvoke queues the work on the UI thread and
                                                    // returns at once, so the poller does not wait for
                                                    // MainPage to open.
                                                    this.InvokeGui(delegate
                                                    {
                                                        SaveConfig();
                                                        HidePage();
                                                        MainPage mainPage = new MainPage(serialPortProtocol); 
                                                        mainPage.Icon =this.Icon;
                                                        mainPage.Text = this.Text;
                                                        mainPage.Show();
                                                    });

                                                }
                                            }
                                            catch
                                            {
                                                // A failed hex parse tries the other line mode.
                                                // change_model returns false while auto_change_model
                                                // is off, so then there is no 2500 ms pause.
                                                if (change_model(ref currentMode)) Thread.Sleep(2500);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (change_model(ref currentMode)) Thread.Sleep(2500);
                                    }
                                }
                                else
                                {
                                    // The timeout branch resets the status to Null and closes the
                                    // port, so the poller idles until the user connects again.
                                    if (setup.IsTimeOut())
                                    {
                                        setup.WriteStatus = Setup.Status.Null;
                                        if (serialPortProtocol.IsOpen) serialPortProtocol.Close();
                                        InvokeGui(delegate
                                        {
                                            btnBootLoader.Enabled = true;
                                            radioBtnRS232.Enabled = true;
                                            radioBtnRS485.Enabled = true;
                                            radioBtnAuto.Enabled = true;
                                            // The port was just closed, so the button reads
                                            // "Connection" unless something reopened it.
                                            if (serialPortProtocol.IsOpen) btnOpen.Text = "Disconnection"; else btnOpen.Text = "Connection";
                                            MessageBox.Show("Connection timeout", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        });
                                    }
                                    else
                                    {
                                        // Before the deadline, a bad or missing reply only
                                        // triggers the mode switch; otherwise the same requests
                                        // repeat after 5 ms.
                                        if (change_model(ref currentMode)) Thread.Sleep(2500);
                                    }
                                }
                                break;
                            case Setup.Status.LoginSuccessfully:
                                IsThreadRunning = false;              
                                break;
                        }
                    }
                }
                catch { }
                Thread.Sleep(5);
            }
        }
        /// <summary>
        /// Toggles between the two modes: from RS232 it sends the RS485 configurator command and
        /// sets the caller's variable to RS485, and the reverse from any other mode. It returns
        /// true only when it switched, which is when the caller pauses 2500 ms.
        /// </summary>
        private bool change_model(ref PortableConfigurator.CurrentMode currentMode)
        {         
            if (serialPortProtocol.auto_change_model)
            {
                if (currentMode == PortableConfigurator.CurrentMode.RS232)
                {
                    serialPortProtocol.PortableConfigurator485();
                    currentMode = PortableConfigurator.CurrentMode.RS485;
                }
                else
                {
                    serialPortProtocol.PortableConfigurator232();
                    currentMode = PortableConfigurator.CurrentMode.RS232;
                }
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Settings.Default.Save writes every pending setting, so a UnitType stored earlier is
        /// saved here too.
        /// </summary>
        void SaveConfig()
        {
            Properties.Settings.Default.COM = serialPortProtocol.PortName;
            Properties.Settings.Default.BaudRate = serialPortProtocol.BaudRate;
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Fills the port list from the ports found on the machine and restores the saved selection
        /// if it can.
        /// </summary>
        private void InitSerialPort()
        {
            try
            {
               string[] ports = SerialPort.GetPortNames();
                comBoxComPort.Items.Clear();
                comBoxComPort.DropDownStyle = ComboBoxStyle.DropDownList;
                foreach (string port in ports) comBoxComPort.Items.Add(port);
                if (string.IsNullOrEmpty(Properties.Settings.Default.COM))
                {
                    if (comBoxComPort.Items.Count > 0) comBoxComPort.SelectedIndex = 0;
                }
                else
                {
                    // If the saved port is not in the list, the selection stays at -1 and the
                    // fallback below picks the first entry. For example, a saved COM3 with only
                    // COM1 and COM4 present gives COM1.
                    if (comBoxComPort.Items.Count > 0) comBoxComPort.SelectedItem = Properties.Settings.Default.COM;
                }
                if (comBoxComPort.SelectedIndex == -1 && comBoxComPort.Items.Count > 0)
                    comBoxComPort.SelectedIndex = 0;
                // Index 2 in the designer's rate list is "9600"; a saved BaudRate is not applied
                // here.
                if (comBoxBaudRate.SelectedIndex == -1 && comBoxBaudRate.Items.Count > 0)
                    comBoxBaudRate.SelectedIndex = 2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Shows protocol errors through InvokeGui, so the message box runs on the UI thread
        /// whichever thread raises the event.
        /// </summary>
        private void SerialPortProtocol_OnErrorSerialPort(object sender, SerialPortProtocol.ErrorMessageEventArgs e)
        {
            InvokeGui(delegate
            {
                MessageBox.Show(e.Value);
            });
        }
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // While a login attempt is running the button acts as Disconnect; in every other
                // status it tries to open the port.
                if (setup.WriteStatus == Setup.Status.Login)
                {
                    serialPortProtocol.Close();
                    setup.WriteStatus = Setup.Status.Null;
                    btnBootLoader.Enabled = true;
                    radioBtnRS232.Enabled = true;
                    radioBtnRS485.Enabled = true;
                    radioBtnAuto.Enabled = true;

                }
                else
                {
                    // A baud text that is not a number makes int.Parse throw, and the catch below
                    // re-enables the controls and closes the port. If Open returns false nothing
                    // changes.
                    if(serialPortProtocol.Open(comBoxComPort.Text.Trim(), int.Parse(comBoxBaudRate.Text.Trim()))==true)
                    {
                        btnBootLoader.Enabled = false;
                        radioBtnRS232.Enabled = false;
                        radioBtnRS485.Enabled = false;
                        radioBtnAuto.Enabled = false;
                        // The deadline is armed before the status becomes Login, so the poller
                        // never sees Login with an old deadline.
                        setup.SetWaitLoginTimeOut();
                        setup.WriteStatus = Setup.Status.Login;
                    }
                }
            }
            catch (Exception ex)
            {
                btnBootLoader.Enabled = true;
                radioBtnRS232.Enabled = true;
                radioBtnRS485.Enabled = true;
                radioBtnAuto.Enabled = true;
                if(serialPortProtocol.IsOpen) serialPortProtocol.Close();
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The caption always follows the real port state, whichever branch ran.
            if (serialPortProtocol.IsOpen) btnOpen.Text = "Disconnection"; else btnOpen.Text = "Connection";
        }
        /// <summary>
        /// Queues work on the UI thread without blocking the caller, which lets the poller update
        /// controls.
        /// </summary>
        void InvokeGui(Action action)
        {
            this.BeginInvoke(action);
        }
        private void btnBootLoader_Click(object sender, EventArgs e)
        {
            if (comBoxComPort.Text.Trim().Length > 0)
            {
                // Port and rate are saved only when the chosen port differs from the stored one.
                if (Properties.Settings.Default.COM != comBoxComPort.Text)
                {
                    Properties.Settings.Default.BaudRate = int.Parse(comBoxBaudRate.Text.Trim());
                    Properties.Settings.Default.COM = comBoxComPort.Text;
                    Properties.Settings.Default.Save();
                }
            }
            // HidePage also stops the poller before the boot-loader form opens.
            HidePage();
            BootLoaderPage bootLoaderPage = new BootLoaderPage(serialPortProtocol.isDebug);
            bootLoaderPage.Icon = this.Icon;
            bootLoaderPage.Text = this.Text;
            bootLoaderPage.Show();
        }
        /// <summary>
        /// The form is hidden rather than closed, and clearing IsThreadRunning ends the poll loop
        /// after its current pass.
        /// </summary>
        void HidePage()
        {
            IsOnResize = true;
            this.Visible = false;
            IsThreadRunning = false;
        }

        /// <summary>
        /// Stops the poller and closes the port when this form closes.
        /// </summary>
        private void LoginPage_FormClosing(object sender, FormClosingEventArgs e)
        {
            IsThreadRunning = false;
            if (serialPortProtocol.IsOpen) serialPortProtocol.Close();
        }
        /// <summary>
        /// Builds the layout and wires the handlers. The baud combo box and its label are created
        /// hidden, so the rate the buttons use is whatever InitSerialPort selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioBtnRS232 = new System.Windows.Forms.RadioButton();
            this.radioBtnAuto = new System.Windows.Forms.RadioButton();
            this.radioBtnRS485 = new System.Windows.Forms.RadioButton();
            this.pictureLogo = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnBootLoader = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.labBaudRate = new System.Windows.Forms.Label();
            this.labCOM = new System.Windows.Forms.Label();
            this.comBoxBaudRate = new System.Windows.Forms.ComboBox();
            this.comBoxComPort = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // radioBtnRS232
            // 
            this.radioBtnRS232.AutoSize = true;
            this.radioBtnRS232.Location = new System.Drawing.Point(540, 283);
            this.radioBtnRS232.Name = "radioBtnRS232";
            this.radioBtnRS232.Size = new System.Drawing.Size(74, 21);
            this.radioBtnRS232.TabIndex = 9;
            this.radioBtnRS232.TabStop = true;
            this.radioBtnRS232.Text = "RS232";
            this.radioBtnRS232.UseVisualStyleBackColor = true;
            this.radioBtnRS232.CheckedChanged += new System.EventHandler(this.radioBtnRS232_CheckedChanged);
            this.radioBtnRS232.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioBtnRS232_MouseDown);
            // 
            // radioBtnAuto
            // 
            this.radioBtnAuto.AutoSize = true;
            this.radioBtnAuto.Location = new System.Drawing.Point(372, 283);
            this.radioBtnAuto.Name = "radioBtnAuto";
            this.radioBtnAuto.Size = new System.Drawing.Size(58, 21);
            this.radioBtnAuto.TabIndex = 9;
            this.radioBtnAuto.TabStop = true;
            this.radioBtnAuto.Text = "Auto";
            this.radioBtnAuto.UseVisualStyleBackColor = true;
            this.radioBtnAuto.CheckedChanged += new System.EventHandler(this.radioBtnAuto_CheckedChanged);
            // 
            // radioBtnRS485
            // 
            this.radioBtnRS485.AutoSize = true;
            this.radioBtnRS485.Location = new System.Drawing.Point(439, 283);
            this.radioBtnRS485.Name = "radioBtnRS485";
            this.radioBtnRS485.Size = new System.Drawing.Size(74, 21);
            this.radioBtnRS485.TabIndex = 9;
            this.radioBtnRS485.TabStop = true;
            this.radioBtnRS485.Text = "RS485";
            this.radioBtnRS485.UseVisualStyleBackColor = true;
            this.radioBtnRS485.CheckedChanged += new System.EventHandler(this.radioBtnRS485_CheckedChanged);
            this.radioBtnRS485.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioBtnRS485_MouseDown);
            // 
            // pictureLogo
            // 
            this.pictureLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureLogo.Image = global::TelsaRia.Properties.Resources.Login;
            this.pictureLogo.Location = new System.Drawing.Point(372, 45);
            this.pictureLogo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.Size = new System.Drawing.Size(141, 88);
            this.pictureLogo.TabIndex = 8;
            this.pictureLogo.TabStop = false;
            this.pictureLogo.Click += new System.EventHandler(this.pictureLogo_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::TelsaRia.Properties.Resources.FLS;
            this.pictureBox2.Location = new System.Drawing.Point(4, 36);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(359, 339);
            this.pictureBox2.TabIndex = 8;
            this.pictureBox2.TabStop = false;
            // 
            // btnBootLoader
            // 
            this.btnBootLoader.Image = global::TelsaRia.Properties.Resources.microchip;
            this.btnBootLoader.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBootLoader.Location = new System.Drawing.Point(372, 330);
            this.btnBootLoader.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnBootLoader.Name = "btnBootLoader";
            this.btnBootLoader.Size = new System.Drawing.Size(141, 40);
            this.btnBootLoader.TabIndex = 3;
            this.btnBootLoader.Text = "Boot Loader";
            this.btnBootLoader.UseVisualStyleBackColor = true;
            this.btnBootLoader.Click += new System.EventHandler(this.btnBootLoader_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Image = global::TelsaRia.Properties.Resources.sign_in_alt;
            this.btnOpen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpen.Location = new System.Drawing.Point(540, 330);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(150, 40);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "Connection";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // labBaudRate
            // 
            this.labBaudRate.AutoSize = true;
            this.labBaudRate.Location = new System.Drawing.Point(369, 218);
            this.labBaudRate.Name = "labBaudRate";
            this.labBaudRate.Size = new System.Drawing.Size(71, 17);
            this.labBaudRate.TabIndex = 5;
            this.labBaudRate.Text = "Baud rate";
            this.labBaudRate.Visible = false;
            // 
            // labCOM
            // 
            this.labCOM.AutoSize = true;
            this.labCOM.Location = new System.Drawing.Point(369, 159);
            this.labCOM.Name = "labCOM";
            this.labCOM.Size = new System.Drawing.Size(74, 17);
            this.labCOM.TabIndex = 5;
            this.labCOM.Text = "Serial port";
            // 
            // comBoxBaudRate
            // 
            this.comBoxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxBaudRate.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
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
            this.comBoxBaudRate.Location = new System.Drawing.Point(372, 240);
            this.comBoxBaudRate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comBoxBaudRate.Name = "comBoxBaudRate";
            this.comBoxBaudRate.Size = new System.Drawing.Size(318, 25);
            this.comBoxBaudRate.TabIndex = 1;
            this.comBoxBaudRate.Visible = false;
            // 
            // comBoxComPort
            // 
            this.comBoxComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxComPort.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comBoxComPort.FormattingEnabled = true;
            this.comBoxComPort.Location = new System.Drawing.Point(372, 180);
            this.comBoxComPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comBoxComPort.Name = "comBoxComPort";
            this.comBoxComPort.Size = new System.Drawing.Size(318, 25);
            this.comBoxComPort.TabIndex = 0;
            // 
            // LoginPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(705, 387);
            this.Controls.Add(this.radioBtnRS232);
            this.Controls.Add(this.radioBtnAuto);
            this.Controls.Add(this.radioBtnRS485);
            this.Controls.Add(this.pictureLogo);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnBootLoader);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.labBaudRate);
            this.Controls.Add(this.labCOM);
            this.Controls.Add(this.comBoxBaudRate);
            this.Controls.Add(this.comBoxComPort);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IsOnPaint = true;
            this.IsOnResize = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximumSize = new System.Drawing.Size(705, 508);
            this.Name = "LoginPage";
            this.Text = "Fuel Level Sensor Configurator V1_5.6";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoginPage_FormClosing);
            this.Load += new System.EventHandler(this.LoginPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private void cmBoxInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private ComboBox comBoxComPort;
        private ComboBox comBoxBaudRate;
        private Label labCOM;
        private Label labBaudRate;
        private Button btnOpen;

        /// <summary>
        /// The poll loop's condition, cleared by HidePage, FormClosing and the poller itself on
        /// successful login.
        /// </summary>
        private bool IsThreadRunning = true;
        private PictureBox pictureBox2;
        private PictureBox pictureLogo;

        /// <summary>
        /// Each of these three handlers writes its own value whenever its CheckedChanged fires,
        /// both when its button is checked and when it is unchecked.
        /// </summary>
        private void radioBtnRS485_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.UnitType = (int)FuelLevelSensor.Type.RS485;
        }

        private void radioBtnAuto_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.UnitType = (int)FuelLevelSensor.Type.Auto;
        }

        private void radioBtnRS232_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.UnitType = (int)FuelLevelSensor.Type.RS232;
        }

        private Button btnBootLoader;
        private RadioButton radioBtnRS485;
        private RadioButton radioBtnRS232;
        private RadioButton radioBtnAuto;

        private void radioBtnRS485_MouseDown(object sender, MouseEventArgs e)
        {
            // Only with auto_change_model on and the port closed: the port is opened just long
            // enough to send the RS485 configurator command, then closed.
            if (serialPortProtocol.auto_change_model && serialPortProtocol.IsOpen == false)
            {
                if(serialPortProtocol.Open(comBoxComPort.Text.Trim(),int.Parse(comBoxBaudRate.Text.Trim()))==true)
                {
                    serialPortProtocol.PortableConfigurator485();
                    serialPortProtocol.Close();
                }
            }
        }

        private void radioBtnRS232_MouseDown(object sender, MouseEventArgs e)
        {
            // Same as the RS485 handler, but sends the RS232 configurator command.
            if (serialPortProtocol.auto_change_model && serialPortProtocol.IsOpen == false)
            {
                if (serialPortProtocol.Open(comBoxComPort.Text.Trim(), int.Parse(comBoxBaudRate.Text.Trim())) == true)
                {
                    serialPortProtocol.PortableConfigurator232();
                    serialPortProtocol.Close();
                }
            }
        }

        private void pictureLogo_Click(object sender, EventArgs e)
        {
            // With auto_change_model on, the logo loads a test-data file. Otherwise it opens the
            // ChangeModel form.
            if (serialPortProtocol.auto_change_model)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Text files (*.txt)|*.*";
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The second argument is the file's folder, taken by removing the file name
                    // from the full path. For example, "C:\data\run.txt" gives "C:\data\".
                    new Log().ReadSensorTestData(openFileDialog.FileName, openFileDialog.FileName.Replace(openFileDialog.SafeFileName, ""));
                    MessageBox.Show("OK");
                }
            }
            else
            {
                // ChangeModel opens only when a port is chosen and not already open; the protocol
                // object gets the port name and rate before it is handed over.
                if (string.IsNullOrEmpty(comBoxComPort.Text) == false && serialPortProtocol.IsOpen == false)
                {
                    serialPortProtocol.PortName = comBoxComPort.Text;
                    serialPortProtocol.BaudRate = int.Parse(comBoxBaudRate.Text.Trim());
                    SaveConfig();
                    ChangeModel changeModel = new ChangeModel(serialPortProtocol);
                    changeModel.Icon = this.Icon;
                    changeModel.Show();
                    // ChangeModel is shown before this form hides, and HidePage stops the poller.
                    HidePage();
                }
            }
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit Dispose call, then lets the base
            // form release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
