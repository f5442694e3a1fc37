using TalreLinUI.Properties;
using System.Drawing;
using System;
namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmAboutRB
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.cLabel cLabel1;
        public System.Windows.Forms.cMultiResButton btn_close;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.cMultiResButton btnMaximize;
        public System.Windows.Forms.cMultiResButton btn_minimized;
        private System.Windows.Forms.Panel panel2;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.cLabel1 = new System.Windows.Forms.cLabel();
            this.btn_close = new System.Windows.Forms.cMultiResButton();
            this.label2 = new System.Windows.Forms.Label();
            this.btnMaximize = new System.Windows.Forms.cMultiResButton();
            this.btn_minimized = new System.Windows.Forms.cMultiResButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMaximize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_minimized)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.cLabel1);
            this.panel1.Controls.Add(this.btn_close);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnMaximize);
            this.panel1.Controls.Add(this.btn_minimized);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(765, 42);
            this.panel1.TabIndex = 50;
            // 
            // cLabel1
            // 
            this.cLabel1.AlternateFont = null;
            this.cLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.cLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cLabel1.Location = new System.Drawing.Point(0, 41);
            this.cLabel1.MainFont = null;
            this.cLabel1.Name = "cLabel1";
            this.cLabel1.Size = new System.Drawing.Size(765, 1);
            this.cLabel1.Spacing = 0F;
            this.cLabel1.TabIndex = 140;
            this.cLabel1.UseCompatibleTextRendering = true;
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_close.BackColor = System.Drawing.Color.Transparent;
            this.btn_close.DecreaseFontSizeAccordingToContent = true;
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_close.DisabledFont = null;
            this.btn_close.DisabledForeColor = System.Drawing.Color.Empty;
            this.btn_close.DisabledIcon = null;
            this.btn_close.DownFont = null;
            this.btn_close.DownForeColor = System.Drawing.Color.Empty;
            this.btn_close.DownIcon = TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.ErrorImage = null;
            this.btn_close.HoverFont = null;
            this.btn_close.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_close.HoverIcon = TalreLinUI.Properties.Resources.wiz_close_down;
            this.btn_close.IconLeft = 0F;
            this.btn_close.IconTop = 0F;
            this.btn_close.ImageContainsDisableImage = false;
            this.btn_close.LeftImage = null;
            this.btn_close.Location = new System.Drawing.Point(733, 0);
            this.btn_close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_close.MiddleImage = null;
            this.btn_close.MinimumFontSize = 7F;
            this.btn_close.Name = "btn_close";
            this.btn_close.NormalFont = null;
            this.btn_close.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_close.NormalIcon = TalreLinUI.Properties.Resources.wiz_close_normal;
            this.btn_close.RightImage = null;
            this.btn_close.Size = new System.Drawing.Size(32, 32);
            this.btn_close.TabIndex = 34;
            this.btn_close.TabStop = false;
            this.btn_close.TextLeft = 0F;
            this.btn_close.TextTop = 0F;
            this.btn_close.ThreePartImage = false;
            this.btn_close.UseIconLeft = false;
            this.btn_close.UseIconTop = false;
            this.btn_close.UseTextLeft = false;
            this.btn_close.UseTextTop = false;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(79)))), ((int)(((byte)(79)))));
            this.label2.Location = new System.Drawing.Point(10, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 21);
            this.label2.TabIndex = 35;
            this.label2.Text = "About Welvoza Backup";
            // 
            // btnMaximize
            // 
            this.btnMaximize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMaximize.BackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.DecreaseFontSizeAccordingToContent = true;
            this.btnMaximize.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMaximize.DisabledFont = null;
            this.btnMaximize.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnMaximize.DisabledIcon = null;
            this.btnMaximize.DownFont = null;
            this.btnMaximize.DownForeColor = System.Drawing.Color.Empty;
            this.btnMaximize.DownIcon = TalreLinUI.Properties.Resources.restore_down_down;
            this.btnMaximize.ErrorImage = null;
            this.btnMaximize.HoverFont = null;
            this.btnMaximize.HoverForeColor = System.Drawing.Color.Empty;
            this.btnMaximize.HoverIcon = TalreLinUI.Properties.Resources.restore_down_hover;
            this.btnMaximize.IconLeft = 0F;
            this.btnMaximize.IconTop = 0F;
            this.btnMaximize.ImageContainsDisableImage = false;
            this.btnMaximize.InitialImage = null;
            this.btnMaximize.LeftImage = null;
            this.btnMaximize.Location = new System.Drawing.Point(710, 5);
            this.btnMaximize.Margin = new System.Windows.Forms.Padding(0);
            this.btnMaximize.MiddleImage = null;
            this.btnMaximize.MinimumFontSize = 7F;
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.NormalFont = null;
            this.btnMaximize.NormalForeColor = System.Drawing.Color.Empty;
            this.btnMaximize.NormalIcon = TalreLinUI.Properties.Resources.restore_down;
            this.btnMaximize.RightImage = null;
            this.btnMaximize.Size = new System.Drawing.Size(22, 22);
            this.btnMaximize.TabIndex = 28;
            this.btnMaximize.TabStop = false;
            this.btnMaximize.TextLeft = 0F;
            this.btnMaximize.TextTop = 0F;
            this.btnMaximize.ThreePartImage = false;
            this.btnMaximize.UseIconLeft = false;
            this.btnMaximize.UseIconTop = false;
            this.btnMaximize.UseTextLeft = false;
            this.btnMaximize.UseTextTop = false;
            this.btnMaximize.Visible = false;
            // 
            // btn_minimized
            // 
            this.btn_minimized.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_minimized.BackColor = System.Drawing.Color.Transparent;
            this.btn_minimized.DecreaseFontSizeAccordingToContent = true;
            this.btn_minimized.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_minimized.DisabledFont = null;
            this.btn_minimized.DisabledForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.DisabledIcon = null;
            this.btn_minimized.DownFont = null;
            this.btn_minimized.DownForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.DownIcon = TalreLinUI.Properties.Resources.minimize_down;
            this.btn_minimized.DownShiftToBottom = 0;
            this.btn_minimized.DownShiftToRight = 0;
            this.btn_minimized.HoverFont = null;
            this.btn_minimized.HoverForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.HoverIcon = TalreLinUI.Properties.Resources.minimize_hover;
            this.btn_minimized.IconLeft = 0F;
            this.btn_minimized.IconTop = 0F;
            this.btn_minimized.ImageContainsDisableImage = false;
            this.btn_minimized.LeftImage = null;
            this.btn_minimized.Location = new System.Drawing.Point(680, 6);
            this.btn_minimized.Margin = new System.Windows.Forms.Padding(0);
            this.btn_minimized.MiddleImage = null;
            this.btn_minimized.MinimumFontSize = 7F;
            this.btn_minimized.Name = "btn_minimized";
            this.btn_minimized.NormalFont = null;
            this.btn_minimized.NormalForeColor = System.Drawing.Color.Empty;
            this.btn_minimized.NormalIcon = TalreLinUI.Properties.Resources.minimize;
            this.btn_minimized.RightImage = null;
            this.btn_minimized.Size = new System.Drawing.Size(22, 22);
            this.btn_minimized.TabIndex = 27;
            this.btn_minimized.TabStop = false;
            this.btn_minimized.TextLeft = 0F;
            this.btn_minimized.TextTop = 0F;
            this.btn_minimized.ThreePartImage = false;
            this.btn_minimized.UseIconLeft = false;
            this.btn_minimized.UseIconTop = false;
            this.btn_minimized.UseTextLeft = false;
            this.btn_minimized.UseTextTop = false;
            this.btn_minimized.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 42);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(765, 518);
            this.panel2.TabIndex = 51;
            // 
            // frmAboutRB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 560);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmAboutRB";
            this.ShowInTaskbar = false;
            this.Text = "About Welvoza Backup";
            this.Load += new System.EventHandler(this.frmAboutRB_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMaximize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_minimized)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
