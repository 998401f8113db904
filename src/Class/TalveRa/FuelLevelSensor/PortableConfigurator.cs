namespace TelsaRia.Class.TalveRa.FuelLevelSensor
{
    /// <summary>
    /// The portable configurator between the PC and the sensor. Its interface mode values match
    /// LoginPage.FuelLevelSensor.Type, so the saved UnitType reads back as the same interface.
    /// </summary>
    public class PortableConfigurator
    {
        public enum CurrentMode
        {
            RS485 = 1,
            RS232 = 2
        }
    }
}
