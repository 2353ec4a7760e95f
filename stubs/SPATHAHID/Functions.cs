// Stand-in for the mouse and its HID library (SPATHAHID.Functions). Neither can be had here, so
// this simulates a mouse: it keeps the mouse's 64 KiB memory and answers every feature report
// the window sends from the request and from what was written before. The memory lasts from one
// start to the next in a file under the user's local application data.
using System;
using System.IO;
using System.Threading;

namespace SPATHAHID
{
    public static class Functions
    {
        private const byte MouseFirmware = 69, ReceiverFirmware = 32, RFFirmware = 66;

        // The simulated mouse's battery is full.
        private const byte BatteryLevel = 100;

        private static readonly string StoreFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SPATHA", "SimulatedMouse.bin");

        private static readonly byte[] Memory = Load();

        // True between the commands that enter and leave a transfer; the memory is stored when
        // it ends, not after each of its writes.
        private static bool InTransfer;

        // The answer to the last lighting-status query, which GetFeature hands back.
        private static byte[] LightingAnswer;

        private static byte[] Load()
        {
            if (File.Exists(StoreFile))
            {
                byte[] stored = File.ReadAllBytes(StoreFile);
                if (stored.Length == 0x10000) return stored;
            }
            // A new mouse, not yet set up: 0 below 0x0700, where the first start's seed writes
            // only the non-zero bytes of the default image; erased (0xFF) from 0x0700, past the six
            // profile blocks, where the macros are kept and where the window takes 0xFF as not yet
            // written; and its battery's full-charge level at 0x00D6.
            byte[] memory = new byte[0x10000];
            for (int i = 0x700; i < memory.Length; i++) memory[i] = 0xFF;
            memory[0xD6] = 100;
            return memory;
        }

        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            File.WriteAllBytes(StoreFile, Memory);
        }

        private static void Store(int address, byte value)
        {
            Memory[address & 0xFFFF] = value;
            if (!InTransfer) Save();
        }

        /// <summary>Sends a feature report that has no answer.</summary>
        public static void SetFeature(byte[] data, string path)
        {
            HIDSetFeature(data, path, data[0], 0, 0);
        }

        /// <summary>Sends a feature report and returns the mouse's answer, B0 first when it is
        /// understood.</summary>
        public static byte[] HIDSetFeature(byte[] data, string path, int reportId, int reserved, int delay)
        {
            byte[] reply = new byte[32];
            lock (Memory)
            {
                int address = data.Length > 3 ? data[2] | data[3] << 8 : 0;
                switch (data.Length > 1 ? data[1] : 0)
                {
                    case 0xDB: // read a block
                        reply[1] = data[2];
                        reply[2] = data[3];
                        for (int i = 0; i < 28; i++) reply[4 + i] = Memory[(address + i) & 0xFFFF];
                        break;
                    case 0xDE: // write a byte
                        Store(address, data[4]);
                        reply[1] = 0xC1;
                        reply[2] = data[2];
                        reply[3] = data[3];
                        reply[4] = data[4];
                        break;
                    case 0xDF: // read a byte
                        reply[1] = 0xC0;
                        reply[2] = data[2];
                        reply[3] = data[3];
                        reply[4] = Memory[address];
                        break;
                    case 0xC4: // controls
                        if (data[2] == 0x14 && data[4] == 0x02) InTransfer = true;
                        if (data[2] == 0x14 && data[4] == 0x01)
                        {
                            InTransfer = false;
                            Save();
                        }
                        if (data[2] == 0x06)
                        {
                            // Nothing else holds the lighting, so byte 2 of the answer stays 0.
                            LightingAnswer = new byte[] { 0xB0, 0x06, 0x00 };
                        }
                        Array.Copy(data, 1, reply, 1, Math.Min(data.Length - 1, 4));
                        break;
                    default:
                        return reply;
                }
            }
            reply[0] = 0xB0;
            return reply;
        }

        /// <summary>Reads a feature report: the answer to the last lighting-status query.</summary>
        public static byte[] GetFeature(int reportId, string path, int length)
        {
            byte[] reply = new byte[length];
            lock (Memory)
            {
                if (LightingAnswer != null) Array.Copy(LightingAnswer, reply, Math.Min(length, LightingAnswer.Length));
            }
            return reply;
        }

        public static void DelayTime(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        /// <summary>Makes a profile the active one: the low nibble of address 0x0019.</summary>
        public static void ChangeProfile(string path, int profile, int delay)
        {
            lock (Memory)
            {
                Store(0x19, (byte)(Memory[0x19] & 0xF0 | profile & 0x0F));
            }
        }

        /// <summary>Keeps the profile-enable mask, beside the active profile.</summary>
        public static void WriteProfileEN(string path, byte mask)
        {
            lock (Memory)
            {
                Store(0x1A, mask);
            }
        }

        /// <summary>Makes the written settings take effect: the mouse keeps them.</summary>
        public static void ENSPATHASetting(string path)
        {
            lock (Memory)
            {
                Save();
            }
        }

        /// <summary>B0, then at [4] the battery level, a full battery's; [5] and [6], the
        /// charging flags, stay 0.</summary>
        public static byte[] GetPowerStatus(string path)
        {
            return new byte[] { 0xB0, 0, 0, 0, BatteryLevel, 0, 0 };
        }

        /// <summary>B0, then at [3] the firmware version of the receiver, for a receiver path,
        /// or else of the mouse.</summary>
        public static byte[] GetFirmwareVer(string path)
        {
            bool receiver = path.ToUpper().Contains("_1824");
            return new byte[] { 0xB0, 0, 0, receiver ? ReceiverFirmware : MouseFirmware };
        }

        /// <summary>B0, then at [3] the wireless firmware version of the mouse; nothing when the
        /// path names a receiver whose mouse is switched off (&amp;mouseoff).</summary>
        public static byte[] GetRFFirmwareVer(string path)
        {
            if (path.ToUpper().Contains("&MOUSEOFF")) return new byte[0];
            return new byte[] { 0xB0, 0, 0, RFFirmware };
        }
    }
}
