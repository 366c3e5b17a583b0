/*
 * Starts the built program under mono with the arguments YK and CD, then checks what it does. Its
 * standard output is read as a queue of lines, its window is found by title through xwininfo, and
 * keys and pointer moves come from xdotool. Before starting, each test sets the saved monitor
 * number, and the expected window position follows from it. One test runs MainView inside this
 * process on its own STA thread instead.
 */
using cspModCommon;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace cspRemoteSignBrowser.Tests
{
    /// <summary>
    /// Drives the program as a user would, on an X display with two 1024x768 monitors side by side
    /// (.ci/run starts one); the tests run one after another, since they share the display, the
    /// pipe and the saved monitor.
    /// </summary>
    public class MainViewTests
    {
        const string LoadLine = "Load https://sign.example/remote/YK/CD";

        [Fact]
        public void StartShowsThePageOnTheSecondMonitorWhenNoneIsSaved()
        {
            // 0 is also what an unset value reads, so the window is expected at X 1024, the left
            // edge of the second monitor.
            SettingsInt.WebSignMonitorNumber = 0;
            using (var app = new App())
            {
                app.WaitForLine(LoadLine);
                app.WaitForWindowAt(1024);
            }
        }

        [Fact]
        public void PipeCommandsReloadAndCloseAndAreAnsweredTrue()
        {
            SettingsInt.WebSignMonitorNumber = 2;
            using (var app = new App())
            {
                app.WaitForLine(LoadLine);
                app.WaitForWindowAt(1024);
                // Command 0 is Reload, and the serializer reads the number as the enum member; the
                // second Load line that follows shows the reload.
                Assert.Equal(new[] { "true" }, Send("{\"Command\":0}"));
                app.WaitForLine(LoadLine);
                // A second client after the first has gone; a command that matches no case is answered too.
                Assert.Equal(new[] { "true", "true" }, Send("{\"Command\":5}", "{\"Command\":1}"));
                // Command 1 is Close, answered before the program ends.
                Assert.True(app.Process.WaitForExit(10000));
                Assert.Equal(0, app.Process.ExitCode);
            }
        }

        [Fact]
        public void TrayMenuChecksTheSavedMonitorAndMovesTheWindowToTheChosenOne()
        {
            // In this process, as the program joins it; its pipe server stays behind, and the
            // programs that the other tests start take the pipe's name over.
            SettingsInt.WebSignMonitorNumber = 2;
            MainView view = null;
            var shown = new ManualResetEventSlim();
            var ui = new Thread(() =>
            {
                view = new MainView("YK", "CD");
                view.Shown += (s, e) => shown.Set();
                Application.Run(view);
            }) { IsBackground = true };
            // Windows Forms expects a single-threaded apartment on its UI thread, as Main's
            // STAThread gives the program.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.Wait(10000));
            // Reads the tray menu through the private field; Cast throws if any item is not a
            // ToolStripMenuItem.
            var menu = (ContextMenuStrip)typeof(MainView).GetField("ctms", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            var items = menu.Items.Cast<ToolStripMenuItem>().ToArray();
            // Controls belong to the ui thread, so Checked is read there through Invoke.
            Func<bool[]> checks = () => (bool[])view.Invoke((Func<bool[]>)(() => items.Select(i => i.Checked).ToArray()));

            Assert.Equal(new[] { "모니터 1", "모니터 2", "종료" }, items.Select(i => i.Text));
            // With 2 saved, only the second monitor's item is checked.
            Assert.Equal(new[] { false, true, false }, checks());
            view.Invoke((Action)(() => items[0].PerformClick()));
            // Clicking monitor 1 puts the window at (0,0), checks that item, and saves 1.
            Assert.Equal(Point.Empty, (Point)view.Invoke((Func<Point>)(() => view.Location)));
            Assert.Equal(new[] { true, false, false }, checks());
            Assert.Equal(1, SettingsInt.WebSignMonitorNumber);
            // The last item ends the message loop, so the ui thread can be joined.
            view.Invoke((Action)(() => items[2].PerformClick()));
            Assert.True(ui.Join(10000));
        }

        [Fact]
        public void ShortcutsMoveTheWindowAndThePointerAndClose()
        {
            SettingsInt.WebSignMonitorNumber = 2;
            using (var app = new App())
            {
                string window = app.WaitForWindowAt(1024);
                // With no ninth monitor the pointer falls back to the primary one.
                Xdotool($"windowfocus {window} key ctrl+shift+9");
                // (512,384) is the centre of the 1024x768 primary monitor.
                WaitUntil(() => Cursor.Position == new Point(512, 384));
                Xdotool("key alt+shift+1");
                app.WaitForWindowAt(0);
                Assert.Equal(1, SettingsInt.WebSignMonitorNumber);
                Xdotool("mousemove 1100 700 key ctrl+shift+2");
                // 1024 + 512 = 1536, the centre of the second monitor.
                WaitUntil(() => Cursor.Position == new Point(1536, 384));
                Xdotool("key alt+shift+Escape");
                Assert.True(app.Process.WaitForExit(10000));
            }
        }

        [Fact]
        public void PointerMovedIntoTheWindowIsPushedPastTheNearestEdge()
        {
            SettingsInt.WebSignMonitorNumber = 2;
            using (var app = new App())
            {
                app.WaitForWindowAt(1024);
                // Pointer at 1030 is 6 px inside the window's left edge at 1024 and 200 px below
                // its top, so it goes to 1023, one pixel past the left edge.
                Xdotool("mousemove 1030 200");
                WaitUntil(() => Cursor.Position.X == 1023);
                Xdotool("mousemove 1800 200");
                // The expected X assumes an 800-wide window: 1800 is 24 px from the right edge at
                // 1824, so the pointer lands at 1825.
                WaitUntil(() => Cursor.Position.X == 1024 + 800 + 1);
            }
        }

        static string[] Send(params string[] requests)
        {
            using (var pipe = new NamedPipeClientStream(".", "RemoteClient", PipeDirection.InOut))
            {
                // Waits up to 10 s for the server to accept.
                pipe.Connect(10000);
                var reader = new StreamReader(pipe);
                var writer = new StreamWriter(pipe) { AutoFlush = true };
                // Each request gets its reply before the next is written; ToArray runs them all
                // before the pipe is disposed.
                return requests.Select(r => { writer.WriteLine(r); return reader.ReadLine(); }).ToArray();
            }
        }

        static void Xdotool(string arguments)
        {
            // Waiting for xdotool only means the input was sent; its effect is still checked with
            // WaitUntil.
            Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }).WaitForExit();
        }

        static void WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 100 ms and fails after 10 s.
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                Thread.Sleep(100);
            }
        }

        /// <summary>The program started with YK CD, its standard output read line by line.</summary>
        sealed class App : IDisposable
        {
            public readonly Process Process;
            /// <summary>
            /// Lets WaitForLine block the test thread until the output thread adds a line.
            /// </summary>
            readonly BlockingCollection<string> lines = new BlockingCollection<string>();

            public App()
            {
                Process = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cspRemoteSignBrowser.exe")}\" YK CD")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                // A null Data marks the end of the stream and is skipped.
                Process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
                Process.BeginOutputReadLine();
            }

            public void WaitForLine(string expected)
            {
                // TryTake removes the line, so each call consumes the next one in order.
                Assert.True(lines.TryTake(out string line, 10000), "no output");
                Assert.Equal(expected, line);
            }

            /// <summary>Waits until the window stands at screen X x; returns its X window id.</summary>
            public string WaitForWindowAt(int x)
            {
                Match window = null;
                // Group 2 is "X+Y", so matching x + "+0" also requires Y to be 0.
                WaitUntil(() => (window = FindWindow()) != null && window.Groups[2].Value == x + "+0");
                return window.Groups[1].Value;
            }

            static Match FindWindow()
            {
                var info = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
                // Sets the locale to UTF-8 for the window names xwininfo prints.
                info.EnvironmentVariables["LANG"] = "C.UTF-8";
                using (var xwininfo = Process.Start(info))
                {
                    // Multiline makes $ match at each line end; the first window with that title
                    // wins.
                    var window = Regex.Match(xwininfo.StandardOutput.ReadToEnd(), "(0x[0-9a-f]+) \"웹 서명 클라이언트\".* \\+(-?\\d+\\+-?\\d+)\\s*$", RegexOptions.Multiline);
                    return window.Success ? window : null;
                }
            }

            public void Dispose()
            {
                // A test that already closed the program leaves nothing to kill; waiting after
                // Kill ensures it has ended before the next test starts.
                if (!Process.HasExited)
                {
                    Process.Kill();
                }
                Process.WaitForExit();
            }
        }
    }
}
