/*
 * Runs the Windows Forms message loop on a MainView built from the first two command-line
 * arguments.
 */
using System;
using System.Windows.Forms;

namespace cspRemoteSignBrowser
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new MainView(args[0], args[1]));
        }
    }
}
