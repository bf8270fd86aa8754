// Small working replacement for the MouseKeyHook package: a global low-level keyboard hook (user32) raising the key events.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
    public class KeyEventArgsExt : KeyEventArgs
    {
        public KeyEventArgsExt(Keys keyData) : base(keyData) { }

        public int ScanCode { get; set; }

        public bool IsExtended { get; set; }
    }

    public interface IKeyboardMouseEvents : IDisposable
    {
        event EventHandler<KeyEventArgsExt> KeyDownExt;
        event EventHandler<KeyEventArgsExt> KeyUpExt;
    }

    public static class Hook
    {
        /// <summary>Hooks the keyboard input of the whole desktop; the calling thread must run a message loop.</summary>
        public static IKeyboardMouseEvents GlobalEvents() { return new GlobalEventsHook(); }

        private class GlobalEventsHook : IKeyboardMouseEvents
        {
            private const int WH_KEYBOARD_LL = 13;
            private const int WM_KEYDOWN = 0x0100;
            private const int WM_KEYUP = 0x0101;
            private const int WM_SYSKEYDOWN = 0x0104;
            private const int WM_SYSKEYUP = 0x0105;
            private const int LLKHF_EXTENDED = 0x01;

            private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

            [StructLayout(LayoutKind.Sequential)]
            private struct KBDLLHOOKSTRUCT
            {
                public int vkCode;
                public int scanCode;
                public int flags;
                public int time;
                public IntPtr dwExtraInfo;
            }

            [DllImport("user32.dll", SetLastError = true)]
            private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

            [DllImport("user32.dll", SetLastError = true)]
            private static extern bool UnhookWindowsHookEx(IntPtr hhk);

            [DllImport("user32.dll")]
            private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

            [DllImport("kernel32.dll")]
            private static extern IntPtr GetModuleHandle(string lpModuleName);

            // Held so the callback is not collected while the hook is installed.
            private readonly LowLevelKeyboardProc callback;
            private IntPtr hookHandle;

            public event EventHandler<KeyEventArgsExt> KeyDownExt;
            public event EventHandler<KeyEventArgsExt> KeyUpExt;

            public GlobalEventsHook()
            {
                callback = OnKeyboardEvent;
                hookHandle = SetWindowsHookEx(WH_KEYBOARD_LL, callback, GetModuleHandle(null), 0);
            }

            /// <summary>Raises the key's event; a handler that sets Handled keeps the key from other programs.</summary>
            private IntPtr OnKeyboardEvent(int nCode, IntPtr wParam, IntPtr lParam)
            {
                if (nCode >= 0)
                {
                    int message = wParam.ToInt32();
                    var data = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
                    var e = new KeyEventArgsExt((Keys)data.vkCode) { ScanCode = data.scanCode, IsExtended = (data.flags & LLKHF_EXTENDED) != 0 };
                    if (message == WM_KEYDOWN || message == WM_SYSKEYDOWN)
                    {
                        KeyDownExt?.Invoke(this, e);
                    }
                    else if (message == WM_KEYUP || message == WM_SYSKEYUP)
                    {
                        KeyUpExt?.Invoke(this, e);
                    }
                    if (e.Handled)
                    {
                        return (IntPtr)1;
                    }
                }
                return CallNextHookEx(hookHandle, nCode, wParam, lParam);
            }

            public void Dispose()
            {
                if (hookHandle != IntPtr.Zero)
                {
                    UnhookWindowsHookEx(hookHandle);
                    hookHandle = IntPtr.Zero;
                }
            }
        }
    }
}
