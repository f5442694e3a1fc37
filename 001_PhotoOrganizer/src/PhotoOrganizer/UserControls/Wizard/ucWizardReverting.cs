using System.Drawing;
using System.Windows.Forms;
using QuareRel.Engine;

namespace PhotoOrganizer.UserControls.Wizard
{
    /// <summary>
    /// Progress page of a revert: the photo being moved back, counts of photos organized,
    /// reverted and deleted, the elapsed time and a progress bar. frmRevert fills it from the
    /// revert's progress events.
    /// </summary>
    public class ucWizardReverting : UserControl
    {
        /// <summary>Texts shown before the current file: one while reverting, one while removing.</summary>
        public string currentlyReverting;
        public string currentlyRemoving;

        public Label lblRevertingPhotos;
        public Label lblRevertTimeElapsed;
        public Label lblPhotosOrganized;
        public Label lblPhotosReverted;
        public Label lblPhotoDeleted;
        public Label lblCurrentlyRevertingText;
        public Label lblCurrentRevertPhoto;
        public ProgressBar progbar_organize;
        public PictureBox picbox_Organize;
        public ListView listView1;

        public ucWizardReverting()
        {
            InitializeComponent();
            currentlyReverting = cResourceManager.LoadString("strCurrentlyReverting");
            currentlyRemoving = cResourceManager.LoadString("strCurrentlyRemoving");
        }

        private void InitializeComponent()
        {
            lblRevertingPhotos = new Label { AutoSize = true, Location = new Point(20, 15), Font = new Font("Segoe UI", 14F) };
            picbox_Organize = new PictureBox { Location = new Point(20, 55), Size = new Size(160, 120), SizeMode = PictureBoxSizeMode.Zoom };
            lblCurrentlyRevertingText = new Label { AutoSize = true, Location = new Point(200, 55) };
            lblCurrentRevertPhoto = new Label { AutoSize = false, Location = new Point(200, 75), Size = new Size(420, 40), AutoEllipsis = true };
            lblPhotosOrganized = new Label { AutoSize = true, Location = new Point(200, 120) };
            lblPhotosReverted = new Label { AutoSize = true, Location = new Point(300, 120) };
            lblPhotoDeleted = new Label { AutoSize = true, Location = new Point(400, 120) };
            lblRevertTimeElapsed = new Label { AutoSize = true, Location = new Point(200, 150) };
            progbar_organize = new ProgressBar { Location = new Point(20, 190), Size = new Size(600, 18), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            listView1 = new ListView { Location = new Point(20, 220), Size = new Size(600, 150), View = View.Details, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom };
            SuspendLayout();
            Controls.AddRange(new Control[] { lblRevertingPhotos, picbox_Organize, lblCurrentlyRevertingText, lblCurrentRevertPhoto,
                lblPhotosOrganized, lblPhotosReverted, lblPhotoDeleted, lblRevertTimeElapsed, progbar_organize, listView1 });
            BackColor = Color.White;
            Name = "ucWizardReverting";
            Size = new Size(640, 390);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
