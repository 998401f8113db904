using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace TelsaRia.Class.TalveRa.FuelLevelSensor
{
    /// <summary>
    /// Requests to the portable configurator and the fuel level sensor behind it. A request is
    /// [prefix][address][code][data...][CRC8] and its reply is [0x3E][address][code][data...][CRC8];
    /// the boot loader's handshakes and blocks are raw bytes. Each request is written, then its
    /// reply is read until the constructor's timeout, or until the line goes quiet after it.
    /// </summary>
    public class SerialPortProtocol
    {
        // The frames' byte values, all in one place.
        const byte RequestPrefix = 0x68;
        const byte P1Prefix = 0x31;
        const byte BroadcastAddress = 0xFF;
        const byte CodeReadAddress = 0x04;
        const byte CodeFirmwareVersion = 0x1C;
        const byte CodeReadWorkingMode = 0xA1;
        const byte CodeSetWorkingMode = 0xA2;
        const byte CodeConfiguratorVersion = 0xA3;
        const byte CodeSensorReset = 0xA5;
        const byte CodeConfiguratorReset = 0xA6;
        const byte ModeRS232 = 0x00;
        const byte ModeRS485 = 0x01;
        const byte Handshake55Byte = 0x55;
        const byte HandshakeA7Byte = 0xA7;
        const byte HandshakeA9Byte = 0xA9;
        // The reply has ended once no byte has come for this long.
        const int QuietMilliseconds = 20;

        public bool isDebug;
        public bool auto_change_model;
        public bool stopHandshake;
        public event EventHandler<ErrorMessageEventArgs> OnErrorSerialPort;

        private readonly SerialPort serialPort = new SerialPort();
        private readonly int replyTimeout;

        public SerialPortProtocol(bool isDebug, int replyTimeout)
        {
            this.isDebug = isDebug;
            this.replyTimeout = replyTimeout;
        }

        public string PortName
        {
            get { return serialPort.PortName; }
            set { serialPort.PortName = value; }
        }

        public int BaudRate
        {
            get { return serialPort.BaudRate; }
            set { serialPort.BaudRate = value; }
        }

        public bool IsOpen
        {
            get { return serialPort.IsOpen; }
        }

        public bool Open(string portName, int baudRate)
        {
            try
            {
                PortName = portName;
                BaudRate = baudRate;
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
            return Open();
        }

        /// <summary>
        /// Opens the port with the stored name and rate; a failure is reported through
        /// OnErrorSerialPort.
        /// </summary>
        public bool Open()
        {
            try
            {
                serialPort.Open();
                return true;
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
        }

        private bool Error(Exception ex)
        {
            if (OnErrorSerialPort != null)
                OnErrorSerialPort(this, new ErrorMessageEventArgs(ex.Message));
            return false;
        }

        public void Close()
        {
            try
            {
                serialPort.Close();
            }
            catch { }
        }

        public void ClearAllBufferSerialPortData()
        {
            try
            {
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
            }
            catch { }
        }

        public ReceiveMessageData Read_working_mode() { return Request(RequestPrefix, CodeReadWorkingMode); }
        public ReceiveMessageData Read_Address() { return Request(RequestPrefix, CodeReadAddress); }
        public ReceiveMessageData FirmwareVersion() { return Request(RequestPrefix, CodeFirmwareVersion); }
        public ReceiveMessageData PortableConfiguratorVersion() { return Request(RequestPrefix, CodeConfiguratorVersion); }
        public ReceiveMessageData PortableConfigurator232() { return Request(RequestPrefix, CodeSetWorkingMode, ModeRS232); }
        public ReceiveMessageData PortableConfigurator485() { return Request(RequestPrefix, CodeSetWorkingMode, ModeRS485); }

        // A reset restarts the device into its boot loader; the "31" forms are the P1 command set.
        public ReceiveMessageData FuelLevelSensorReset() { return Request(RequestPrefix, CodeSensorReset); }
        public ReceiveMessageData FuelLevelSensorRestart31() { return Request(P1Prefix, CodeSensorReset); }
        public ReceiveMessageData PortableConfiguratorReset() { return Request(RequestPrefix, CodeConfiguratorReset); }
        public ReceiveMessageData PortableConfiguratorReset31() { return Request(P1Prefix, CodeConfiguratorReset); }

        public ReceiveMessageData BootLoaderHandshake55() { return Handshake(Handshake55Byte); }
        public ReceiveMessageData BootLoaderHandshakeA7() { return Handshake(HandshakeA7Byte); }
        public ReceiveMessageData BootLoaderHandshakeA9() { return Handshake(HandshakeA9Byte); }

        /// <summary>
        /// Sends one block, a line of the firmware file in hex, as its bytes.
        /// </summary>
        public ReceiveMessageData BootLoaderUpgrade(string block)
        {
            return Send(HexToByte(block));
        }

        private ReceiveMessageData Handshake(byte handshake)
        {
            if (stopHandshake)
                return new ReceiveMessageData(new byte[0]);
            return Send(new byte[] { handshake });
        }

        private ReceiveMessageData Request(byte prefix, byte code, params byte[] data)
        {
            byte[] frame = new byte[data.Length + 4];
            frame[0] = prefix;
            frame[1] = BroadcastAddress;
            frame[2] = code;
            data.CopyTo(frame, 3);
            frame[frame.Length - 1] = CRC8(frame, frame.Length - 1);
            return Send(frame);
        }

        /// <summary>
        /// Writes the bytes and reads the reply; a closed port or a failed read gives what came.
        /// </summary>
        private ReceiveMessageData Send(byte[] request)
        {
            List<byte> reply = new List<byte>();
            try
            {
                serialPort.DiscardInBuffer();
                serialPort.Write(request, 0, request.Length);
                serialPort.ReadTimeout = replyTimeout;
                byte[] buffer = new byte[256];
                while (true)
                {
                    int count = serialPort.Read(buffer, 0, buffer.Length);
                    for (int i = 0; i < count; i++)
                        reply.Add(buffer[i]);
                    serialPort.ReadTimeout = QuietMilliseconds;
                }
            }
            catch { }
            return new ReceiveMessageData(reply.ToArray());
        }

        /// <summary>
        /// The Dallas/Maxim CRC-8 (polynomial 0x31, reflected) of the first count bytes.
        /// </summary>
        public static byte CRC8(byte[] bytes, int count)
        {
            byte crc = 0;
            for (int i = 0; i < count; i++)
            {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (byte)((crc >> 1) ^ 0x8C) : (byte)(crc >> 1);
            }
            return crc;
        }

        public static string ByteToHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        public static byte[] HexToByte(string hex)
        {
            hex = hex.Replace(" ", "").Trim();
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        public class ReceiveMessageData
        {
            // [prefix][address][code], before the data bytes.
            const int HeaderLength = 3;
            // A7 or A9, 0x02, 4 bytes sensor ID, 2 bytes boot code size, 2 bytes CRC16.
            const int BootHandshakeLength = 10;

            public byte[] Value { get; private set; }

            public ReceiveMessageData(byte[] value)
            {
                Value = value;
            }

            /// <summary>
            /// True for a frame too short to hold a header and a CRC8, or with a wrong CRC8.
            /// </summary>
            public bool CRC8IsError()
            {
                return Value.Length < HeaderLength + 1 || CRC8(Value, Value.Length - 1) != Value[Value.Length - 1];
            }

            public int Code()
            {
                return Value.Length > 2 ? Value[2] : -1;
            }

            /// <summary>
            /// The n-th data byte, counted from 1, as two hex digits; "" past the data.
            /// </summary>
            public string Data(int n)
            {
                int index = HeaderLength + n - 1;
                if (n < 1 || index >= Value.Length - 1)
                    return "";
                return ByteToHex(new byte[] { Value[index] });
            }

            public bool Handshake55()
            {
                return Value.Length > 0 && Value[0] == Handshake55Byte;
            }

            public bool HandshakeA7()
            {
                return BootHandshake(HandshakeA7Byte);
            }

            public bool HandshakeA9()
            {
                return BootHandshake(HandshakeA9Byte);
            }

            private bool BootHandshake(byte handshake)
            {
                return Value.Length >= BootHandshakeLength && Value[0] == handshake && Value[1] == 0x02;
            }

            /// <summary>
            /// The boot loader's answer to a block, or -1 for no answer.
            /// </summary>
            public int BootLoaderConfirm()
            {
                return Value.Length > 0 ? Value[0] : -1;
            }
        }

        public class ErrorMessageEventArgs : EventArgs
        {
            public string Value { get; private set; }

            public ErrorMessageEventArgs(string value)
            {
                Value = value;
            }
        }
    }
}
