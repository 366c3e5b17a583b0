// Stand-in for CefSharp.WinForms.ChromiumWebBrowser, the embedded Chromium browser, which cannot
// run under mono. It renders no page: it holds the address, paints it, and writes one line per
// load to standard output ("Load <address>").
using System;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        public string Address { get; private set; }

        public ChromiumWebBrowser(string address)
        {
            Load(address);
        }

        public void Load(string url)
        {
            Address = url;
            Console.WriteLine("Load " + url);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Address, Font, ClientRectangle, ForeColor);
        }
    }
}
