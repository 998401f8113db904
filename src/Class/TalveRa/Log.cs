using System.Collections.Generic;
using System.IO;
using TelsaRia.Class.TalveRa.FuelLevelSensor;

namespace TelsaRia.Class.TalveRa
{
    public class Log
    {
        /// <summary>
        /// Reads a sensor test log, one reply frame in hex a line, and writes the frames whose
        /// CRC8 is right to "name.csv" in the folder: the code, then the data bytes, in hex.
        /// </summary>
        public void ReadSensorTestData(string file, string folder)
        {
            List<string> rows = new List<string>();
            foreach (string line in File.ReadAllLines(file))
            {
                SerialPortProtocol.ReceiveMessageData frame = new SerialPortProtocol.ReceiveMessageData(SerialPortProtocol.HexToByte(line));
                if (frame.CRC8IsError())
                    continue;
                List<string> fields = new List<string> { SerialPortProtocol.ByteToHex(new byte[] { (byte)frame.Code() }) };
                for (int n = 1; frame.Data(n) != ""; n++)
                    fields.Add(frame.Data(n));
                rows.Add(string.Join(",", fields));
            }
            File.WriteAllLines(Path.Combine(folder, Path.GetFileNameWithoutExtension(file) + ".csv"), rows);
        }
    }
}
