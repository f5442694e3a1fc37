/*
 * A borderless 160x90 popup, kept out of the taskbar, that shows eight 29x29 icon images in a grid
 * of four columns (x 13, 48, 83, 118) and two rows (y 16, 52), and closes itself as soon as
 * another window takes activation.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PhotoOrganizer.Forms
{
    public class frmSocialSharing : System.Windows.Forms.Form
    {
        #region .NET Generated
        private System.ComponentModel.IContainer components;


        private System.Windows.Forms.PictureBox pictureBoxTwitter;
        private System.Windows.Forms.PictureBox pictureBoxPinterest;
        private System.Windows.Forms.PictureBox pictureBoxYoutube;
        private System.Windows.Forms.PictureBox pictureBoxFaceBook;
        private System.Windows.Forms.PictureBox picMobile;
        private System.Windows.Forms.PictureBox picGoogle;
        private System.Windows.Forms.PictureBox picYahoo;
        private System.Windows.Forms.PictureBox picLastFm;

        public frmSocialSharing()
        {
            InitializeComponent();

            // Closing on Deactivate lets the popup dismiss itself like a dropdown when the user
            // clicks anywhere outside it, with no close button needed.
            this.Deactivate += (sender, e) => { this.Close(); };

        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBoxTwitter = new System.Windows.Forms.PictureBox();
            this.pictureBoxPinterest = new System.Windows.Forms.PictureBox();
            this.pictureBoxYoutube = new System.Windows.Forms.PictureBox();
            this.pictureBoxFaceBook = new System.Windows.Forms.PictureBox();
            this.picMobile = new System.Windows.Forms.PictureBox();
            this.picGoogle = new System.Windows.Forms.PictureBox();
            this.picYahoo = new System.Windows.Forms.PictureBox();
            this.picLastFm = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTwitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPinterest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYoutube)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFaceBook)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGoogle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picYahoo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLastFm)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxTwitter
            // 
            this.pictureBoxTwitter.BackgroundImage = global::TalreLinUI.Properties.Resources.social_icon_twitter;
            this.pictureBoxTwitter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxTwitter.Location = new System.Drawing.Point(13, 16);
            this.pictureBoxTwitter.MaximumSize = new System.Drawing.Size(29, 29);
            this.pictureBoxTwitter.Name = "pictureBoxTwitter";
            this.pictureBoxTwitter.Size = new System.Drawing.Size(29, 29);
            this.pictureBoxTwitter.TabIndex = 0;
            this.pictureBoxTwitter.TabStop = false;
            // 
            // pictureBoxPinterest
            // 
            this.pictureBoxPinterest.BackgroundImage = global::TalreLinUI.Properties.Resources.social_icon_pinterest;
            this.pictureBoxPinterest.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxPinterest.Location = new System.Drawing.Point(13, 52);
            this.pictureBoxPinterest.Name = "pictureBoxPinterest";
            this.pictureBoxPinterest.Size = new System.Drawing.Size(29, 29);
            this.pictureBoxPinterest.TabIndex = 1;
            this.pictureBoxPinterest.TabStop = false;
            // 
            // pictureBoxYoutube
            // 
            this.pictureBoxYoutube.BackgroundImage = global::TalreLinUI.Properties.Resources.social_icon_youtube;
            this.pictureBoxYoutube.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxYoutube.Location = new System.Drawing.Point(48, 16);
            this.pictureBoxYoutube.Name = "pictureBoxYoutube";
            this.pictureBoxYoutube.Size = new System.Drawing.Size(29, 29);
            this.pictureBoxYoutube.TabIndex = 2;
            this.pictureBoxYoutube.TabStop = false;
            // 
            // pictureBoxFaceBook
            // 
            this.pictureBoxFaceBook.BackgroundImage = global::TalreLinUI.Properties.Resources.social_icon_facebook;
            this.pictureBoxFaceBook.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxFaceBook.Location = new System.Drawing.Point(83, 16);
            this.pictureBoxFaceBook.Name = "pictureBoxFaceBook";
            this.pictureBoxFaceBook.Size = new System.Drawing.Size(29, 29);
            this.pictureBoxFaceBook.TabIndex = 3;
            this.pictureBoxFaceBook.TabStop = false;
            // 
            // picMobile
            // 
            this.picMobile.BackgroundImage = global::TalreLinUI.Properties.Resources.social_icon_flicker;
            this.picMobile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picMobile.Location = new System.Drawing.Point(48, 52);
            this.picMobile.Name = "picMobile";
            this.picMobile.Size = new System.Drawing.Size(29, 29);
            this.picMobile.TabIndex = 4;
            this.picMobile.TabStop = false;
            // 
            // picGoogle
            // 
            this.picGoogle.BackgroundImage = global::TalreLinUI.Properties.Resources.social_icon_share;
            this.picGoogle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picGoogle.Location = new System.Drawing.Point(83, 52);
            this.picGoogle.Name = "picGoogle";
            this.picGoogle.Size = new System.Drawing.Size(29, 29);
            this.picGoogle.TabIndex = 5;
            this.picGoogle.TabStop = false;
            // 
            // picYahoo
            // 
            this.picYahoo.BackgroundImage = global::TalreLinUI.Properties.Resources.social_icon_linkedin;
            this.picYahoo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picYahoo.Location = new System.Drawing.Point(118, 16);
            this.picYahoo.Name = "picYahoo";
            this.picYahoo.Size = new System.Drawing.Size(29, 29);
            this.picYahoo.TabIndex = 6;
            this.picYahoo.TabStop = false;
            // 
            // picLastFm
            // 
            this.picLastFm.BackgroundImage = global::TalreLinUI.Properties.Resources.social_icon_rss;
            this.picLastFm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picLastFm.Location = new System.Drawing.Point(118, 52);
            this.picLastFm.Name = "picLastFm";
            this.picLastFm.Size = new System.Drawing.Size(29, 29);
            this.picLastFm.TabIndex = 7;
            this.picLastFm.TabStop = false;
            // 
            // frmSocialSharing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(160, 90);
            this.Controls.Add(this.picLastFm);
            this.Controls.Add(this.picYahoo);
            this.Controls.Add(this.picGoogle);
            this.Controls.Add(this.picMobile);
            this.Controls.Add(this.pictureBoxFaceBook);
            this.Controls.Add(this.pictureBoxYoutube);
            this.Controls.Add(this.pictureBoxPinterest);
            this.Controls.Add(this.pictureBoxTwitter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(160, 90);
            this.Name = "frmSocialSharing";
            this.ShowInTaskbar = false;
            this.Text = "frmSocialSharing";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTwitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPinterest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYoutube)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFaceBook)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGoogle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picYahoo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLastFm)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
