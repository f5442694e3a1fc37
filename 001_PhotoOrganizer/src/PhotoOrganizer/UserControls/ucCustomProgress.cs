using System.Windows.Forms;

namespace PhotoOrganizer.UserControls
{
    /// <summary>
    /// Progress strip of the main window (oCustomProgress) while photos are loaded into the library
    /// or exported; frmMainForm.SetProgressBarForDownloadLibrary moves its bar.
    /// </summary>
    public class ucCustomProgress : UserControl
    {
        public ProgressBar pbLazyAndExport;

        public ucCustomProgress()
        {
            pbLazyAndExport = new ProgressBar();
            pbLazyAndExport.Dock = DockStyle.Fill;
            pbLazyAndExport.Name = "pbLazyAndExport";
            Controls.Add(pbLazyAndExport);
            Dock = DockStyle.Top;
            Height = 18;
        }
    }
}
