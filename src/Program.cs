using System;
using System.Windows.Forms;

namespace ImageEditor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Only the first command-line argument is passed on as the file to open; with no
            // arguments, null is passed.
            Application.Run(new MainForm(args.Length>0 ? args[0] : null));
        }
    }
}
