using TalreLinUI.Properties;
namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmDualView
    {
        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // frmDualView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.BackgroundImage = Resources.footer_bg;
            this.ClientSize = new System.Drawing.Size(342, 57);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(400, 57);
            this.MinimumSize = new System.Drawing.Size(342, 57);
            this.Name = "frmDualView";
            this.ShowInTaskbar = false;
            this.Text = "Welvoza Backup";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
