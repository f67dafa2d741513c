/*
 * Starts the Windows Forms message loop with a VeldaRex.Form1 main window.
 */
using System;
using System.Windows.Forms;

namespace RadioHost
{
    internal static class Launcher
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new VeldaRex.Form1());
        }
    }
}
