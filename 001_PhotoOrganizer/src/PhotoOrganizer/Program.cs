using System;
using System.Windows.Forms;

namespace PhotoOrganizer
{
    /// <summary>
    /// The program's start. Main runs the start sequence (Program.Start.cs) and then the main
    /// window until it closes.
    /// </summary>
    public static partial class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An exception on the UI thread is logged and the program goes on, as the .NET
            // Framework's own exception dialog lets it; Mono would end the program instead.
            Application.ThreadException += (s, e) =>
            {
                if (PhotoOrganizerCore.cGlobalSettings.oLogger != null)
                {
                    PhotoOrganizerCore.cGlobalSettings.oLogger.WriteLogException("Program.Main", e.Exception, false);
                }
            };

            Form oMainForm = null;
            StartSequence(args, ref oMainForm);
            if (oMainForm != null)
            {
                Application.Run(oMainForm);
            }
        }

        /// <summary>
        /// Steps 1 to 7 of the start; Program.Start.cs holds them, and while the classes they use
        /// are not all in the build that file is left out and Main ends after the visual styles.
        /// </summary>
        static partial void StartSequence(string[] args, ref Form oMainForm);
    }
}
