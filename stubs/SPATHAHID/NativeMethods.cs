// Stand-in for the HID library's native calls (SPATHAHID.NativeMethods), part of the simulated
// mouse in Functions.cs: the HID calls answer for the simulated mouse's interface, whose feature
// reports are 9 bytes long. PostMessage is the real Windows call.
using System;
using System.Runtime.InteropServices;

namespace SPATHAHID
{
    public static class NativeMethods
    {
        public struct HidCaps
        {
            public short FeatureReportByteLength;
        }

        /// <summary>Opens the simulated mouse's interface, which the path names by its product
        /// id; any other path fails with -1.</summary>
        public static IntPtr CreateFile(string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template)
        {
            string path = fileName.ToUpper();
            return new IntPtr(path.Contains("_181C") || path.Contains("_1824") ? 1 : -1);
        }

        public static bool HidD_GetPreparsedData(IntPtr handle, ref IntPtr data)
        {
            data = handle;
            return true;
        }

        public static int HidP_GetCaps(IntPtr data, ref HidCaps capabilities)
        {
            capabilities.FeatureReportByteLength = 9;
            return 0;
        }

        public static bool HidD_FreePreparsedData(ref IntPtr data)
        {
            data = IntPtr.Zero;
            return true;
        }

        public static bool CloseHandle(IntPtr handle)
        {
            return true;
        }

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
