using System;
using System.Windows.Forms;
using bravaRen;
using MediaApp.forms;

namespace MediaApp
{
    static class Program
    {
        /// <summary>
        /// The host starts the program with positional arguments; MyApp.Init reads them when the
        /// main window loads.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            MyApp.args = args;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm2());
        }
    }
}
