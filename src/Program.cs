using System;
using System.Windows.Forms;

namespace VaNiiTweetHelper
{
    /// <summary>
    /// Runs as the main window with no arguments; tests/App.cs starts the exe with "command" for
    /// unattended runs.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // This must come before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(defaultValue: false);
            Application.Run(new Form1());
        }
    }
}
