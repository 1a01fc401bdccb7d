/*
 * Imports user32 GetWindowRect, which fills RECT with a window's bounds in screen coordinates, its
 * fields laid out in order as Left, Top, Right, Bottom.
 */
using System;

namespace DalmeRex.ui {
    internal static class NativeMethods {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

        public struct RECT {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
