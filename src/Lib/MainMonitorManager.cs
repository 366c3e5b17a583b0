/*
 * Moves a form onto a chosen monitor and maximizes it there, and reads and writes the saved
 * monitor setting. The setting is stored one-based, while callers pass zero-based indexes.
 */
using System.Windows.Forms;
using System.Linq;
using cspModCommon;

namespace cspRemoteSignBrowser.Lib
{
    class MainMonitorManager
    {
        private readonly Form form;

        public MainMonitorManager(Form form)
        {
            this.form = form;
        }

        public Screen LocateMonitor(int index)
        {
            Screen screen = Screen.AllScreens.ElementAtOrDefault(index);

            if (screen == null)
            {
                // An index past the screen list falls back to the last non-primary screen, or to
                // the primary screen when there is only one.
                screen = Screen.AllScreens.Where(s => s.Primary == false).LastOrDefault() ?? Screen.PrimaryScreen;
            }

            if (form.WindowState == FormWindowState.Maximized)
            {
                form.WindowState = FormWindowState.Normal;
            }

            form.Location = screen.Bounds.Location;

            form.WindowState = FormWindowState.Maximized;

            return screen;
        }

        public int GetLocate()
        {
            return SettingsInt.WebSignMonitorNumber;
        }

        public void SaveLocate(int index)
        {
            SettingsInt.WebSignMonitorNumber = index + 1;
        }
    }
}
