using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelsaRia.Class.TalveRa.FuelLevelSensor;
using Xunit;

namespace TelsaRia.Tests
{
    public class BootLoaderTests
    {
        /// <summary>
        /// A firmware file of blocks, one a line in hex, each ending in the byte that makes the
        /// block's bytes add up to 0 modulo 256; the block at badBlock gets a wrong one.
        /// </summary>
        static string FirmwareFile(string folder, string name, int badBlock = -1)
        {
            string[] lines = Enumerable.Range(0, 8).Select(block =>
            {
                byte[] bytes = Enumerable.Range(0, 17).Select(i => (byte)(block * 31 + i * 7)).ToArray();
                bytes[16] = (byte)(-bytes.Take(16).Sum(b => b) + (block == badBlock ? 1 : 0));
                return SerialPortProtocol.ByteToHex(bytes);
            }).ToArray();
            string file = Path.Combine(folder, name);
            File.WriteAllText(file, string.Join("\n", lines) + "\n");
            return file;
        }

        /// <summary>
        /// The boot loader page (a new one unless given) with the file chosen, as "Browser ..."
        /// leaves it.
        /// </summary>
        static BootLoaderPage ShowWithFile(string file, BootLoaderPage page = null)
        {
            if (page == null)
            {
                page = new BootLoaderPage(false);
                page.Show();
            }
            Ui.Field<ComboBox>(page, "comBoxComPort").SelectedItem = TestLine.Port;
            Ui.Field<TextBox>(page, "txBoxFirmwareFilePath").Text = file;
            BootLoader bootLoader = new BootLoader();
            bootLoader.SetData(page.ReadFile(file));
            Ui.SetField(page, "bootLoader", bootLoader);
            return page;
        }

        [Fact]
        public void ProgramSendsEveryBlockOfTheFile()
        {
            using (TestLine line = new TestLine(true, "--firmware", "C051V2.1", "--blocks", "blocks.txt"))
                Ui.Run(messages =>
                {
                    string blocks = Path.Combine(line.Folder, "blocks.txt");
                    string file = FirmwareFile(line.Folder, "FLS_C051_V2.2.enc");
                    BootLoaderPage page = ShowWithFile(file);
                    Ui.Field<Button>(page, "btnProgram").PerformClick();

                    Ui.Wait(() => messages.Contains("Firmware upgrade successful"));
                    Assert.Equal(File.ReadAllText(file), File.ReadAllText(blocks));
                    Assert.Equal(100, Ui.Field<BasicProgressBar>(page, "progressBar").Value);
                    Assert.Equal("Program", Ui.Field<Button>(page, "btnProgram").Text);
                });
        }

        [Fact]
        public void ProgramRefusesAMismatchedFileAndEndsOnARejectedBlock()
        {
            using (TestLine line = new TestLine(true, "--firmware", "C051V2.1", "--blocks", "blocks.txt"))
                Ui.Run(messages =>
                {
                    string blocks = Path.Combine(line.Folder, "blocks.txt");
                    BootLoaderPage page = ShowWithFile(FirmwareFile(line.Folder, "FLS_030_V1.0.enc"));
                    Button btnProgram = Ui.Field<Button>(page, "btnProgram");
                    btnProgram.PerformClick();
                    Assert.Contains("C051", messages.Single());
                    Assert.Equal("Program", btnProgram.Text);
                    Assert.False(File.Exists(blocks));
                    page.Close();

                    messages.Clear();
                    page = ShowWithFile(FirmwareFile(line.Folder, "FLS_C051_V2.2.enc", badBlock: 3));
                    btnProgram = Ui.Field<Button>(page, "btnProgram");
                    btnProgram.PerformClick();
                    Ui.Wait(() => messages.Contains("Firmware upgrade file error!"));
                    Assert.Equal(System.Drawing.Color.Red, Ui.Field<BasicProgressBar>(page, "progressBar").ForeColor);
                    Assert.True(btnProgram.Enabled);
                    Assert.Equal("Program", btnProgram.Text);
                    Assert.Equal(3, File.ReadAllLines(blocks).Length);
                });
        }

        [Fact]
        public void WithNoReplyProgramOnlyWarnsAndClosingThePageBringsBackTheLogin()
        {
            using (TestLine line = new TestLine(false))
                Ui.Run(messages =>
                {
                    LoginPage login = Ui.ShowLoginPage();
                    Ui.Field<Button>(login, "btnBootLoader").PerformClick();
                    Assert.False(login.Visible);
                    BootLoaderPage page = ShowWithFile(FirmwareFile(line.Folder, "FLS_C051_V2.2.enc"), Application.OpenForms.OfType<BootLoaderPage>().Single());
                    Button btnProgram = Ui.Field<Button>(page, "btnProgram");
                    btnProgram.PerformClick();
                    Assert.Equal("Please connect the sensor to the portable configurator", messages.Single());
                    Assert.Equal("Program", btnProgram.Text);
                    Assert.True(Ui.Field<Button>(page, "btnBrowserFile").Enabled);

                    // Another form open beside the page is closed with it.
                    Form other = new Form();
                    other.Show();
                    page.Close();
                    Ui.Wait(() => login.Visible);
                    Assert.True(other.IsDisposed);
                });
        }

        [Fact]
        public void BlocksAreTakenInOrderWithTheirShare()
        {
            BootLoader bootLoader = new BootLoader();
            Assert.Equal(BootLoader.Status.Stop, bootLoader.WriteStatus);
            bootLoader.SetData("AA01\r\nBB02\n\nCC03\nDD04\n");

            Assert.Equal("AA01", bootLoader.GetNextData);
            Assert.True(bootLoader.IsFirst);
            Assert.Equal(25, bootLoader.CurrentIndex);
            Assert.Equal("BB02", bootLoader.GetNextData);
            Assert.False(bootLoader.IsFirst);
            Assert.Equal("CC03", bootLoader.GetNextData);
            Assert.Equal("DD04", bootLoader.GetNextData);
            Assert.Equal(100, bootLoader.CurrentIndex);
            Assert.False(bootLoader.IsNextData);

            bootLoader.ResetIndex();
            Assert.True(bootLoader.IsNextData);
            Assert.Equal("AA01", bootLoader.GetNextData);
        }
    }
}
