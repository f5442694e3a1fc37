using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalreLinUI.PhotoOrganizerUI.Forms
{
    public partial class frmSettings : global::System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private global::System.Windows.Forms.Panel pnl_title;
        public global::System.Windows.Forms.cMultiResButton btn_close;
        private global::System.Windows.Forms.Label lbl_title;
        public global::System.Windows.Forms.cMultiResButton btnMaximize;
        public global::System.Windows.Forms.cMultiResButton btn_minimized;
        private global::System.Windows.Forms.Panel panel1;
        private global::System.Windows.Forms.Panel pnlContainer;
        
        /// <summary>
        /// Disposes only the designer container; the settings panel added in Load is shared through
        /// the main form and goes with this form's Controls when it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The title panel is added to the form before panel1, so it stays on top of the filled
        /// panel1 and is not covered by it.
        /// </summary>
        private void InitializeComponent()
        {
            pnl_title = new System.Windows.Forms.Panel();
            btn_close = new System.Windows.Forms.cMultiResButton();
            lbl_title = new System.Windows.Forms.Label();
            btnMaximize = new System.Windows.Forms.cMultiResButton();
            btn_minimized = new System.Windows.Forms.cMultiResButton();
            panel1 = new System.Windows.Forms.Panel();
            pnlContainer = new System.Windows.Forms.Panel();
            pnl_title.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(btn_close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnMaximize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btn_minimized)).BeginInit();
            panel1.SuspendLayout();
            this.SuspendLayout();

            pnl_title.BackColor = System.Drawing.Color.White;
            pnl_title.Controls.Add(btn_close);
            pnl_title.Controls.Add(lbl_title);
            pnl_title.Controls.Add(btnMaximize);
            pnl_title.Controls.Add(btn_minimized);
            pnl_title.Location = new System.Drawing.Point(1, 1);
            pnl_title.Name = "pnl_title";
            pnl_title.Size = new System.Drawing.Size(884, 42);
            pnl_title.TabIndex = 36;

            btn_close.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btn_close.BackColor = System.Drawing.Color.Transparent;
            btn_close.DecreaseFontSizeAccordingToContent = true;
            btn_close.DialogResult = System.Windows.Forms.DialogResult.None;
            btn_close.DisabledFont = null;
            btn_close.DisabledForeColor = System.Drawing.Color.Empty;
            btn_close.DisabledIcon = null;
            btn_close.DownFont = null;
            btn_close.DownForeColor = System.Drawing.Color.Empty;
            btn_close.DownIcon = global::TalreLinUI.Properties.Resources.wiz_close_down;
            btn_close.ErrorImage = null;
            btn_close.HoverFont = null;
            btn_close.HoverForeColor = System.Drawing.Color.Empty;
            btn_close.HoverIcon = global::TalreLinUI.Properties.Resources.wiz_close_down;
            btn_close.IconLeft = 0F;
            btn_close.IconTop = 0F;
            btn_close.ImageContainsDisableImage = false;
            btn_close.LeftImage = null;
            btn_close.Location = new System.Drawing.Point(852, 0);
            btn_close.Margin = new System.Windows.Forms.Padding(0);
            btn_close.MiddleImage = null;
            btn_close.MinimumFontSize = 7F;
            btn_close.Name = "btn_close";
            btn_close.NormalFont = null;
            btn_close.NormalForeColor = System.Drawing.Color.Empty;
            btn_close.NormalIcon = global::TalreLinUI.Properties.Resources.wiz_close_normal;
            btn_close.RightImage = null;
            btn_close.Size = new System.Drawing.Size(32, 32);
            btn_close.TabIndex = 34;
            btn_close.TabStop = false;
            btn_close.TextLeft = 0F;
            btn_close.TextTop = 0F;
            btn_close.ThreePartImage = false;
            btn_close.UseIconLeft = false;
            btn_close.UseIconTop = false;
            btn_close.UseTextLeft = false;
            btn_close.UseTextTop = false;
            btn_close.Click += new System.EventHandler(btn_close_Click);

            lbl_title.AutoSize = true;
            lbl_title.BackColor = System.Drawing.Color.Transparent;
            lbl_title.Font = new System.Drawing.Font("Segoe UI", 12F);
            lbl_title.ForeColor = System.Drawing.Color.FromArgb(79, 79, 79);
            lbl_title.Location = new System.Drawing.Point(10, 9);
            lbl_title.Name = "lbl_title";
            lbl_title.Size = new System.Drawing.Size(66, 21);
            lbl_title.TabIndex = 35;
            lbl_title.Text = "Settings";

            btnMaximize.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnMaximize.BackColor = System.Drawing.Color.Transparent;
            btnMaximize.DecreaseFontSizeAccordingToContent = true;
            btnMaximize.DialogResult = System.Windows.Forms.DialogResult.None;
            btnMaximize.DisabledFont = null;
            btnMaximize.DisabledForeColor = System.Drawing.Color.Empty;
            btnMaximize.DisabledIcon = null;
            btnMaximize.DownFont = null;
            btnMaximize.DownForeColor = System.Drawing.Color.Empty;
            btnMaximize.DownIcon = global::TalreLinUI.Properties.Resources.restore_down_down;
            btnMaximize.ErrorImage = null;
            btnMaximize.HoverFont = null;
            btnMaximize.HoverForeColor = System.Drawing.Color.Empty;
            btnMaximize.HoverIcon = global::TalreLinUI.Properties.Resources.restore_down_hover;
            btnMaximize.IconLeft = 0F;
            btnMaximize.IconTop = 0F;
            btnMaximize.ImageContainsDisableImage = false;
            btnMaximize.InitialImage = null;
            btnMaximize.LeftImage = null;
            btnMaximize.Location = new System.Drawing.Point(829, 5);
            btnMaximize.Margin = new System.Windows.Forms.Padding(0);
            btnMaximize.MiddleImage = null;
            btnMaximize.MinimumFontSize = 7F;
            btnMaximize.Name = "btnMaximize";
            btnMaximize.NormalFont = null;
            btnMaximize.NormalForeColor = System.Drawing.Color.Empty;
            btnMaximize.NormalIcon = global::TalreLinUI.Properties.Resources.restore_down;
            btnMaximize.RightImage = null;
            btnMaximize.Size = new System.Drawing.Size(22, 22);
            btnMaximize.TabIndex = 28;
            btnMaximize.TabStop = false;
            btnMaximize.TextLeft = 0F;
            btnMaximize.TextTop = 0F;
            btnMaximize.ThreePartImage = false;
            btnMaximize.UseIconLeft = false;
            btnMaximize.UseIconTop = false;
            btnMaximize.UseTextLeft = false;
            btnMaximize.UseTextTop = false;
            btnMaximize.Visible = false;
            
            btn_minimized.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btn_minimized.BackColor = System.Drawing.Color.Transparent;
            btn_minimized.DecreaseFontSizeAccordingToContent = true;
            btn_minimized.DialogResult = System.Windows.Forms.DialogResult.None;
            btn_minimized.DisabledFont = null;
            btn_minimized.DisabledForeColor = System.Drawing.Color.Empty;
            btn_minimized.DisabledIcon = null;
            btn_minimized.DownFont = null;
            btn_minimized.DownForeColor = System.Drawing.Color.Empty;
            btn_minimized.DownIcon = global::TalreLinUI.Properties.Resources.minimize_down;
            btn_minimized.DownShiftToBottom = 0;
            btn_minimized.DownShiftToRight = 0;
            btn_minimized.HoverFont = null;
            btn_minimized.HoverForeColor = System.Drawing.Color.Empty;
            btn_minimized.HoverIcon = global::TalreLinUI.Properties.Resources.minimize_hover;
            btn_minimized.IconLeft = 0F;
            btn_minimized.IconTop = 0F;
            btn_minimized.ImageContainsDisableImage = false;
            btn_minimized.LeftImage = null;
            btn_minimized.Location = new System.Drawing.Point(799, 6);
            btn_minimized.Margin = new System.Windows.Forms.Padding(0);
            btn_minimized.MiddleImage = null;
            btn_minimized.MinimumFontSize = 7F;
            btn_minimized.Name = "btn_minimized";
            btn_minimized.NormalFont = null;
            btn_minimized.NormalForeColor = System.Drawing.Color.Empty;
            btn_minimized.NormalIcon = global::TalreLinUI.Properties.Resources.minimize;
            btn_minimized.RightImage = null;
            btn_minimized.Size = new System.Drawing.Size(22, 22);
            btn_minimized.TabIndex = 27;
            btn_minimized.TabStop = false;
            btn_minimized.TextLeft = 0F;
            btn_minimized.TextTop = 0F;
            btn_minimized.ThreePartImage = false;
            btn_minimized.UseIconLeft = false;
            btn_minimized.UseIconTop = false;
            btn_minimized.UseTextLeft = false;
            btn_minimized.UseTextTop = false;
            btn_minimized.Visible = false;

            panel1.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            panel1.Controls.Add(pnlContainer);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Padding = new System.Windows.Forms.Padding(1);
            panel1.Size = new System.Drawing.Size(886, 494);
            panel1.TabIndex = 37;
            panel1.Paint += new System.Windows.Forms.PaintEventHandler(pnl_title_Paint);

            pnlContainer.Location = new System.Drawing.Point(1, 43);
            pnlContainer.Name = "pnlContainer";
            pnlContainer.Size = new System.Drawing.Size(884, 446);
            pnlContainer.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 494);
            this.Controls.Add(pnl_title);
            this.Controls.Add(panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.Text = "frmSettings";
            this.Load += new System.EventHandler(frmSettings_Load);
            pnl_title.ResumeLayout(false);
            pnl_title.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(btn_close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnMaximize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btn_minimized)).EndInit();
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
