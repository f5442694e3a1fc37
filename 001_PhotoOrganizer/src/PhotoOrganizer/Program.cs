using System;
using System.Windows.Forms;

namespace PhotoOrganizer
{
    /// <summary>
    /// The program's start. It runs the start sequence as far as the build reaches:
    /// the steps whose classes are still left out of the build join it as they land.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
