// Stand-in for ConvenientLib's low-level keyboard hook. A Windows hook sees the keys of the whole
// system; this one sees the key messages that reach this program's own windows, through
// Application.AddMessageFilter. The handler gets the key and whether it is a key-down; when it
// returns true, the message is swallowed.
using System;
using System.Windows.Forms;

namespace ConvenientLib.Hooks
{
    public class KeyboardHook : IMessageFilter
    {
        const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;

        readonly Func<Keys, bool, bool> handler;

        public KeyboardHook(Func<Keys, bool, bool> handler)
        {
            this.handler = handler;
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_KEYDOWN:
                case WM_SYSKEYDOWN:
                    return handler((Keys)(int)m.WParam, true);
                case WM_KEYUP:
                case WM_SYSKEYUP:
                    return handler((Keys)(int)m.WParam, false);
            }
            return false;
        }

        public void UnHook()
        {
            Application.RemoveMessageFilter(this);
        }
    }
}
