using System.Windows.Forms;

namespace PhotoOrganizer
{
    /// <summary>
    /// Base of the program's dialogue boxes (frmCustomMessageBox): a borderless form shown over
    /// its owner.
    /// </summary>
    public partial class cNagDialogue : Form
    {
        public cNagDialogue()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }
    }
}
