namespace PhotoOrganizer.UserControls.UpdatedTreeView
{
    partial class ucOptionsTree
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imgListTree = new System.Windows.Forms.ImageList(this.components);
            this.btnImport = new System.Windows.Forms.Button();
            this.cmsAlbums = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCreateAlbum = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsAlbums.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(41)))), ((int)(((byte)(43)))));
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.ForeColor = System.Drawing.Color.White;
            this.treeView.FullRowSelect = true;
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imgListTree;
            this.treeView.ItemHeight = 26;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = false;
            this.treeView.Size = new System.Drawing.Size(198, 420);
            this.treeView.TabIndex = 0;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            // 
            // imgListTree
            // 
            this.imgListTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgListTree.ImageSize = new System.Drawing.Size(16, 16);
            this.imgListTree.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnImport
            // 
            this.btnImport.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.ForeColor = System.Drawing.Color.White;
            this.btnImport.Location = new System.Drawing.Point(0, 420);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(198, 36);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // cmsAlbums
            // 
            this.cmsAlbums.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCreateAlbum});
            this.cmsAlbums.Name = "cmsAlbums";
            this.cmsAlbums.Size = new System.Drawing.Size(151, 26);
            // 
            // tsmiCreateAlbum
            // 
            this.tsmiCreateAlbum.Name = "tsmiCreateAlbum";
            this.tsmiCreateAlbum.Size = new System.Drawing.Size(150, 22);
            this.tsmiCreateAlbum.Text = "Create album";
            this.tsmiCreateAlbum.Click += new System.EventHandler(this.tsmiCreateAlbum_Click);
            // 
            // ucOptionsTree
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(41)))), ((int)(((byte)(43)))));
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.btnImport);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.Name = "ucOptionsTree";
            this.Size = new System.Drawing.Size(198, 456);
            this.cmsAlbums.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TreeView treeView;
        public System.Windows.Forms.ImageList imgListTree;
        public System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.ContextMenuStrip cmsAlbums;
        private System.Windows.Forms.ToolStripMenuItem tsmiCreateAlbum;
    }
}
