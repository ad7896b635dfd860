/*
 * Starts the application on an STA thread: enables visual styles, makes controls render text with
 * GDI rather than GDI+, then runs MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace TelviMex.Cow
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
