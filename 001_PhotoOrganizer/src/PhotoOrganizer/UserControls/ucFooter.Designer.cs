namespace PhotoOrganizer.UserControls
{
    partial class ucFooter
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
            this.pnl_bk_left_progress = new System.Windows.Forms.Panel();
            this.pnl_left_backupQueue = new System.Windows.Forms.Panel();
            this.btnShowBackupQueue = new System.Windows.Forms.Button();
            this.pnl_left_backupQueue.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_bk_left_progress
            // 
            this.pnl_bk_left_progress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_bk_left_progress.Location = new System.Drawing.Point(0, 0);
            this.pnl_bk_left_progress.Name = "pnl_bk_left_progress";
            this.pnl_bk_left_progress.Size = new System.Drawing.Size(1007, 48);
            this.pnl_bk_left_progress.TabIndex = 0;
            // 
            // pnl_left_backupQueue
            // 
            this.pnl_left_backupQueue.Controls.Add(this.btnShowBackupQueue);
            this.pnl_left_backupQueue.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnl_left_backupQueue.Location = new System.Drawing.Point(1007, 0);
            this.pnl_left_backupQueue.Name = "pnl_left_backupQueue";
            this.pnl_left_backupQueue.Size = new System.Drawing.Size(80, 48);
            this.pnl_left_backupQueue.TabIndex = 1;
            // 
            // btnShowBackupQueue
            // 
            this.btnShowBackupQueue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowBackupQueue.ForeColor = System.Drawing.Color.White;
            this.btnShowBackupQueue.Location = new System.Drawing.Point(8, 10);
            this.btnShowBackupQueue.Name = "btnShowBackupQueue";
            this.btnShowBackupQueue.Size = new System.Drawing.Size(64, 28);
            this.btnShowBackupQueue.TabIndex = 0;
            this.btnShowBackupQueue.Text = "Queue";
            this.btnShowBackupQueue.UseVisualStyleBackColor = false;
            this.btnShowBackupQueue.Click += new System.EventHandler(this.btnShowBackupQueue_Click);
            // 
            // ucFooter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(52)))), ((int)(((byte)(52)))));
            this.Controls.Add(this.pnl_bk_left_progress);
            this.Controls.Add(this.pnl_left_backupQueue);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Name = "ucFooter";
            this.Size = new System.Drawing.Size(1087, 48);
            this.pnl_left_backupQueue.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Panel pnl_bk_left_progress;
        public System.Windows.Forms.Panel pnl_left_backupQueue;
        public System.Windows.Forms.Button btnShowBackupQueue;
    }
}
