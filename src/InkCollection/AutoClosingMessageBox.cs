/*
 * Shows a modal message box that closes itself after a timeout. The constructor starts a one-shot
 * thread-pool timer and then blocks inside MessageBox.Show. If the timer fires first, its callback
 * looks for a top-level window whose title equals the caption and sends it WM_CLOSE, and that
 * makes Show return.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace InkCollection
{
    public class AutoClosingMessageBox
    {
        const int WM_CLOSE = 0x0010;

        System.Threading.Timer _timeoutTimer;
        string _caption;

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        AutoClosingMessageBox(string text, string caption, int timeout)
        {
            _caption = caption;
            // The due time is the timeout in milliseconds and the period is Infinite, so the
            // callback runs at most once.
            _timeoutTimer = new System.Threading.Timer(OnTimerElapsed,
                null, timeout, System.Threading.Timeout.Infinite);
            System.Windows.Forms.MessageBox.Show(text, caption);
            // A box the user closed early is not looked for later, when another may have its caption.
            _timeoutTimer.Dispose();
        }

        public static void Show(string text, string caption, int timeout)
        {
            // All the work happens in construction, so this call returns only after the box has
            // closed.
            new AutoClosingMessageBox(text, caption, timeout);
        }

        void OnTimerElapsed(object state)
        {
            // The window is matched by title alone, with a null class name, so the caption is the
            // only key that links the timer to the box.
            IntPtr mbWnd = FindWindow(null, _caption);
            if (mbWnd != IntPtr.Zero)
                SendMessage(mbWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            _timeoutTimer.Dispose();
        }

    }
}
