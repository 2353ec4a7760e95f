using System.Collections.Generic;

namespace Macro
{
    /// <summary>
    /// Key tables for button and macro assignment. Each key is known by its name, its Windows
    /// virtual-key code (the code a captured key event and a .GMAC line carry) and the HID usage
    /// that the mouse stores for it.
    /// </summary>
    public class Macro
    {
        /// <summary>
        /// One captured key event, as the host hands it to MainWindow.GetKey. Kcode is the key's
        /// virtual-key code as hex text.
        /// </summary>
        public class Macrox
        {
            public string Button;
            public string Action;
            public string Delay;
            public string Kcode;
        }

        /// <summary>
        /// The action text of a key press, as captured key events and .GMAC lines write it.
        /// </summary>
        public static string S75 = "Press";

        private static readonly List<(byte Usage, int Code, string Name)> Keys = BuildKeys();

        /// <summary>
        /// The modifier keys, HID usages 0xE0..0xE7: left Ctrl, Shift, Alt, Win, then right Ctrl,
        /// Shift, Alt, Win.
        /// </summary>
        public static string[] BE0 = GetKeyData(0xE0);
        public static string[] BE1 = GetKeyData(0xE1);
        public static string[] BE2 = GetKeyData(0xE2);
        public static string[] BE3 = GetKeyData(0xE3);
        public static string[] BE4 = GetKeyData(0xE4);
        public static string[] BE5 = GetKeyData(0xE5);
        public static string[] BE6 = GetKeyData(0xE6);
        public static string[] BE7 = GetKeyData(0xE7);

        private static List<(byte, int, string)> BuildKeys()
        {
            var keys = new List<(byte, int, string)>();
            for (int i = 0; i < 26; i++) keys.Add(((byte)(0x04 + i), 'A' + i, ((char)('A' + i)).ToString()));
            for (int i = 0; i < 9; i++) keys.Add(((byte)(0x1E + i), '1' + i, ((char)('1' + i)).ToString()));
            keys.Add((0x27, '0', "0"));
            keys.Add((0x28, 0x0D, "Enter"));
            keys.Add((0x29, 0x1B, "Esc"));
            keys.Add((0x2A, 0x08, "Backspace"));
            keys.Add((0x2B, 0x09, "Tab"));
            keys.Add((0x2C, 0x20, "Space"));
            keys.Add((0x2D, 0xBD, "-"));
            keys.Add((0x2E, 0xBB, "="));
            keys.Add((0x2F, 0xDB, "["));
            keys.Add((0x30, 0xDD, "]"));
            keys.Add((0x31, 0xDC, "\\"));
            keys.Add((0x33, 0xBA, ";"));
            keys.Add((0x34, 0xDE, "'"));
            keys.Add((0x35, 0xC0, "`"));
            keys.Add((0x36, 0xBC, ","));
            keys.Add((0x37, 0xBE, "."));
            keys.Add((0x38, 0xBF, "/"));
            keys.Add((0x39, 0x14, "Caps Lock"));
            for (int i = 0; i < 12; i++) keys.Add(((byte)(0x3A + i), 0x70 + i, "F" + (i + 1)));
            keys.Add((0x46, 0x2C, "Print Screen"));
            keys.Add((0x47, 0x91, "Scroll Lock"));
            keys.Add((0x48, 0x13, "Pause"));
            keys.Add((0x49, 0x2D, "Insert"));
            keys.Add((0x4A, 0x24, "Home"));
            keys.Add((0x4B, 0x21, "Page Up"));
            keys.Add((0x4C, 0x2E, "Delete"));
            keys.Add((0x4D, 0x23, "End"));
            keys.Add((0x4E, 0x22, "Page Down"));
            keys.Add((0x4F, 0x27, "Right"));
            keys.Add((0x50, 0x25, "Left"));
            keys.Add((0x51, 0x28, "Down"));
            keys.Add((0x52, 0x26, "Up"));
            keys.Add((0x53, 0x90, "Num Lock"));
            keys.Add((0x54, 0x6F, "Num /"));
            keys.Add((0x55, 0x6A, "Num *"));
            keys.Add((0x56, 0x6D, "Num -"));
            keys.Add((0x57, 0x6B, "Num +"));
            // Windows gives the keypad Enter the same code as Enter, so a code finds Enter and
            // only the name finds this one.
            keys.Add((0x58, 0x0D, "Num Enter"));
            for (int i = 0; i < 9; i++) keys.Add(((byte)(0x59 + i), 0x61 + i, "Num " + (i + 1)));
            keys.Add((0x62, 0x60, "Num 0"));
            keys.Add((0x63, 0x6E, "Num ."));
            keys.Add((0x64, 0xE2, "ISO \\"));
            keys.Add((0x65, 0x5D, "Menu"));
            for (int i = 0; i < 12; i++) keys.Add(((byte)(0x68 + i), 0x7C + i, "F" + (i + 13)));
            keys.Add((0xE0, 0xA2, "Left Ctrl"));
            keys.Add((0xE1, 0xA0, "Left Shift"));
            keys.Add((0xE2, 0xA4, "Left Alt"));
            keys.Add((0xE3, 0x5B, "Left Win"));
            keys.Add((0xE4, 0xA3, "Right Ctrl"));
            keys.Add((0xE5, 0xA1, "Right Shift"));
            keys.Add((0xE6, 0xA5, "Right Alt"));
            keys.Add((0xE7, 0x5C, "Right Win"));
            return keys;
        }

        /// <summary>
        /// The data of the key with this HID usage; [0] is its name. A usage outside the table,
        /// such as 0 for "no key", has an empty name.
        /// </summary>
        public static string[] GetKeyData(byte usage)
        {
            foreach (var key in Keys)
            {
                if (key.Usage == usage) return new[] { key.Name };
            }
            return new[] { "" };
        }

        /// <summary>
        /// The byte the mouse stores for a key event: the key's HID usage, found by its
        /// virtual-key code, else by its name, else 0 (no key). A macro plays each key byte as a
        /// toggle, pressing a key that is up and letting go of one that is down, so a release is
        /// stored as the same byte as its press.
        /// </summary>
        public static byte GetKeyScanCode(string keyName, string action, int code)
        {
            foreach (var key in Keys)
            {
                if (key.Code == code) return key.Usage;
            }
            foreach (var key in Keys)
            {
                if (key.Name == keyName) return key.Usage;
            }
            return 0;
        }
    }
}
