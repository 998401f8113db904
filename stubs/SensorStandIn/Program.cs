// Stand-in for the hardware: a portable configurator with a fuel level sensor behind it, on
// the far end of a socat pty pair whose other end the program opens as its serial port.
// It keeps its own state (address, interface mode, firmware and configurator versions), checks
// each request's CRC8, answers from that state, and ignores frames it cannot check. A reset
// puts the sensor (or the configurator) into its boot loader, which answers the handshakes,
// checks each firmware block by its last byte (the bytes of a block add up to 0 modulo 256),
// answers accepted or rejected, and writes the accepted blocks, one hex line each, to the
// --blocks file. After 3 s without a frame the boot loader starts the firmware again.
//
// mono SensorStandIn.exe --port PATH [--address 1] [--mode 232|485] [--firmware C051V2.1]
//                        [--configurator PC1.5] [--blocks FILE]
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace SensorStandIn
{
    static class Program
    {
        const byte RequestPrefix = 0x68, P1Prefix = 0x31, ReplyPrefix = 0x3E, Broadcast = 0xFF;
        const int BootCodeSize = 0x1000;

        static byte address = 1;
        static byte mode = 0;                 // 0 RS232, 1 RS485
        static string firmware = "C051V2.1";
        static string configurator = "PC1.5";
        static string blocksFile;
        // null while the firmware runs, else the boot loader's handshake byte: 0xA7 the sensor's,
        // 0xA9 the configurator's.
        static byte? bootLoader;
        static bool oldFirmware;
        static DateTime lastFrame = DateTime.Now;

        static void Main(string[] args)
        {
            string port = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = args[i + 1]; break;
                    case "--address": address = byte.Parse(args[i + 1]); break;
                    case "--mode": mode = (byte)(args[i + 1] == "485" ? 1 : 0); break;
                    case "--firmware": firmware = args[i + 1]; break;
                    case "--configurator": configurator = args[i + 1]; break;
                    case "--blocks": blocksFile = args[i + 1]; break;
                }
            }
            using (FileStream line = new FileStream(port, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
            {
                byte[] buffer = new byte[4096];
                int count;
                // The program writes each frame at once, and the pty hands it over in one read.
                while ((count = line.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] reply = Answer(buffer.Take(count).ToArray());
                    if (reply != null)
                    {
                        line.Write(reply, 0, reply.Length);
                        line.Flush();
                    }
                }
            }
        }

        static byte[] Answer(byte[] frame)
        {
            if (bootLoader != null && (DateTime.Now - lastFrame).TotalSeconds > 3)
                bootLoader = null;
            lastFrame = DateTime.Now;
            return bootLoader == null ? Request(frame) : BootLoader(frame);
        }

        static byte[] Request(byte[] frame)
        {
            int last = frame.Length - 1;
            if (frame.Length < 4 || (frame[0] != RequestPrefix && frame[0] != P1Prefix) || Crc8(frame, last) != frame[last])
                return null;
            if (frame[1] != Broadcast && frame[1] != address)
                return null;
            switch (frame[2])
            {
                case 0x04: return Reply(0x04, address);
                case 0xA1: return Reply(0xA1, mode);
                case 0xA2:
                    if (frame.Length < 5)
                        return null;
                    mode = frame[3];
                    Console.WriteLine("Interface mode " + (mode == 1 ? "RS485" : "RS232"));
                    return Reply(0xA2, mode);
                case 0x1C: return Reply(0x1C, Encoding.ASCII.GetBytes(firmware));
                case 0xA3: return Reply(0xA3, Encoding.ASCII.GetBytes(configurator));
                case 0xA5: return EnterBootLoader(0xA7);
                case 0xA6: return EnterBootLoader(0xA9);
            }
            return null;
        }

        static byte[] Reply(byte code, params byte[] data)
        {
            byte[] reply = new byte[] { ReplyPrefix, address, code }.Concat(data).Concat(new byte[1]).ToArray();
            reply[reply.Length - 1] = Crc8(reply, reply.Length - 1);
            return reply;
        }

        // A device restarting into its boot loader sends no reply.
        static byte[] EnterBootLoader(byte handshake)
        {
            bootLoader = handshake;
            if (blocksFile != null)
                File.WriteAllText(blocksFile, "");
            Console.WriteLine("Boot loader " + handshake.ToString("X2"));
            return null;
        }

        static byte[] BootLoader(byte[] frame)
        {
            if (frame.Length == 1 && frame[0] == 0x55)
            {
                oldFirmware = true;
                return frame;
            }
            if (frame.Length == 1 && frame[0] == bootLoader)
            {
                oldFirmware = false;
                byte[] id = BitConverter.GetBytes(address + 0x10000000).Reverse().ToArray();
                byte[] reply = new byte[] { frame[0], 0x02 }.Concat(id).Concat(new[] { (byte)(BootCodeSize >> 8), (byte)(BootCodeSize & 0xFF) }).ToArray();
                ushort crc = Crc16(reply);
                return reply.Concat(new[] { (byte)(crc >> 8), (byte)crc }).ToArray();
            }
            bool accepted = frame.Aggregate(0, (sum, b) => sum + b) % 256 == 0;
            if (accepted && blocksFile != null)
                File.AppendAllText(blocksFile, BitConverter.ToString(frame).Replace("-", "") + "\n");
            Console.WriteLine("Block of " + frame.Length + " bytes " + (accepted ? "accepted" : "rejected"));
            if (oldFirmware)
                return new byte[] { (byte)(accepted ? 0x11 : 0x12) };
            return new byte[] { (byte)(accepted ? 0xA8 : 0xA9) };
        }

        // Dallas/Maxim CRC-8, as the program's requests carry.
        static byte Crc8(byte[] bytes, int count)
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

        // CRC-16/MODBUS of the handshake reply.
        static ushort Crc16(byte[] bytes)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }
}
