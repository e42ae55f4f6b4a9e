/*
 * Declares two user32 functions through P/Invoke. GetCursorPos fills a System.Drawing.Point, and
 * GetWindowRect fills RECT with a window's screen bounds.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Retail.Util
{
    public class WinAPI
    {
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(ref Point lpPoint);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// Sequential layout keeps the four ints in Win32 RECT order; X and Y only alias Left and
        /// Top.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public int X { get { return Left; } }
            public int Y { get { return Top; } }
        }
    }
}
