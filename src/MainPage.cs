using System.Linq;
using System.Windows.Forms;
using TelsaRia.Class.TalveRa.FuelLevelSensor;

namespace TelsaRia
{
    /// <summary>
    /// The page a login opens. It takes over the port that the login left open.
    /// </summary>
    public class MainPage : BackgroundPage
    {
        private readonly SerialPortProtocol serialPortProtocol;

        public MainPage(SerialPortProtocol serialPortProtocol)
        {
            this.serialPortProtocol = serialPortProtocol;
            this.Name = "MainPage";
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.FormClosed += MainPage_FormClosed;
        }

        private void MainPage_FormClosed(object sender, FormClosedEventArgs e)
        {
            serialPortProtocol.Close();
            ShowLoginPage();
        }

        /// <summary>
        /// Shows the hidden login page again through Start, as the boot loader page does on close.
        /// </summary>
        public static void ShowLoginPage()
        {
            foreach (LoginPage loginPage in Application.OpenForms.OfType<LoginPage>().ToList())
            {
                loginPage.Visible = true;
                loginPage.Start();
            }
        }
    }
}
