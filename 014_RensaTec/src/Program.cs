using System;
using System.Windows.Forms;

namespace RensaTec
{
    static class Program
    {
        /// <summary>
        /// The main window: the project tree, home page, menus and tool strip.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CMainPage());
        }
    }
}
