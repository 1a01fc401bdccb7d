/*
 * Shows a standard message box that closes itself after a timeout. The constructor starts a
 * one-shot timer and then blocks in MessageBox.Show. When the timer fires on a thread-pool thread,
 * it looks up a top-level window by the caption text and sends it WM_CLOSE.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
namespace DalmeRex.common
{
    class AutoClosingMessageBox
    {
        System.Threading.Timer _timeoutTimer;
        string _caption;
        const int WM_CLOSE = 0x0010;

        /// <summary>
        /// timeout is in milliseconds, and an Infinite period makes the timer fire only once.
        /// </summary>
        AutoClosingMessageBox(string text, string caption, int timeout)
        {
            _caption = caption;
            _timeoutTimer = new System.Threading.Timer(OnTimerElapsed,
                null, timeout, System.Threading.Timeout.Infinite);
            System.Windows.Forms.MessageBox.Show(text, caption);
        }
        /// <summary>
        /// Returns only after the box is closed, by the user or by the timer.
        /// </summary>
        public static void Show(string text, string caption, int timeout)
        {
           new AutoClosingMessageBox(text, caption, timeout);
        }

        void OnTimerElapsed(object state)
        {
            // The lookup is by title alone, so the first window with that caption is the one
            // closed; if no window has that title, only the timer is disposed.
            IntPtr mbWnd = FindWindow(null, _caption);
            if (mbWnd != IntPtr.Zero)
            { 
                SendMessage(mbWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
            _timeoutTimer.Dispose();
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
    }
}
