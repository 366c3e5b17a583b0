/*
 * Hosts one Chromium browser control that fills a given parent control. SetBrowser must run before
 * Reload, which reloads by loading the current address again.
 */
using CefSharp;
using CefSharp.WinForms;
using System.Windows.Forms;


namespace cspRemoteSignBrowser
{
    public class ChromeBrowserManager
    {
        ChromiumWebBrowser cWeb;
        public ChromeBrowserManager()
        {
        }

        public void SetBrowser(string url, Control parent)
        {
            Cef.EnableHighDPISupport();
            
            cWeb = new ChromiumWebBrowser(url) { Dock = DockStyle.Fill };
            parent.Controls.Add(cWeb);
        }
        public void Reload()
        {
            cWeb.Load(cWeb.Address);
        }
    }
}
