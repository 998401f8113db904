using System;
using System.Windows.Forms;
using TelsaRia.Class.TalveRa.FuelLevelSensor;

namespace TelsaRia
{
    /// <summary>
    /// Switches the portable configurator's interface to RS232 or RS485.
    /// </summary>
    public class ChangeModel : BackgroundPage
    {
        private readonly SerialPortProtocol serialPortProtocol;

        public ChangeModel(SerialPortProtocol serialPortProtocol)
        {
            this.serialPortProtocol = serialPortProtocol;
            InitializeComponent();
        }

        private void btnRS232_Click(object sender, EventArgs e)
        {
            SwitchTo("RS232", serialPortProtocol.PortableConfigurator232);
        }

        private void btnRS485_Click(object sender, EventArgs e)
        {
            SwitchTo("RS485", serialPortProtocol.PortableConfigurator485);
        }

        /// <summary>
        /// Opens the port with the stored name and rate, sends the switch and closes the port.
        /// </summary>
        private void SwitchTo(string mode, Func<SerialPortProtocol.ReceiveMessageData> switchCommand)
        {
            SerialPortProtocol.ReceiveMessageData reply = serialPortProtocol.Open() ? switchCommand() : null;
            serialPortProtocol.Close();
            if (reply != null && reply.CRC8IsError() == false)
                labResult.Text = "The portable configurator is in " + mode + " mode";
            else
                labResult.Text = "No reply from the portable configurator on " + serialPortProtocol.PortName;
        }

        private void ChangeModel_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainPage.ShowLoginPage();
        }

        private void InitializeComponent()
        {
            this.btnRS232 = new System.Windows.Forms.Button();
            this.btnRS485 = new System.Windows.Forms.Button();
            this.labResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnRS232
            // 
            this.btnRS232.Location = new System.Drawing.Point(40, 60);
            this.btnRS232.Name = "btnRS232";
            this.btnRS232.Size = new System.Drawing.Size(150, 40);
            this.btnRS232.TabIndex = 0;
            this.btnRS232.Text = "RS232";
            this.btnRS232.UseVisualStyleBackColor = true;
            this.btnRS232.Click += new System.EventHandler(this.btnRS232_Click);
            // 
            // btnRS485
            // 
            this.btnRS485.Location = new System.Drawing.Point(230, 60);
            this.btnRS485.Name = "btnRS485";
            this.btnRS485.Size = new System.Drawing.Size(150, 40);
            this.btnRS485.TabIndex = 1;
            this.btnRS485.Text = "RS485";
            this.btnRS485.UseVisualStyleBackColor = true;
            this.btnRS485.Click += new System.EventHandler(this.btnRS485_Click);
            // 
            // labResult
            // 
            this.labResult.Location = new System.Drawing.Point(40, 120);
            this.labResult.Name = "labResult";
            this.labResult.Size = new System.Drawing.Size(340, 40);
            this.labResult.TabIndex = 2;
            // 
            // ChangeModel
            // 
            this.ClientSize = new System.Drawing.Size(420, 190);
            this.Controls.Add(this.btnRS232);
            this.Controls.Add(this.btnRS485);
            this.Controls.Add(this.labResult);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "ChangeModel";
            this.Text = "Change mode";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChangeModel_FormClosed);
            this.ResumeLayout(false);
        }

        private Button btnRS232;
        private Button btnRS485;
        private Label labResult;
    }
}
