/*
 * Creates a ListView whose window is moved under the message-only parent (HWND_MESSAGE) as soon as
 * its handle exists, so it can receive window messages without being shown. Each message it
 * receives is also written to the console.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DalmeRex
{
    class CustomListVIew : ListView
    {

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        public CustomListVIew()
        {
            // Reading Handle forces the native window to be created now, which raises
            // OnHandleCreated and performs the reparenting during construction.
            IntPtr nHandle = this.Handle;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ChangeToMessageOnlyWindow();
        }

        private void ChangeToMessageOnlyWindow()
        {
            IntPtr messageOnlyWindow = new IntPtr(-3); // HWND_MESSAGE
            SetParent(this.Handle, messageOnlyWindow); // 부모 => 메시지 전용 윈도우
        }


        protected override void WndProc(ref Message m)
        {
            Console.Write("erro catch" + m.Msg.ToString());
            base.WndProc(ref m);
        }

    }
}
