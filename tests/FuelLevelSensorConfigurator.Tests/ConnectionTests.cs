/*
 * Checks connecting from the login page over a socat pair, with and without a sensor answering,
 * and the frame parsing underneath. Each UI test presses the connection button and waits on the UI
 * thread for the outcome. It then inspects the page's private port, the saved settings and the
 * captured message-box texts. The last test builds frames by hand and checks the CRC, code and
 * data reads.
 */
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TelsaRia.Class.TalveRa.FuelLevelSensor;
using Xunit;

namespace TelsaRia.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void ConnectionLogsInSavesThePortAndOpensMainPage()
        {
            using (new TestLine(true, "--mode", "232"))
                Ui.Run(messages =>
                {
                    // UnitType starts at 0, so the later check for 2 shows that connecting stores
                    // it.
                    Properties.Settings.Default.UnitType = 0;
                    LoginPage login = Ui.ShowLoginPage();
                    Button btnOpen = Ui.Field<Button>(login, "btnOpen");
                    btnOpen.PerformClick();

                    Ui.Wait(() => Application.OpenForms.OfType<MainPage>().Any());
                    Assert.False(login.Visible);
                    Assert.Equal(TestLine.Port, Properties.Settings.Default.COM);
                    Assert.Equal(9600, Properties.Settings.Default.BaudRate);
                    Assert.Equal(2, Properties.Settings.Default.UnitType);
                    SerialPortProtocol protocol = Ui.Field<SerialPortProtocol>(login, "serialPortProtocol");
                    Assert.True(protocol.IsOpen);

                    // Closing the main page brings the login page back, and by then the port is
                    // closed and the button reads Connection again.
                    Application.OpenForms.OfType<MainPage>().Single().Close();
                    Ui.Wait(() => login.Visible);
                    Assert.False(protocol.IsOpen);
                    Assert.Equal("Connection", btnOpen.Text);
                    Assert.Empty(messages);
                });
        }

        [Fact]
        public void WithNoReplyConnectionIsCancelledOrTimesOut()
        {
            using (new TestLine(false))
            {
                // With nothing on the far end of the pair, a request gets a reply with an empty
                // value instead of throwing.
                Assert.Empty(TestLine.Request(p => p.Read_working_mode()).Value);
                Ui.Run(messages =>
                {
                    LoginPage login = Ui.ShowLoginPage();
                    Button btnOpen = Ui.Field<Button>(login, "btnOpen");
                    SerialPortProtocol protocol = Ui.Field<SerialPortProtocol>(login, "serialPortProtocol");
                    btnOpen.PerformClick();
                    Assert.Equal("Disconnection", btnOpen.Text);
                    Assert.False(Ui.Field<Button>(login, "btnBootLoader").Enabled);
                    // A second click while the attempt is pending cancels it and closes the port
                    // at once.
                    btnOpen.PerformClick();
                    Assert.Equal("Connection", btnOpen.Text);
                    Assert.False(protocol.IsOpen);

                    // This attempt is left to run out, and the message-box timer in Ui.Run records
                    // the timeout text.
                    btnOpen.PerformClick();
                    Ui.Wait(() => messages.Contains("Connection timeout"));
                    Assert.False(protocol.IsOpen);
                    Assert.Equal("Connection", btnOpen.Text);
                    Assert.True(Ui.Field<Button>(login, "btnBootLoader").Enabled);
                    Assert.True(login.Visible);
                });
            }
        }

        [Fact]
        public void ReplyFramesAreCheckedAndRead()
        {
            // The Dallas/Maxim CRC-8 check value.
            Assert.Equal(0xA1, SerialPortProtocol.CRC8(Encoding.ASCII.GetBytes("123456789"), 9));

            byte[] frame = { 0x3E, 0x01, 0xA1, 0x01, 0x00 };
            frame[4] = SerialPortProtocol.CRC8(frame, 4);
            SerialPortProtocol.ReceiveMessageData reply = new SerialPortProtocol.ReceiveMessageData(frame);
            Assert.False(reply.CRC8IsError());
            Assert.Equal(0xA1, reply.Code());
            Assert.Equal("01", reply.Data(1));
            Assert.Equal("", reply.Data(2));

            // The reply reads the array it was built from, so spoiling a data byte afterwards
            // makes its CRC check fail.
            frame[3] = 0x00;
            Assert.True(reply.CRC8IsError());
            // A frame cut short before its CRC byte also counts as an error, and an empty frame
            // gives -1 from the boot-loader confirmation.
            Assert.True(new SerialPortProtocol.ReceiveMessageData(new byte[] { 0x3E, 0x01, 0xA1 }).CRC8IsError());
            Assert.Equal(-1, new SerialPortProtocol.ReceiveMessageData(new byte[0]).BootLoaderConfirm());
        }
    }
}
