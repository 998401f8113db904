/*
 * Runs a serial-port firmware update for a fuel level sensor or a portable configurator from a
 * WinForms page. A background thread started in Init loops over bootLoader.WriteStatus as a state
 * machine. Restart sends a reset command, the wait states poll for a handshake reply, StartUpdate
 * sends the loaded data block by block with retries, and Stop closes the port. The UI thread
 * drives the machine only by writing WriteStatus, ResendTimes and stopHandshake in
 * btnProgram_Click, after checking the chosen file against what the device reports. The worker
 * reports back through BeginInvoke. BrowserFile loads the file into a fresh BootLoader, and
 * closing the page ends the loop and shows the login page again.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BootLoader = TelsaRia.Class.TalveRa.FuelLevelSensor.BootLoader;
using SerialPortProtocol = TelsaRia.Class.TalveRa.FuelLevelSensor.SerialPortProtocol;

namespace TelsaRia
{
    public partial class BootLoaderPage : BackgroundPage
    {
        #region 声明类变量
        // 线程：从串口接收消息数据
        private Thread threadReceiveMessageToSerialPort = null;
        //USB桥串口协议字节流读写操作对象 
        SerialPortProtocol serialPortProtocol = new SerialPortProtocol(false, 150);
        //固件升级引导过程
        BootLoader bootLoader = new BootLoader();
        //线程控制
        private bool IsThreadRunning = true;

        #endregion


        public BootLoaderPage(bool isDebug)
        {
            // Must be set before Init, which reads isDebug to choose which controls are shown.
            this.serialPortProtocol.isDebug = isDebug;
            InitializeComponent();
            // Init starts the worker thread, which reads controls, so it must come after
            // InitializeComponent.
            Init();
        }

        /// <summary>
        /// 线程：从串口接收消息数据
        /// </summary>
        private void ReceiveMessageToSerialPort()
        {
            // Counts failed handshake polls. Only Restart sets it back to 0, so each wait state
            // counts from the last Restart.
            int delayCount = 0;

            // Only BootLoaderPage_FormClosed clears this flag, and it is checked once per pass, so
            // the current pass always finishes first. A status that no case matches, such as
            // Successfully, falls through to the 1 ms sleep, so the thread idles in it.
            while (IsThreadRunning)
            {
                // The bootLoader field is read again on every pass. After BrowserFile swaps in a
                // new BootLoader, the worker follows the new object from the next pass on.
                switch (bootLoader.WriteStatus)
                {
                    case BootLoader.Status.Restart:
                        {
                            // Any exception here, for example from opening the port or writing the
                            // reset, is swallowed. WriteStatus then stays Restart, so the next
                            // pass tries the whole step again.
                            try
                            {
                                delayCount = 0;
                                if (!this.serialPortProtocol.IsOpen)
                                { 
                                    this.serialPortProtocol.Open();
                                }
                                // The two radio buttons share the group box, so only one is
                                // checked; with the P1 box this gives four possible reset
                                // commands. These controls are read straight from the worker
                                // thread, not through InvokeGui.
                                if (this.radioButtonFuelLevelSensor.Checked)
                                {
                                    if (this.ckBoxP1Cmd.Checked)
                                    {
                                        serialPortProtocol.FuelLevelSensorRestart31();
                                    }
                                    else
                                    {
                                        serialPortProtocol.FuelLevelSensorReset();
                                    }
                                }
                                if (this.radioButtonPortableConfigurator.Checked)
                                {
                                    if (this.ckBoxP1Cmd.Checked)
                                    {
                                        serialPortProtocol.PortableConfiguratorReset31();
                                    }
                                    else
                                    {
                                        serialPortProtocol.PortableConfiguratorReset();
                                    }
                                }
                                // Chooses which handshake to wait for. The 55 handshake is used
                                // for either device type; WaitBoot uses A7 or A9 depending on the
                                // device.
                                if (ckBox55.Checked)
                                {
                                    bootLoader.WriteStatus = BootLoader.Status.Wait55;
                                }
                                else
                                {
                                    bootLoader.WriteStatus = BootLoader.Status.WaitBoot;
                                }
                                
                            }
                            catch { }
                        }
                        break;

                    case BootLoader.Status.Wait55:
                        {//在150内如果没有收到 0x55, 则重置//重新开始更新 
                            // delayCount counts loop passes, not milliseconds. With the 10 ms and
                            // 1 ms sleeps, 150 failed passes take at least about 150 × 11 ms ≈
                            // 1.65 s, plus the time of each handshake call. Then the reset command
                            // is sent again, unless Stop was pressed meanwhile.
                            if (delayCount > 150)
                            {
                                // Trace: after Restart delayCount is 0, and each pass with
                                // delayCount ≤ 150 polls once and adds 1. So 151 polls are made,
                                // and the pass that sees 151 leaves this state.
                                bootLoader.WriteStatus = serialPortProtocol.stopHandshake ? BootLoader.Status.Stop : BootLoader.Status.Restart;
                            }
                            else
                            {
                                delayCount++;
                                // One handshake attempt per pass. Unlike WaitBoot, a miss adds no
                                // 10 ms sleep, so only the 1 ms loop sleep separates attempts.
                                SerialPortProtocol.ReceiveMessageData receiveMessageData = serialPortProtocol.BootLoaderHandshake55();
                                if (receiveMessageData.Handshake55())
                                {
                                    // Each successful handshake path calls ResetIndex before
                                    // moving on to StartUpdate, so every update run begins from
                                    // the index ResetIndex sets, even after earlier timeouts.
                                    bootLoader.ResetIndex();
                                    bootLoader.WriteStatus = BootLoader.Status.Wait55Ok;
                                }
                            }
                        }
                        break;

                    case BootLoader.Status.WaitBoot:
                        {
                            //在150内如果没有收到握手回复, 则重置//重新开始更新 
                            if (delayCount > 150)
                            {
                                bootLoader.WriteStatus = serialPortProtocol.stopHandshake ? BootLoader.Status.Stop : BootLoader.Status.Restart;
                            }
                            else
                            {
                                delayCount++;
                                // A miss sleeps 10 ms on top of the 1 ms loop sleep. 151 misses
                                // therefore take at least about 151 × 11 ms ≈ 1.66 s, plus the
                                // time of the handshake calls themselves.
                                if (this.radioButtonFuelLevelSensor.Checked)
                                {
                                    SerialPortProtocol.ReceiveMessageData receiveMessageData = serialPortProtocol.BootLoaderHandshakeA7();
                                    if (receiveMessageData.HandshakeA7())
                                    {
                                        bootLoader.ResetIndex();
                                        bootLoader.WriteStatus = BootLoader.Status.WaitA7Ok;
                                    }
                                    else
                                    {
                                        Thread.Sleep(10);
                                    }
               
                                }
                                // Tested separately from the branch above, but the radio buttons
                                // are exclusive, so only one handshake is sent per pass.
                                if (this.radioButtonPortableConfigurator.Checked)
                                {
                                    SerialPortProtocol.ReceiveMessageData receiveMessageData = serialPortProtocol.BootLoaderHandshakeA9();
                                    //收到( ‘A9’+‘02’+ 4bytes(sensor
                                    //ID)+2bytes(boot
                                    //代码尺寸)+2bytes(CRC16))
                                    if (receiveMessageData.HandshakeA9())
                                    {
                                        bootLoader.ResetIndex();
                                        bootLoader.WriteStatus = BootLoader.Status.WaitA9Ok;
                                    }
                                    else
                                    {
                                        Thread.Sleep(10);
                                    }
                                }
                            }
                        }
                        break;


                    case BootLoader.Status.Wait55Ok:
                        {
                            // Drops any bytes still buffered from the handshake before the first
                            // block is sent, then waits 100 ms. A Stop pressed during the handshake
                            // (stopHandshake) is kept.
                            serialPortProtocol.ClearAllBufferSerialPortData();
                            bootLoader.WriteStatus = serialPortProtocol.stopHandshake ? BootLoader.Status.Stop : BootLoader.Status.StartUpdate;
                            Thread.Sleep(100);
                        }
                        break;//握手成功

                    case BootLoader.Status.WaitA7Ok:
                        {
                            serialPortProtocol.ClearAllBufferSerialPortData();
                            bootLoader.WriteStatus = serialPortProtocol.stopHandshake ? BootLoader.Status.Stop : BootLoader.Status.StartUpdate;
                            Thread.Sleep(100);
                        }
                        break;//握手

                    case BootLoader.Status.WaitA9Ok:
                        {
                            serialPortProtocol.ClearAllBufferSerialPortData();
                            bootLoader.WriteStatus = serialPortProtocol.stopHandshake ? BootLoader.Status.Stop : BootLoader.Status.StartUpdate;
                            Thread.Sleep(100);
                        }
                        break;//握手



                    case BootLoader.Status.StartUpdate:
                        {
                            try
                            {
                                if (!this.serialPortProtocol.IsOpen)
                                {
                                    this.serialPortProtocol.Open();
                                }
                                //获取数据
                                bootLoader.ResendTimes = 5;
                                // If the port still cannot be opened, the pass does nothing and
                                // the status stays StartUpdate, so the next pass tries again.
                                if (this.serialPortProtocol.IsOpen)
                                {
                                    // IsNextData false means every block has been taken, which
                                    // leads to the success branch below.
                                    if (bootLoader.IsNextData)
                                    {
                                        // Read once per block. The do-while below resends this
                                        // same string, so a retry never takes a new block.
                                        string writeData = bootLoader.GetNextData;
                                        // An empty block is skipped without sending. The next pass
                                        // asks IsNextData again.
                                        if (!string.IsNullOrEmpty(writeData))
                                        {
                                            // Only the first block resets the bar to 0–100 and
                                            // disables Program, so Stop cannot be clicked once the
                                            // upload is under way. Success or failure enables the
                                            // button again.
                                            if (bootLoader.IsFirst)
                                            {
                                                InvokeGui(() =>
                                                {
                                                    progressBar.Minimum = 0;
                                                    progressBar.Maximum = 100;
                                                    progressBar.Value = 0;

                                                    this.btnProgram.Enabled = false;
                                                });
                                            }
                                            // ResendTimes is 5 when this loop starts. A confirmed
                                            // write forces it to 0 to leave the loop, and failures
                                            // count it down.
                                            do
                                            {
                                                //写传感器数据
                                                SerialPortProtocol.ReceiveMessageData receiveMessageData = serialPortProtocol.BootLoaderUpgrade(writeData);
                                                // 0xA8 and 0x11 count as success. Every other code,
                                                // including 0xA9 and 0x12, is treated as a failed
                                                // write.
                                                switch (receiveMessageData.BootLoaderConfirm())
                                                {
                                                    case 0xA8:
                                                    case 0x11:
                                                    {//写入成功 發送下條
                                                            bootLoader.ResendTimes = 0;
                                                            InvokeGui(() =>
                                                            {
                                                                // The bar's range was set to 0–100 on the first
                                                                // block, so CurrentIndex is shown directly. A red
                                                                // bar left by an earlier failed run turns green
                                                                // again.
                                                                progressBar.Value = bootLoader.CurrentIndex;
                                                                if (progressBar.ForeColor == System.Drawing.Color.Red)
                                                                {
                                                                    progressBar.ForeColor = System.Drawing.Color.LightGreen;
                                                                }
                                                            });
                                                    }
                                                        break;

                                                    case 0xA9://写入错误 重发 如果次数到才返回失败
                                                    case 0x12:
                                                    default:
                                                    {
                                                        // Post-decrement trace from 5: the checks see 5, 4,
                                                        // 3, 2 and then 1. Only the fifth failure passes "≤
                                                        // 1", leaves ResendTimes at 0 (which ends the loop)
                                                        // and aborts. So a block gets five attempts.
                                                        if ((bootLoader.ResendTimes--) <= 1)
                                                        {//当次数到
                                                            // In Stop the worker closes the port on every pass
                                                            // until the next Program click.
                                                            bootLoader.WriteStatus = BootLoader.Status.Stop;
                                                            InvokeGui(() =>
                                                            {
                                                                this.comBoxBaudRate.Enabled = true;
                                                                this.comBoxComPort.Enabled = true;
                                                                this.btnBrowserFile.Enabled = true;
                                                                this.btnProgram.Enabled = true;
                                                                progressBar.ForeColor = System.Drawing.Color.Red;
                                                                this.btnProgram.Text = "Program";
                                                                MessageBox.Show("Firmware upgrade file error!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                            });
                                                        }
                                                    }
                                                        break;
                                                } 
                                            }
                                            while (bootLoader.ResendTimes > 0);

                                        }
                                    }
                                    else
                                    {//没有下一条数据了 发送成功
                                        {
                                            // Successfully matches no case, so the worker idles
                                            // until Program is clicked again. The port is closed
                                            // inside the posted UI action, so it closes later, on
                                            // the UI thread.
                                            bootLoader.WriteStatus = BootLoader.Status.Successfully;
                                            InvokeGui(() =>
                                            {
                                                this.btnProgram.Text = "Program";
                                                serialPortProtocol.Close();
                                                this.btnProgram.Enabled = true;
                                                this.comBoxBaudRate.Enabled = true;
                                                this.comBoxComPort.Enabled = true;
                                                this.btnBrowserFile.Enabled = true;
                                                MessageBox.Show("Firmware upgrade successful");
                                            });
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                        break;

                    case BootLoader.Status.Stop:
                        serialPortProtocol.Close();
                        break;
                }
                // Throttles the loop so that states with no sleep of their own, and idle states,
                // do not spin the CPU.
                Thread.Sleep(1);
            }
        }
        private void InvokeGui(Action action)
        {
            // BeginInvoke posts the action to the UI thread and returns at once. The worker never
            // waits, so posted UI changes and message boxes may run after later state changes. It
            // needs the form's window handle to exist.
            this.BeginInvoke(action);
        }
        



        private void BootLoaderPage_Load(object sender, EventArgs e)
        {
            // Attached on Load, not in the designer, so the custom border is drawn from the first
            // paint after the form loads.
            groupBoxBootLoaderProgram.Paint += new PaintEventHandler(this.GroupBoxBootLoaderProgram_Paint);  //分组框边框线条颜色
        }
        //线条颜色
        private void GroupBoxBootLoaderProgram_Paint(object sender, PaintEventArgs e)
        {
            GroupBox box = (GroupBox)sender;
            System.Drawing.Graphics g = e.Graphics;
            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Gray, 1);
            // Draws a 1 px gray frame inset from the right and bottom edges. The top edge is left
            // open between x 5 and x 115, around the caption at the top-left.
            g.DrawLine(p, 0, 5, 0, box.Height - 2);
            g.DrawLine(p, 0, 5, 5, 5);
            g.DrawLine(p, 115, 5, box.Width - 2, 5);
            g.DrawLine(p, box.Width - 2, 5, box.Width - 2, box.Height - 2);
            g.DrawLine(p, box.Width - 2, box.Height - 2, 0, box.Height - 2);
            // A new Pen is made and disposed on every paint, so no pen outlives a single Paint
            // call.
            p.Dispose();
        }

        private void btnBrowserFile_Click(object sender, EventArgs e)
        {
            BrowserFile();
        }

        private void Init()
        {
            int index = 0;
            this.comBoxComPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.progressBar.ForeColor = System.Drawing.Color.LightGreen;
            this.progressBar.Value = 0;
            // Example: ports COM1, COM3 with saved COM3 gives items [COM1, COM3] and SelectedIndex
            // 1. The index counts every port added, not only matches.
            foreach (string port in SerialPort.GetPortNames())
            {
                this.comBoxComPort.Items.Add(port);
                if (Properties.Settings.Default.COM == port)
                    this.comBoxComPort.SelectedIndex = index;
                index++;
            }
            // When the saved port is absent, the first port is selected. With no ports the list
            // stays empty, and btnProgram_Click later returns on the empty text.
            if (this.comBoxComPort.Items.Count > 0 && this.comBoxComPort.SelectedIndex == -1)
                this.comBoxComPort.SelectedIndex = 0;

            // Index 2 in the designer's baud list is "9600".
            this.comBoxBaudRate.SelectedIndex = 2;

            // A new Thread is a foreground thread by default, so it keeps the process alive until
            // IsThreadRunning is cleared on close.
            threadReceiveMessageToSerialPort = new Thread(ReceiveMessageToSerialPort); // 线程：从串口接收消息数据
            threadReceiveMessageToSerialPort.Start();

            if(serialPortProtocol.isDebug)
            {
                this.radioButtonPortableConfigurator.Visible = true;
                this.ckBoxP1Cmd.Visible = true;
                this.ckBox55.Visible = true;
            }
            else
            {
                this.radioButtonPortableConfigurator.Visible = false;
                this.ckBoxP1Cmd.Visible = false;
                this.ckBox55.Visible = false;
            }
        }

        private void BrowserFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The .enc filter is listed first, so it is the default. All files can still be
            // picked.
            openFileDialog.Filter = "Hex files (*.enc)|*.enc|All files (*.*)|*.*";
            openFileDialog.RestoreDirectory = true;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txBoxFirmwareFilePath.Text = openFileDialog.FileName;
                // Replaces the previous BootLoader, with its status and progress, by a fresh
                // object, so a new file never continues an old run.
                bootLoader = new BootLoader();
                bootLoader.SetData(ReadFile(txBoxFirmwareFilePath.Text));
            }
        }

        public string ReadFile(string filePath)
        {
            // The whole file is read as UTF-8 text. Exceptions from File.ReadAllText, such as a
            // missing file, go to the caller.
            return File.ReadAllText(filePath, System.Text.Encoding.UTF8);
        }

        private void BootLoaderPage_FormClosed(object sender, FormClosedEventArgs e)
        {
            bool LoginPageIsOpen = true;//打开登录界面
            try
            {
                // The flag is cleared before the port is closed. The worker may still finish its
                // current pass, and most of its port work sits inside try blocks.
                this.IsThreadRunning = false;
                // 关闭串口通讯
                serialPortProtocol.Close();

                // ToList takes a snapshot because closing a form removes it from
                // Application.OpenForms while the loop runs.
                foreach (Form item in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (item.Name != this.Name)
                    {
                        // LoginPageIsOpen is always true here, so this only spares the LoginPage
                        // form from being closed.
                        if (!(LoginPageIsOpen && item.Name == "LoginPage"))
                        {
                            item.Close();
                        }
                    }
                }

                // Saved before the login page is shown again, so settings survive even if showing
                // it fails. Any exception ends this handler silently.
                Properties.Settings.Default.Save();
                if (LoginPageIsOpen)
                {
                    foreach (Form item in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // The hidden LoginPage is made visible and restarted with Start.
                        if (item.Name == "LoginPage")
                        {
                            LoginPage loginPage = (LoginPage)item;
                            item.Visible = true;
                            loginPage.Start();
                        }
                    }
                }
            }
            catch { }
        }

        private void btnProgram_Click(object sender, EventArgs e)
        {
            try
            {
                // The button text serves as the mode flag. Because the worker disables the button
                // once the first block goes out, this branch runs mainly during the handshake
                // states.
                if (this.btnProgram.Text == "Stop")
                {
                    bootLoader.WriteStatus = BootLoader.Status.Stop;
                    this.btnProgram.Text = "Program";
                    this.comBoxBaudRate.Enabled = true;
                    this.comBoxComPort.Enabled = true;
                    this.btnBrowserFile.Enabled = true;

                    // The worker can overwrite WriteStatus right after this, for example when
                    // Restart moves on to a wait state. stopHandshake makes the next timeout or
                    // handshake success go to Stop instead, so the stop still takes effect.
                    serialPortProtocol.stopHandshake = true;
                    this.progressBar.Value = 0;
                    // Ends a retry loop in progress and keeps the countdown from carrying over
                    // into a later run.
                    this.bootLoader.ResendTimes = 0;
                }
                else
                {
                    // With no file chosen yet, the dialog opens first. Cancelling it leaves the
                    // path empty and the next line returns.
                    if (string.IsNullOrEmpty(this.txBoxFirmwareFilePath.Text))
                    {
                        BrowserFile();
                    }

                    if (string.IsNullOrEmpty(this.txBoxFirmwareFilePath.Text)) return;

                    byte[] fileBytes = File.ReadAllBytes(this.txBoxFirmwareFilePath.Text);
                    string str = SerialPortProtocol.ByteToHex(fileBytes);           

                    // These returns happen before WriteStatus or the port is touched, so the
                    // worker's state is unchanged.
                    if (string.IsNullOrEmpty(this.comBoxComPort.Text)) return;
                    if (string.IsNullOrEmpty(this.comBoxBaudRate.Text)) return;
                    // The baud list is a DropDownList of numbers, so the parse sees only listed
                    // values. The worker closes the port on every pass in Stop, so it is moved to
                    // the idle Successfully state while the checks below use the port.
                    bootLoader.WriteStatus = BootLoader.Status.Successfully;
                    // If Open throws, for example because the port is missing or busy, the catch
                    // below shows the message and WriteStatus stays Successfully.
                    serialPortProtocol.Open(this.comBoxComPort.Text, int.Parse(this.comBoxBaudRate.Text));
                    string fileName = Path.GetFileName(this.txBoxFirmwareFilePath.Text);
                    // If the port did not open, nothing more happens and the worker stays idle.
                    if (serialPortProtocol.IsOpen)
                    {
                        // ----------old sensor changes--------------
                        if (this.radioButtonFuelLevelSensor.Checked == true)
                        {
                            // Only a reply with a valid CRC8 and code 0xA1 counts. Anything else
                            // closes the port and aborts below.
                            SerialPortProtocol.ReceiveMessageData receiveMessageData = serialPortProtocol.Read_working_mode();
                            if (receiveMessageData.CRC8IsError() == false && receiveMessageData.Code() == 0xA1)//正确接收
                            {
                                // The version check runs only for modes "00" and "01". Any other
                                // mode goes straight on to the update.
                                switch (receiveMessageData.Data(1))
                                {
                                    case "00":
                                    case "01":
                                        SerialPortProtocol.ReceiveMessageData firmwareReceiveMessageData = serialPortProtocol.FirmwareVersion();
                                        SerialPortProtocol.ReceiveMessageData portableConReceiveMessageData = serialPortProtocol.PortableConfiguratorVersion();

                                        // The first 3 bytes and the last byte are stripped.
                                        // Example: a 10-byte Value gives 6 bytes copied from index
                                        // 3, bytes 3–8, and byte 9 is dropped. A Value of 4 bytes
                                        // or fewer skips the check.
                                        if (firmwareReceiveMessageData.Value.Length > 4)
                                        {
                                            byte[] data = new byte[firmwareReceiveMessageData.Value.Length - 4];
                                            Buffer.BlockCopy(firmwareReceiveMessageData.Value, 3, data, 0, data.Length);
                                            string version = System.Text.Encoding.ASCII.GetString(data);
                                            // C051 check
                                            if (version.IndexOf("C051") >= 0)
                                            {
                                                if (fileName.IndexOf("051") == -1)
                                                {
                                                    this.serialPortProtocol.Close();
                                                    MessageBox.Show("The firmware version you have selected does not match the currently connected sensor. Please reselect the C051.. version.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    return;
                                                }
                                            }

                                            // 030 check
                                            if (version.IndexOf("030") >= 0)
                                            {
                                                if (fileName.IndexOf("030") == -1)
                                                {
                                                    this.serialPortProtocol.Close();
                                                    MessageBox.Show("The firmware version you have selected does not match the currently connected sensor. Please reselect the 030.. version.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    return;
                                                }
                                            }
                                        }
                                        break;
                                }        
                            }
                            else
                            {
                                // Both branches close the port and show the same prompt, then the
                                // click returns without starting the worker.
                                if (receiveMessageData.Value.Length > 1)
                                {
                                    this.serialPortProtocol.Close();
                                    MessageBox.Show("Please connect the sensor to the portable configurator");
                                }
                                else
                                {
                                    this.serialPortProtocol.Close();
                                    MessageBox.Show("Please connect the sensor to the portable configurator");
                                }
                                return;
                            }
                        }

                        // -------------new sensor changes--------
                        if (this.radioButtonPortableConfigurator.Checked == true)
                        {
                            // portable configurator check
                            if (fileName.IndexOf("Configurator") == -1)
                            {
                                // Reached when the file name lacks "Configurator"
                                // (case-sensitive). The port is closed before the click returns.
                                this.serialPortProtocol.Close();
                                MessageBox.Show("The firmware version you have selected does not match the currently connected configurator. Please reselect the configurator version.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }

                        // Hands the open port over to the worker. Restart sees IsOpen and sends
                        // the reset without reopening.
                        bootLoader.ResendTimes = 0;
                        bootLoader.WriteStatus = BootLoader.Status.Restart;
                        this.comBoxBaudRate.Enabled = false;
                        this.comBoxComPort.Enabled = false;
                        this.btnBrowserFile.Enabled = false;
                        this.btnProgram.Text = "Stop";
                        // Cleared so that the handshake timeouts of this new run go back to
                        // Restart instead of Stop.
                        this.serialPortProtocol.stopHandshake = false;
                    }
                }
            }
            catch(Exception ex)
            {
                // Shows any exception from file reading, port opening or the checks. WriteStatus
                // keeps whatever value it had when the exception was thrown.
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void groupBoxBootLoaderProgram_Enter(object sender, EventArgs e)
        {

        }
    }
}
