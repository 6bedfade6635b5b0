using System;
using System.Runtime.InteropServices;
using System.Text;

namespace csharp.activex.epscln
{
    /// <summary>
    /// Sequential layout and field order must match the Win32 COPYDATASTRUCT, or the receiving
    /// window reads the wrong fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }

    public class MessageHelper
    {
        private const int WM_COPYDATA = 0x4A;

        [DllImport("user32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        public int getWindowId(string className, string windowName)
        {
            // Returns 0 when no window matches.
            return FindWindow(className, windowName);
        }

        public int sendWindowsStringMessage(int hWnd, int wParam, string msg)
        {
            COPYDATASTRUCT cds;
            cds.dwData = IntPtr.Zero;
            cds.lpData = msg;
            // LPStr marshals in the system's ANSI encoding, closed by a zero byte
            cds.cbData = Encoding.Default.GetByteCount(msg) + 1;
            // Blocks until the target window handles WM_COPYDATA, so the marshalled string stays
            // valid for the call.
            return SendMessage(hWnd, WM_COPYDATA, wParam, ref cds);
        }
    }
}
