using System;
using System.Drawing;
using System.Windows.Forms;
using PhotoOrganizer.Organize;
using QuareRel.Engine;

namespace PhotoOrganizer.Forms
{
    /// <summary>
    /// Asked during a revert when a photo's source drive is not there: the user browses for the
    /// folder standing in for the drive, or skips the drive. The answer is written into the
    /// revert's stRevertAlternatePath.
    /// </summary>
    public class frmPORevertBrowse : Form
    {
        public Label lblMessage;
        private Button btnBrowse;
        private Button btnSkip;

        /// <summary>The revert's question, answered in place.</summary>
        public stRevertAlternatePath oRevertAlternatePath;

        public frmPORevertBrowse()
        {
            lblMessage = new Label { Location = new Point(15, 15), Size = new Size(420, 60) };
            btnBrowse = new Button { Text = cResourceManager.LoadString("btnBrowse"), Location = new Point(240, 90), Size = new Size(95, 28) };
            btnSkip = new Button { Text = cResourceManager.LoadString("btnSkip"), Location = new Point(340, 90), Size = new Size(95, 28) };
            btnBrowse.Click += btnBrowse_Click;
            btnSkip.Click += btnSkip_Click;
            Controls.AddRange(new Control[] { lblMessage, btnBrowse, btnSkip });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(450, 130);
            CancelButton = btnSkip;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                if (oRevertAlternatePath != null)
                {
                    oRevertAlternatePath.sAlternatePath = dlg.SelectedPath;
                    oRevertAlternatePath.bSkipDrive = false;
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            if (oRevertAlternatePath != null)
                oRevertAlternatePath.bSkipDrive = true;
            DialogResult = DialogResult.Cancel;
        }
    }
}
