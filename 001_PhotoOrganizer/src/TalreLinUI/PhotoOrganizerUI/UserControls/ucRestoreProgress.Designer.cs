using System.Drawing;
using System.Windows.Forms;
namespace TalreLinUI.PhotoOrganizerUI.UserControls
{
    public class ucRestoreProgress : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.PictureBox picbox_RestoreImg;
        public System.Windows.Forms.cMultiResButton btnCancelRestore;
        public System.Windows.Forms.Label lblBackupCount;
        public PhotoOrganizer.ExtPanelProgressBar pbRestore;
        public System.Windows.Forms.Label lblRestoreBothViews;


        public ucRestoreProgress()
        {
            InitializeComponent();
            LoadStringsAndFonts();
        }

        public void LoadStringsAndFonts()
        {
            lblBackupCount.Font = ScanEngine.cGlobal.gfntSegoeUI12; 
            
           
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRestoreBothViews = new System.Windows.Forms.Label();
            this.picbox_RestoreImg = new System.Windows.Forms.PictureBox();
            this.btnCancelRestore = new System.Windows.Forms.cMultiResButton();
            this.lblBackupCount = new System.Windows.Forms.Label();
            this.pbRestore = new PhotoOrganizer.ExtPanelProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_RestoreImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelRestore)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRestoreBothViews
            // 
            this.lblRestoreBothViews.BackColor = Color.Transparent;
            this.lblRestoreBothViews.Dock = DockStyle.Right;
            this.lblRestoreBothViews.Image = TalreLinUI.Properties.Resources.multiprocess;
            this.lblRestoreBothViews.Location = new Point(327, 0);
            this.lblRestoreBothViews.MaximumSize = new Size(15, 57);
            this.lblRestoreBothViews.Name = "lblRestoreBothViews";
            this.lblRestoreBothViews.Size = new Size(15, 57);
            this.lblRestoreBothViews.TabIndex = 26;
            this.lblRestoreBothViews.Visible = false;
            // 
            // picbox_RestoreImg
            // 
            this.picbox_RestoreImg.Anchor = AnchorStyles.Left;
            this.picbox_RestoreImg.Image = TalreLinUI.Properties.Resources.Process_restoring_animation;
            this.picbox_RestoreImg.Location = new Point(3, 16);
            this.picbox_RestoreImg.Margin = new Padding(0);
            this.picbox_RestoreImg.Name = "picbox_RestoreImg";
            this.picbox_RestoreImg.Size = new Size(34, 31);
            this.picbox_RestoreImg.TabIndex = 24;
            this.picbox_RestoreImg.TabStop = false;
            // 
            // btnCancelRestore
            // 
            this.btnCancelRestore.Anchor = AnchorStyles.Left;
            this.btnCancelRestore.BackColor = Color.Transparent;
            this.btnCancelRestore.DecreaseFontSizeAccordingToContent = true;
            this.btnCancelRestore.DialogResult = DialogResult.None;
            this.btnCancelRestore.DisabledFont = null;
            this.btnCancelRestore.DisabledForeColor = Color.Empty;
            this.btnCancelRestore.DisabledIcon = null;
            this.btnCancelRestore.DownFont = null;
            this.btnCancelRestore.DownForeColor = Color.Empty;
            this.btnCancelRestore.DownIcon = TalreLinUI.Properties.Resources.stoped_button;
            this.btnCancelRestore.HoverFont = null;
            this.btnCancelRestore.HoverForeColor = Color.Empty;
            this.btnCancelRestore.HoverIcon = TalreLinUI.Properties.Resources.stop_button;
            this.btnCancelRestore.IconLeft = 0F;
            this.btnCancelRestore.IconTop = 0F;
            this.btnCancelRestore.ImageContainsDisableImage = false;
            this.btnCancelRestore.LeftImage = null;
            this.btnCancelRestore.Location = new Point(246, 20);
            this.btnCancelRestore.MiddleImage = null;
            this.btnCancelRestore.MinimumFontSize = 7F;
            this.btnCancelRestore.Name = "btnCancelRestore";
            this.btnCancelRestore.NormalFont = null;
            this.btnCancelRestore.NormalForeColor = Color.Empty;
            this.btnCancelRestore.NormalIcon = TalreLinUI.Properties.Resources.stop_button;
            this.btnCancelRestore.RightImage = null;
            this.btnCancelRestore.Size = new Size(31, 26);
            this.btnCancelRestore.TabIndex = 23;
            this.btnCancelRestore.TabStop = false;
            this.btnCancelRestore.TextLeft = 0F;
            this.btnCancelRestore.TextTop = 0F;
            this.btnCancelRestore.ThreePartImage = true;
            this.btnCancelRestore.UseIconLeft = false;
            this.btnCancelRestore.UseIconTop = false;
            this.btnCancelRestore.UseTextLeft = false;
            this.btnCancelRestore.UseTextTop = false;



            // 
            // lblBackupCount
            // 
            this.lblBackupCount.Anchor = AnchorStyles.Left;
            this.lblBackupCount.AutoEllipsis = true;
            this.lblBackupCount.AutoSize = true;
            this.lblBackupCount.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblBackupCount.ForeColor = Color.White;
            this.lblBackupCount.Location = new Point(48, 8);
            this.lblBackupCount.MaximumSize = new Size(215, 0);
            this.lblBackupCount.Name = "lblBackupCount";
            this.lblBackupCount.Size = new Size(0, 15);
            this.lblBackupCount.TabIndex = 22;
            // 
            // pbRestore
            // 
            this.pbRestore.Anchor = AnchorStyles.Left;
            this.pbRestore.AutoSize = true;
            this.pbRestore.BackColor = Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.pbRestore.BarColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(228)))));
            this.pbRestore.ForeColor = Color.White;
            this.pbRestore.Location = new Point(45, 33);
            this.pbRestore.Margin = new Padding(5, 3, 3, 3);
            this.pbRestore.MaxValue = 0;
            this.pbRestore.MinimumSize = new Size(0, 5);
            this.pbRestore.MinValue = 0;
            this.pbRestore.Name = "pbRestore";
            this.pbRestore.Padding = new Padding(0, 0, 0, 3);
            this.pbRestore.Size = new Size(194, 5);
            this.pbRestore.TabIndex = 21;
            this.pbRestore.Value = 0;
            // 
            // ucRestoreProgress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblRestoreBothViews);
            this.Controls.Add(this.picbox_RestoreImg);
            this.Controls.Add(this.btnCancelRestore);
            this.Controls.Add(this.lblBackupCount);
            this.Controls.Add(this.pbRestore);
            this.MaximumSize = new Size(342, 57);
            this.MinimumSize = new Size(342, 57);
            this.Name = "ucRestoreProgress";
            this.Size = new Size(342, 57);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_RestoreImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelRestore)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion



    }
}
