// Stand-in for the BlinkStick device library (BlinkStickDotNet), which belongs to the device's
// maker and is served by no package registry, and for the USB device itself, which isn't
// attached here. It has only the members the program calls.
//
// Which devices are plugged in comes from the text file named by the environment variable
// BLINKSTICK_DEVICES, read again at each FindAll, one device a line:
//     serial product mode
// for example "BS000001-3.1 BlinkStickPro 2". The product is a BlinkStickDeviceEnum name, the
// mode what GetMode answers (0 RGB, 1 Inverse, 2 Multi-LED, 3 Multi-LED Mirror), and the
// version is read from the serial's "-major.minor" suffix. Without the setting no device is
// attached.
//
// Each colour a device is sent is written to standard output as one line
//     serial channel led #RRGGBB
// when it differs from the last colour sent to that LED.
using System;
using System.Collections.Generic;
using System.IO;

namespace BlinkStickDotNet
{
    public enum BlinkStickDeviceEnum
    {
        Unknown,
        BlinkStick,
        BlinkStickPro,
        BlinkStickStrip,
        BlinkStickSquare
    }

    public class BlinkStick
    {
        private static readonly Dictionary<string, string> lastColors = new Dictionary<string, string>();

        private readonly int mode;

        public string Serial { get; private set; }

        public string ManufacturerName { get { return "BlinkStick stand-in"; } }

        public BlinkStickDeviceEnum BlinkStickDevice { get; private set; }

        public int VersionMajor { get; private set; }

        public int VersionMinor { get; private set; }

        private BlinkStick(string serial, BlinkStickDeviceEnum device, int mode)
        {
            this.Serial = serial;
            this.BlinkStickDevice = device;
            this.mode = mode;

            string[] version = serial.Contains("-") ? serial.Substring(serial.LastIndexOf('-') + 1).Split('.') : new string[0];
            int major, minor;
            this.VersionMajor = version.Length > 0 && int.TryParse(version[0], out major) ? major : 0;
            this.VersionMinor = version.Length > 1 && int.TryParse(version[1], out minor) ? minor : 0;
        }

        /// <summary>
        /// The devices listed in the BLINKSTICK_DEVICES file now.
        /// </summary>
        public static BlinkStick[] FindAll()
        {
            List<BlinkStick> devices = new List<BlinkStick>();
            string path = Environment.GetEnvironmentVariable("BLINKSTICK_DEVICES");

            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return devices.ToArray();
            }

            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                {
                    continue;
                }

                BlinkStickDeviceEnum device;
                if (parts.Length < 2 || !Enum.TryParse(parts[1], out device))
                {
                    device = BlinkStickDeviceEnum.Unknown;
                }

                int mode;
                if (parts.Length < 3 || !int.TryParse(parts[2], out mode))
                {
                    mode = 0;
                }

                devices.Add(new BlinkStick(parts[0], device, mode));
            }

            return devices.ToArray();
        }

        /// <summary>
        /// Opens the device; it opens while it is plugged in.
        /// </summary>
        public bool OpenDevice()
        {
            return Array.Exists(FindAll(), d => d.Serial == this.Serial);
        }

        public int GetMode()
        {
            return this.mode;
        }

        /// <summary>
        /// Sets the device's single RGB LED.
        /// </summary>
        public void SetColor(byte r, byte g, byte b)
        {
            this.SetColor(0, 0, r, g, b);
        }

        /// <summary>
        /// Sets one LED on a channel in Multi-LED mode.
        /// </summary>
        public void SetColor(byte channel, byte index, byte r, byte g, byte b)
        {
            string led = string.Format("{0} {1} {2}", this.Serial, channel, index);
            string color = string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);

            lock (lastColors)
            {
                string last;
                if (lastColors.TryGetValue(led, out last) && last == color)
                {
                    return;
                }
                lastColors[led] = color;
                Console.Out.WriteLine("{0} {1}", led, color);
                Console.Out.Flush();
            }
        }
    }
}
