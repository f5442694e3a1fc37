using PhotoOrganizer;

namespace TalreLinUI.UserControls
{
    partial class ucSetting
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSetting));
            this.imgDynButtons = new System.Windows.Forms.ImageList(this.components);
            this.TabSetting = new UserControlTabControl();
            this.tpgGeneralSet = new System.Windows.Forms.TabPage();
            this.tpgExcludeSet = new System.Windows.Forms.TabPage();
            this.tblToolTab1 = new System.Windows.Forms.cLabel();
            this.TabSetting.SuspendLayout();
            this.tpgExcludeSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgDynButtons
            // 
            this.imgDynButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgDynButtons.ImageStream")));
            this.imgDynButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.imgDynButtons.Images.SetKeyName(0, "LightButtonNormal.png");
            this.imgDynButtons.Images.SetKeyName(1, "LightButtonOver.png");
            this.imgDynButtons.Images.SetKeyName(2, "Selected3.bmp");
            this.imgDynButtons.Images.SetKeyName(3, "images.png");
            this.imgDynButtons.Images.SetKeyName(4, "settings_black.png");
            this.imgDynButtons.Images.SetKeyName(5, "LightButtonDisabled.png");
            // 
            // TabSetting
            // 
            this.TabSetting.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.TabSetting.Controls.Add(this.tpgGeneralSet);
            this.TabSetting.Controls.Add(this.tpgExcludeSet);
            this.TabSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TabSetting.DisplayManager = UserControlTabControl.TabControlDisplayManager.Default;
            this.TabSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabSetting.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TabSetting.ImageList = this.imgDynButtons;
            this.TabSetting.ItemSize = new System.Drawing.Size(40, 160);
            this.TabSetting.Location = new System.Drawing.Point(0, 0);
            this.TabSetting.Margin = new System.Windows.Forms.Padding(0);
            this.TabSetting.Multiline = true;
            this.TabSetting.Name = "TabSetting";
            this.TabSetting.SelectedIndex = 0;
            this.TabSetting.Size = new System.Drawing.Size(873, 460);
            this.TabSetting.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.TabSetting.TabIndex = 4;
            this.TabSetting.SelectedIndexChanged += new System.EventHandler(this.TabSetting_SelectedIndexChanged);
            // 
            // tpgGeneralSet
            // 
            this.tpgGeneralSet.BackColor = System.Drawing.Color.White;
            this.tpgGeneralSet.Cursor = System.Windows.Forms.Cursors.Default;
            this.tpgGeneralSet.Font = new System.Drawing.Font("Segoe UI Semilight", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tpgGeneralSet.ImageIndex = 0;
            this.tpgGeneralSet.Location = new System.Drawing.Point(162, -1);
            this.tpgGeneralSet.Name = "tpgGeneralSet";
            this.tpgGeneralSet.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.tpgGeneralSet.Size = new System.Drawing.Size(711, 461);
            this.tpgGeneralSet.TabIndex = 0;
            this.tpgGeneralSet.Text = "Settings";
            this.tpgGeneralSet.Paint += new System.Windows.Forms.PaintEventHandler(this.TabSetting_Paint);
            // 
            // tpgExcludeSet
            // 
            this.tpgExcludeSet.Controls.Add(this.tblToolTab1);
            this.tpgExcludeSet.Cursor = System.Windows.Forms.Cursors.Default;
            this.tpgExcludeSet.Font = new System.Drawing.Font("Segoe UI Semilight", 8.5F);
            this.tpgExcludeSet.ForeColor = System.Drawing.Color.Black;
            this.tpgExcludeSet.ImageIndex = 4;
            this.tpgExcludeSet.Location = new System.Drawing.Point(48, -1);
            this.tpgExcludeSet.Name = "tpgExcludeSet";
            this.tpgExcludeSet.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.tpgExcludeSet.Size = new System.Drawing.Size(152, 101);
            this.tpgExcludeSet.TabIndex = 4;
            this.tpgExcludeSet.Text = "Exclude";
            this.tpgExcludeSet.UseVisualStyleBackColor = true;
            // 
            // tblToolTab1
            // 
            this.tblToolTab1.AlternateFont = null;
            this.tblToolTab1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.tblToolTab1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tblToolTab1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tblToolTab1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tblToolTab1.Location = new System.Drawing.Point(1, 0);
            this.tblToolTab1.MainFont = null;
            this.tblToolTab1.MaximumSize = new System.Drawing.Size(685, 1);
            this.tblToolTab1.Name = "tblToolTab1";
            this.tblToolTab1.Size = new System.Drawing.Size(151, 1);
            this.tblToolTab1.Spacing = 0F;
            this.tblToolTab1.TabIndex = 159;

            // 
            // ucSetting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            this.Controls.Add(this.TabSetting);
            this.DoubleBuffered = true;
            this.Name = "ucSetting";
            this.Size = new System.Drawing.Size(873, 460);
            this.Load += new System.EventHandler(this.ucSetting_Load);
            this.TabSetting.ResumeLayout(false);
            this.tpgExcludeSet.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imgDynButtons;
        private UserControlTabControl TabSetting;

        private System.Windows.Forms.TabPage tpgGeneralSet;
        private System.Windows.Forms.TabPage tpgExcludeSet;
        private System.Windows.Forms.cLabel tblToolTab1;

    }
}
