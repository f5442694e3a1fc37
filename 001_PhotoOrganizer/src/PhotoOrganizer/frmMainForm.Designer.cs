namespace PhotoOrganizer
{
    partial class frmMainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainBorder = new PhotoOrganizer.PhotoOrganizerUserControls.ucMainBorder();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.oOptionsTree = new PhotoOrganizer.UserControls.UpdatedTreeView.ucOptionsTree();
            this.oResult = new PhotoOrganizer.UserControls.ucResult();
            this.oMainPanel = new System.Windows.Forms.Panel();
            this.oResultBar = new PhotoOrganizer.UserControls.ucResultBar();
            this.oFooter = new PhotoOrganizer.UserControls.ucFooter();
            this.oBgLazyLoading = new System.ComponentModel.BackgroundWorker();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRevert = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOrganizeLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRevertLog = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.cmsHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainBorder
            // 
            this.mainBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainBorder.Location = new System.Drawing.Point(0, 0);
            this.mainBorder.Name = "mainBorder";
            this.mainBorder.Size = new System.Drawing.Size(1107, 650);
            this.mainBorder.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1MinSize = 198;
            this.splitContainer.Size = new System.Drawing.Size(1087, 511);
            this.splitContainer.SplitterDistance = 198;
            this.splitContainer.SplitterWidth = 2;
            this.splitContainer.TabIndex = 0;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.oOptionsTree);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.oResult);
            this.splitContainer.Panel2.Controls.Add(this.oMainPanel);
            this.splitContainer.Panel2.Controls.Add(this.oResultBar);
            // 
            // oOptionsTree
            // 
            this.oOptionsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oOptionsTree.Location = new System.Drawing.Point(0, 0);
            this.oOptionsTree.Name = "oOptionsTree";
            this.oOptionsTree.Size = new System.Drawing.Size(198, 511);
            this.oOptionsTree.TabIndex = 0;
            // 
            // oResult
            // 
            this.oResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oResult.Location = new System.Drawing.Point(0, 0);
            this.oResult.Name = "oResult";
            this.oResult.Size = new System.Drawing.Size(887, 437);
            this.oResult.TabIndex = 0;
            // 
            // oMainPanel
            // 
            this.oMainPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.oMainPanel.Location = new System.Drawing.Point(0, 437);
            this.oMainPanel.Name = "oMainPanel";
            this.oMainPanel.Size = new System.Drawing.Size(887, 0);
            this.oMainPanel.TabIndex = 1;
            // 
            // oResultBar
            // 
            this.oResultBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.oResultBar.Location = new System.Drawing.Point(0, 437);
            this.oResultBar.Name = "oResultBar";
            this.oResultBar.Size = new System.Drawing.Size(887, 74);
            this.oResultBar.TabIndex = 2;
            // 
            // oFooter
            // 
            this.oFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.oFooter.Location = new System.Drawing.Point(0, 511);
            this.oFooter.Name = "oFooter";
            this.oFooter.Size = new System.Drawing.Size(1087, 48);
            this.oFooter.TabIndex = 1;
            // 
            // notifyIcon
            // 
            this.notifyIcon.Visible = false;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // cmsHelp
            // 
            this.cmsHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAbout,
            this.tsmiRevert,
            this.tsmiOrganizeLog,
            this.tsmiRevertLog});
            this.cmsHelp.Name = "cmsHelp";
            this.cmsHelp.Size = new System.Drawing.Size(181, 92);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(180, 22);
            this.tsmiAbout.Text = "About";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tsmiRevert
            // 
            this.tsmiRevert.Name = "tsmiRevert";
            this.tsmiRevert.Size = new System.Drawing.Size(180, 22);
            this.tsmiRevert.Text = "Revert";
            this.tsmiRevert.Click += new System.EventHandler(this.tsmiRevert_Click);
            // 
            // tsmiOrganizeLog
            // 
            this.tsmiOrganizeLog.Name = "tsmiOrganizeLog";
            this.tsmiOrganizeLog.Size = new System.Drawing.Size(180, 22);
            this.tsmiOrganizeLog.Text = "Organize log";
            this.tsmiOrganizeLog.Click += new System.EventHandler(this.tsmiOrganizeLog_Click);
            // 
            // tsmiRevertLog
            // 
            this.tsmiRevertLog.Name = "tsmiRevertLog";
            this.tsmiRevertLog.Size = new System.Drawing.Size(180, 22);
            this.tsmiRevertLog.Text = "Revert log";
            this.tsmiRevertLog.Click += new System.EventHandler(this.tsmiRevertLog_Click);
            // 
            // frmMainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.ClientSize = new System.Drawing.Size(1107, 650);
            this.Controls.Add(this.mainBorder);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(950, 650);
            this.Name = "frmMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMainForm_FormClosed);
            this.Load += new System.EventHandler(this.frmMainForm_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.cmsHelp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public PhotoOrganizer.PhotoOrganizerUserControls.ucMainBorder mainBorder;
        public System.Windows.Forms.SplitContainer splitContainer;
        public PhotoOrganizer.UserControls.UpdatedTreeView.ucOptionsTree oOptionsTree;
        public PhotoOrganizer.UserControls.ucResult oResult;
        public System.Windows.Forms.Panel oMainPanel;
        public PhotoOrganizer.UserControls.ucResultBar oResultBar;
        public PhotoOrganizer.UserControls.ucFooter oFooter;
        public System.ComponentModel.BackgroundWorker oBgLazyLoading;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip cmsHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiRevert;
        private System.Windows.Forms.ToolStripMenuItem tsmiOrganizeLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiRevertLog;
    }
}
