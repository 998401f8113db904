using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelsaRia.Class.TalveRa;
using TelsaRia.Class.TalveRa.FuelLevelSensor;
using Xunit;

namespace TelsaRia.Tests
{
    public class ChangeModelTests
    {
        [Fact]
        public void TheLogoOpensChangeModelWhichSwitchesTheInterface()
        {
            using (new TestLine(true, "--mode", "232"))
                Ui.Run(messages =>
                {
                    LoginPage login = Ui.ShowLoginPage();
                    Ui.Call(login, "pictureLogo_Click", null, EventArgs.Empty);
                    // Single fails unless exactly one change-model form is open, so a leftover or
                    // duplicate form breaks the test.
                    ChangeModel changeModel = Application.OpenForms.OfType<ChangeModel>().Single();
                    Assert.False(login.Visible);

                    Ui.Field<Button>(changeModel, "btnRS485").PerformClick();
                    // Data(1) is the first byte after the code, in hex: 01 after the RS485 button,
                    // 00 after the RS232 button.
                    Assert.Equal("01", TestLine.Request(p => p.Read_working_mode()).Data(1));
                    Ui.Field<Button>(changeModel, "btnRS232").PerformClick();
                    Assert.Equal("00", TestLine.Request(p => p.Read_working_mode()).Data(1));
                    Assert.Contains("RS232", Ui.Field<Label>(changeModel, "labResult").Text);

                    changeModel.Close();
                    Ui.Wait(() => login.Visible);
                    Assert.Empty(messages);
                });
        }

        [Fact]
        public void TheLogReaderKeepsTheFramesWithARightCrc()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fls-log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            byte[] mode = { 0x3E, 0x01, 0xA1, 0x01, 0x00 };
            mode[4] = SerialPortProtocol.CRC8(mode, 4);
            byte[] address = { 0x3E, 0x01, 0x04, 0x1F, 0x00 };
            address[4] = SerialPortProtocol.CRC8(address, 4);
            // Keeps the first four bytes as eight hex digits and puts 00 where the CRC was, so the
            // reader is expected to drop this line.
            string wrong = SerialPortProtocol.ByteToHex(address).Substring(0, 8) + "00";
            File.WriteAllLines(Path.Combine(folder, "run.txt"), new[] { SerialPortProtocol.ByteToHex(mode), wrong, SerialPortProtocol.ByteToHex(address) });

            new Log().ReadSensorTestData(Path.Combine(folder, "run.txt"), folder);
            Assert.Equal(new[] { "A1,01", "04,1F" }, File.ReadAllLines(Path.Combine(folder, "run.csv")));
            Directory.Delete(folder, true);
        }
    }
}
