/*
 * Runs a borderless, topmost, maximized browser window on one chosen monitor and keeps the mouse
 * pointer out of it through a global mouse hook. A global keyboard hook and the tray menu let the
 * user move the window to another monitor or jump the pointer to one. A named pipe server accepts
 * reload and close commands. Every monitor switch goes through LocateMonitor, which updates the
 * tray checks, moves the window and records the chosen screen that the mouse hook reads. The saved
 * setting is one-based and is turned into a zero-based index when read.
 */
using cspModCommon;
using cspModCommon.Pipes;
using cspRemoteSignBrowser.Lib;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace cspRemoteSignBrowser
{
    public partial class MainView : Form
    {
        ChromeBrowserManager webManager;
        MainNotifyCheckItemManager mainNotifyCheckItemManager;
        MainMonitorManager monitorManager;

        ConvenientLib.Hooks.MouseHook mouseHook;
        ConvenientLib.Hooks.KeyboardHook keyboardHook;

        /// <summary>
        /// Stays null until the window is first shown, and the mouse hook does nothing while it is
        /// null.
        /// </summary>
        Screen selectedScreen = null;
        string ykiho;
        string code;

        
        /// <summary>
        /// Adds one item per connected screen, captioned with its one-based number and tagged with
        /// its zero-based index; a saved setting of 0 leaves every item unchecked.
        /// </summary>
        void InitializeNotifyIcon()
        {
            mainNotifyCheckItemManager = new MainNotifyCheckItemManager();
            mainNotifyCheckItemManager.OnMonitorChanged += MainNotifyCheckItemManager_OnMonitorChanged;

            int selectedIndex = SettingsInt.WebSignMonitorNumber - 1;
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                bool locateChecked = selectedIndex == i;
                mainNotifyCheckItemManager.CreateItem($"모니터 {i + 1}", locateChecked, i);
            }
            // Inserts the monitor items above the exit item already in the designer menu, so this
            // must run after InitializeComponent.
            mainNotifyCheckItemManager.PushItems(ctms);
        }
        void InitializeCefsharp()
        {
            CsChromiumWebBrowser.FileDownload();
            webManager = new ChromeBrowserManager();
            webManager.SetBrowser($"https://sign.example/remote/{ykiho}/{code}", this);
        }

        ConvenientLib.Pipes.NamedPipeServer<RemoteSignPipeDto, bool> pipeServer = new ConvenientLib.Pipes.NamedPipeServer<RemoteSignPipeDto, bool>();
        void SetNamedPipeServer()
        {
            // Reload is null-checked because this server starts before the constructor creates the
            // browser; every command is answered with true.
            pipeServer.Start(NamedPipeNames.RemoteClient.ToString(), (int clientId, RemoteSignPipeDto dto) =>
            {
                switch (dto.Command)
                {
                    case RemoteSignPipeCommand.Reload:
                        webManager?.Reload();
                        break;
                    case RemoteSignPipeCommand.Close:
                        this.Close();
                        break;
                }
                return true;
            });
        }
        void InitializeHooks()
        {
            mouseHook = new ConvenientLib.Hooks.MouseHook(HandleMouseChanged);
            keyboardHook = new ConvenientLib.Hooks.KeyboardHook(HandleKeyChanged);
        }
        void InitializeMonitor()
        {
            monitorManager = new MainMonitorManager(this);
        }

        void InitializeEvents()
        {
            // Placement waits for Shown so the window exists before it is restored, moved and
            // maximized.
            this.Shown += (s, e) => { LocateMonitor(SettingsInt.WebSignMonitorNumber - 1); };
            this.FormClosing += MainView_FormClosing;
        }


        public MainView(string ykiho, string code)
        {
            this.ykiho = ykiho;
            this.code = code;
            // The Shown handler relies on the managers built below, and the tray items need the
            // designer's menu, so this order matters.
            SetNamedPipeServer();
            InitializeComponent();
            InitializeHooks();
            InitializeMonitor();
            InitializeCefsharp();
            InitializeNotifyIcon();
            InitializeEvents();
        }


        void LocateMonitor(int index)
        {
            mainNotifyCheckItemManager.SetChangeChecked(index);

            this.selectedScreen = monitorManager.LocateMonitor(index);


            // When the pointer's X lies within the chosen screen's horizontal span, the pointer is
            // sent to the previous screen, wrapping from index 0 to the last screen. For example,
            // with two screens and index 1 it goes to screen 0.
            if (selectedScreen.Bounds.X <= Control.MousePosition.X)
            {
                if (selectedScreen.Bounds.X + selectedScreen.Bounds.Width >= Control.MousePosition.X)
                {
                    SetCursorToMonitor(index > 0 ? index - 1 : Screen.AllScreens.Length - 1);
                }
            }
        }

        bool IsAltShiftPressed
        {
            get
            {
                return (ModifierKeys & Keys.Alt) == Keys.Alt &&
                      (ModifierKeys & Keys.Shift) == Keys.Shift;
            }
        }

        bool IsCtrlShiftPressed
        {
            get
            {
                return (ModifierKeys & Keys.Control) == Keys.Control &&
                      (ModifierKeys & Keys.Shift) == Keys.Shift;
            }
        }

        bool HandleKeyChanged(Keys key, bool keyDown)
        {
            bool isNumberKey = key >= Keys.D1 && key <= Keys.D9;
            if (IsAltShiftPressed)
            {
                if (isNumberKey)
                {
                    // Keys.D1 through Keys.D9 are consecutive, so D1 gives index 0 and D3 gives
                    // index 2; this path also saves the choice.
                    MainNotifyCheckItemManager_OnMonitorChanged((int)key - (int)Keys.D1);
                    return true;
                }
                else if (key == Keys.Escape)
                {
                    Close();
                    return true;
                }
            }
            else if (IsCtrlShiftPressed)
            {
                if (isNumberKey)
                {
                    // Only the pointer moves; the window stays where it is and nothing is saved.
                    SetCursorToMonitor((int)key - (int)Keys.D1);
                    return true;
                }
            }
            // Returns false for any other combination, including other keys held with Alt+Shift or
            // Ctrl+Shift.
            return false;
        }

        void SetCursorToMonitor(int index)
        {
            // A missing index, such as index 8 from Ctrl+Shift+9 with two screens, falls back to
            // the center of the primary screen's work area.
            var screen = Screen.AllScreens.ElementAtOrDefault(index);
            if (screen == null)
            {
                screen = Screen.PrimaryScreen;
            }
            Cursor.Position = new Point(screen.WorkingArea.X + (screen.WorkingArea.Width / 2), screen.WorkingArea.Y + (screen.WorkingArea.Height / 2));
        }

        private void MainNotifyCheckItemManager_OnMonitorChanged(int index)
        {
            // Saving adds one, so index 0 is stored as 1 and read back as 0 by the Shown handler.
            LocateMonitor(index);

            monitorManager.SaveLocate(index);
        }

        private void MainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            mouseHook.UnHook();
            keyboardHook.UnHook();
            // Under mono, NotifyIcon(components) does not join the container, so the form's
            // Dispose would leave the tray icon to a finalizer that crashes at exit.
            notifyIcon1.Dispose();
        }

        /// <summary>
        /// The blocked zone is the window's width, with its height stretched 1000 px above and
        /// below. A point inside it is pushed just past the nearest edge on one axis while the other
        /// coordinate keeps its previous value. Example: left=1920, right=3840, next.X=1930 gives
        /// leftDistance 10, so X becomes 1919. Returns true only when the pointer was moved;
        /// returns false before any screen is chosen.
        /// </summary>
        bool HandleMouseChanged(Point previous, Point next)
        {
            if (selectedScreen == null)
            {
                return false;
            }

            var left = selectedScreen.Bounds.Location.X;
            var top = selectedScreen.Bounds.Location.Y - 1000;
            // Right and bottom come from the form's own width and height, not from the screen's.
            var right = selectedScreen.Bounds.Location.X + this.Width;
            var bottom = selectedScreen.Bounds.Location.Y + this.Height + 1000;

            if (next.Y >= top
                && next.Y <= bottom &&
                next.X >= left
                && next.X <= right)
            {

                int leftDistance = next.X - left;
                int rightDistance = right - next.X;
                int topDistance = next.Y - top;
                int bottomDistance = bottom - next.Y;

                int minX = Math.Min(leftDistance, rightDistance);
                int minY = Math.Min(topDistance, bottomDistance);

                // On a tie the vertical push wins. For example, a point 10 px from both the left
                // edge and the stretched top goes just above the top and keeps its previous X.
                if (minX < minY)
                {
                    Cursor.Position = new Point(minX == leftDistance ? left - 1 : right + 1, previous.Y);
                }
                else
                {
                    Cursor.Position = new Point(previous.X, minY == topDistance ? top - 1 : bottom + 1);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        private void 종료ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }

}
