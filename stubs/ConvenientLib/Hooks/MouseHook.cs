// Stand-in for ConvenientLib's low-level mouse hook. A Windows hook sees every pointer move of the
// system; this one sees the moves over this program's own windows, through
// Application.AddMessageFilter. The handler gets the previous and the next position in screen
// coordinates; when it returns true, the move counts as blocked: the message is swallowed and the
// previous position stays.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConvenientLib.Hooks
{
    public class MouseHook : IMessageFilter
    {
        const int WM_MOUSEMOVE = 0x200;

        readonly Func<Point, Point, bool> handler;
        Point previous = Control.MousePosition;
        Point last = Control.MousePosition;

        public MouseHook(Func<Point, Point, bool> handler)
        {
            this.handler = handler;
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_MOUSEMOVE)
            {
                return false;
            }
            Point next = Control.MousePosition;
            // Mono posts a WM_MOUSEMOVE after every Cursor.Position set, even to the same place;
            // a low-level hook sees no such move, and passing it on would loop with the handler.
            if (next == last)
            {
                return false;
            }
            last = next;
            if (handler(previous, next))
            {
                return true;
            }
            previous = next;
            return false;
        }

        public void UnHook()
        {
            Application.RemoveMessageFilter(this);
        }
    }
}
