// Stand-in for the MouseKeyHook package: a global keyboard hook whose events nothing raises here.
using System;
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
        public static IKeyboardMouseEvents GlobalEvents() { return new GlobalEventsHook(); }

        private class GlobalEventsHook : IKeyboardMouseEvents
        {
            public event EventHandler<KeyEventArgsExt> KeyDownExt;
            public event EventHandler<KeyEventArgsExt> KeyUpExt;

            public void Dispose() { }
        }
    }
}
