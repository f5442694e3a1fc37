/*
 * A summary page for a wizard: a bordered panel holds an icon and pairs of labels, and below it
 * sits an image with a one-line message. The constructor builds the controls, then fills two label
 * texts from resource strings, then gives the labels shared fonts. The panel's border is redrawn
 * each time it paints.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using QuareRel.Engine;

namespace PhotoOrganizer.UserControls.Wizard
{
    public class ucWizardOrganized : UserControl
    {
        private IContainer components;
        private ToolStripMenuItem mnuItem3;
        private Panel panelMain;
        private ToolStripSeparator separator2;
        private System.Windows.Forms.Timer timer;
        private ToolStripMenuItem mnuItem4;
        private DataGridViewTextBoxColumn textColumn;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem mnuItem1;
        private ToolStripSeparator separator1;
        private ToolStripMenuItem mnuItem2;
        private ToolStripMenuItem mnuItem5;
        private DataGridViewImageColumn imageColumn;
        private FolderBrowserDialog folderBrowserDialog;
        private OpenFileDialog openFileDialog;
        private TextAndImageColumn textAndImageColumn;
        public Label lblSummaryPoint1;
        public Label lblMessage;
        public PictureBox picBoxRightBackup;
        public Label lblSummaryCount1;
        public PictureBox picboxOrganized;
        private Label lblCurrentPath;
        public Panel panel1;
        public Label lblSummaryPoint3;
        public Label lblSummaryCount3;
        public Label lblSummaryPoint2;
        public Label lblSummaryCount2;
        public Label lblSummaryPoint4;
        public Label lblSummaryCount4;

        public ucWizardOrganized()
        {
            // Setup and Setfonts both use labels created here, so this call must come first.
            // Setfonts runs last so its shared fonts replace the fonts set by the designer.
            this.InitializeComponent();
            this.Setup();
            this.Setfonts();
        }
        private void Setup()
        {
            // The resource string is put in front of a fixed suffix. A resource value of "X" gives
            // "X Files Optimized".
            this.lblSummaryPoint1.Text = string.Format("{0} Files Optimized", cResourceManager.LoadString("CustomizeSettings_motos"));
            this.lblMessage.Text = cResourceManager.LoadString("Wizard_rightBackup");
        }
        private void Setfonts()
        {
            // Rows 1 and 3 get the 16-size font and row 2 gets the 20-size font. The row 4 labels
            // keep their designer fonts.
            this.lblSummaryPoint1.Font = cGlobal.gfntSegoeUI16;
            this.lblSummaryCount1.Font = cGlobal.gfntSegoeUI16;
            this.lblSummaryCount3.Font = cGlobal.gfntSegoeUI16;
            this.lblSummaryPoint3.Font = cGlobal.gfntSegoeUI16;
            this.lblSummaryCount2.Font = cGlobal.gfntSegoeUI20;
            this.lblSummaryPoint2.Font = cGlobal.gfntSegoeUI20;
            this.lblMessage.Font = cGlobal.gfntSegoeUI12;
        }
        /// <summary>
        /// InitializeComponent attaches this handler to panel1.Paint, so the light gray solid
        /// border around panel1's client area is redrawn on every repaint.
        /// </summary>
        private void panel_Paint(object s, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.panel1.ClientRectangle, Color.FromArgb(238, 238, 238), ButtonBorderStyle.Solid);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the timer and the context menu, because both were
            // constructed with it.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle imageCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle textCellStyle = new DataGridViewCellStyle();
            this.mnuItem3 = new ToolStripMenuItem();
            this.panelMain = new Panel();
            this.panel1 = new Panel();
            this.lblSummaryPoint4 = new Label();
            this.lblSummaryCount4 = new Label();
            this.lblSummaryPoint3 = new Label();
            this.lblSummaryCount3 = new Label();
            this.lblSummaryPoint2 = new Label();
            this.lblSummaryCount2 = new Label();
            this.lblCurrentPath = new Label();
            this.picboxOrganized = new PictureBox();
            this.lblSummaryPoint1 = new Label();
            this.lblSummaryCount1 = new Label();
            this.lblMessage = new Label();
            this.picBoxRightBackup = new PictureBox();
            this.separator2 = new ToolStripSeparator();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.mnuItem4 = new ToolStripMenuItem();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.mnuItem1 = new ToolStripMenuItem();
            this.separator1 = new ToolStripSeparator();
            this.mnuItem2 = new ToolStripMenuItem();
            this.mnuItem5 = new ToolStripMenuItem();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.openFileDialog = new OpenFileDialog();
            this.imageColumn = new DataGridViewImageColumn();
            this.textColumn = new DataGridViewTextBoxColumn();
            this.textAndImageColumn = new TextAndImageColumn();
            this.panelMain.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.picboxOrganized).BeginInit();
            ((ISupportInitialize)this.picBoxRightBackup).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuItem3
            // 
            this.mnuItem3.Name = "";
            this.mnuItem3.Size = new Size(189, 22);
            this.mnuItem3.Text = "";
            this.mnuItem3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Controls.Add(this.lblMessage);
            this.panelMain.Controls.Add(this.picBoxRightBackup);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Font = new Font("", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "";
            this.panelMain.Size = new Size(750, 365);
            this.panelMain.TabIndex = 22;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(249, 249, 249);
            this.panel1.Controls.Add(this.lblSummaryPoint4);
            this.panel1.Controls.Add(this.lblSummaryCount4);
            this.panel1.Controls.Add(this.lblSummaryPoint3);
            this.panel1.Controls.Add(this.lblSummaryCount3);
            this.panel1.Controls.Add(this.lblSummaryPoint2);
            this.panel1.Controls.Add(this.lblSummaryCount2);
            this.panel1.Controls.Add(this.lblCurrentPath);
            this.panel1.Controls.Add(this.picboxOrganized);
            this.panel1.Controls.Add(this.lblSummaryPoint1);
            this.panel1.Controls.Add(this.lblSummaryCount1);
            this.panel1.Location = new Point(36, 32);
            this.panel1.Name = "";
            this.panel1.Size = new Size(680, 80);
            this.panel1.TabIndex = 46;
            this.panel1.Paint += new PaintEventHandler(this.panel_Paint);
            // 
            // lblSummaryPoint4
            // 
            this.lblSummaryPoint4.Anchor = AnchorStyles.None;
            this.lblSummaryPoint4.AutoSize = true;
            this.lblSummaryPoint4.BackColor = Color.Transparent;
            this.lblSummaryPoint4.Font = new Font("", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSummaryPoint4.ForeColor = Color.FromArgb(60, 60, 60);
            this.lblSummaryPoint4.Location = new Point(175, 74);
            this.lblSummaryPoint4.Margin = new Padding(0);
            this.lblSummaryPoint4.Name = "";
            this.lblSummaryPoint4.Size = new Size(210, 21);
            this.lblSummaryPoint4.TabIndex = 53;
            this.lblSummaryPoint4.Text = "";
            this.lblSummaryPoint4.TextAlign = ContentAlignment.MiddleRight;
            this.lblSummaryPoint4.Visible = false;
            // 
            // lblSummaryCount4
            // 
            this.lblSummaryCount4.Anchor = AnchorStyles.None;
            this.lblSummaryCount4.AutoSize = true;
            this.lblSummaryCount4.BackColor = Color.Transparent;
            this.lblSummaryCount4.Font = new Font("", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSummaryCount4.ForeColor = Color.Black;
            this.lblSummaryCount4.Location = new Point(480, 74);
            this.lblSummaryCount4.Margin = new Padding(3, 0, 10, 0);
            this.lblSummaryCount4.Name = "";
            this.lblSummaryCount4.Size = new Size(19, 21);
            this.lblSummaryCount4.TabIndex = 54;
            this.lblSummaryCount4.Text = "";
            this.lblSummaryCount4.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSummaryCount4.Visible = false;
            // 
            // lblSummaryPoint3
            // 
            this.lblSummaryPoint3.Anchor = AnchorStyles.None;
            this.lblSummaryPoint3.AutoSize = true;
            this.lblSummaryPoint3.BackColor = Color.Transparent;
            this.lblSummaryPoint3.Font = new Font("", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSummaryPoint3.ForeColor = Color.FromArgb(60, 60, 60);
            this.lblSummaryPoint3.Location = new Point(207, 74);
            this.lblSummaryPoint3.Margin = new Padding(0);
            this.lblSummaryPoint3.Name = "";
            this.lblSummaryPoint3.Size = new Size(232, 21);
            this.lblSummaryPoint3.TabIndex = 51;
            this.lblSummaryPoint3.Text = "";
            this.lblSummaryPoint3.TextAlign = ContentAlignment.MiddleRight;
            this.lblSummaryPoint3.Visible = false;
            // 
            // lblSummaryCount3
            // 
            this.lblSummaryCount3.Anchor = AnchorStyles.None;
            this.lblSummaryCount3.AutoSize = true;
            this.lblSummaryCount3.BackColor = Color.Transparent;
            this.lblSummaryCount3.Font = new Font("", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSummaryCount3.ForeColor = Color.Black;
            this.lblSummaryCount3.Location = new Point(480, 67);
            this.lblSummaryCount3.Margin = new Padding(3, 0, 10, 0);
            this.lblSummaryCount3.Name = "";
            this.lblSummaryCount3.Size = new Size(52, 21);
            this.lblSummaryCount3.TabIndex = 52;
            this.lblSummaryCount3.Text = "";
            this.lblSummaryCount3.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSummaryCount3.Visible = false;
            // 
            // lblSummaryPoint2
            // 
            this.lblSummaryPoint2.Anchor = AnchorStyles.None;
            this.lblSummaryPoint2.AutoSize = true;
            this.lblSummaryPoint2.BackColor = Color.Transparent;
            this.lblSummaryPoint2.Font = new Font("", 20f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSummaryPoint2.ForeColor = Color.FromArgb(60, 60, 60);
            this.lblSummaryPoint2.Location = new Point(221, 26);
            this.lblSummaryPoint2.Margin = new Padding(0);
            this.lblSummaryPoint2.Name = "";
            this.lblSummaryPoint2.Size = new Size(178, 28);
            this.lblSummaryPoint2.TabIndex = 49;
            this.lblSummaryPoint2.Text = "";
            this.lblSummaryPoint2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblSummaryCount2
            // 
            this.lblSummaryCount2.Anchor = AnchorStyles.None;
            this.lblSummaryCount2.AutoSize = true;
            this.lblSummaryCount2.BackColor = Color.Transparent;
            this.lblSummaryCount2.Font = new Font("", 20f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSummaryCount2.ForeColor = Color.Black;
            this.lblSummaryCount2.Location = new Point(395, 26);
            this.lblSummaryCount2.Margin = new Padding(3, 0, 10, 0);
            this.lblSummaryCount2.Name = "";
            this.lblSummaryCount2.Size = new Size(65, 28);
            this.lblSummaryCount2.TabIndex = 50;
            this.lblSummaryCount2.Text = "";
            this.lblSummaryCount2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblCurrentPath
            // 
            this.lblCurrentPath.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCurrentPath.AutoSize = true;
            this.lblCurrentPath.BackColor = Color.FromArgb(230, 230, 230);
            this.lblCurrentPath.Font = new Font("", 18f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentPath.Location = new Point(218, 32);
            this.lblCurrentPath.MinimumSize = new Size(1, 0);
            this.lblCurrentPath.Name = "";
            this.lblCurrentPath.Size = new Size(1, 29);
            this.lblCurrentPath.TabIndex = 48;
            // 
            // picboxOrganized
            // 
            this.picboxOrganized.Image = TalreLinUI.Properties.Resources.organized_icon;
            this.picboxOrganized.Location = new Point(140, 9);
            this.picboxOrganized.Name = "";
            this.picboxOrganized.Size = new Size(64, 62);
            this.picboxOrganized.TabIndex = 47;
            this.picboxOrganized.TabStop = false;
            // 
            // lblSummaryPoint1
            // 
            this.lblSummaryPoint1.Anchor = AnchorStyles.None;
            this.lblSummaryPoint1.AutoSize = true;
            this.lblSummaryPoint1.BackColor = Color.Transparent;
            this.lblSummaryPoint1.Font = new Font("", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSummaryPoint1.ForeColor = Color.FromArgb(60, 60, 60);
            this.lblSummaryPoint1.Location = new Point(207, 61);
            this.lblSummaryPoint1.Margin = new Padding(0);
            this.lblSummaryPoint1.Name = "";
            this.lblSummaryPoint1.Size = new Size(246, 21);
            this.lblSummaryPoint1.TabIndex = 41;
            this.lblSummaryPoint1.Text = "";
            this.lblSummaryPoint1.TextAlign = ContentAlignment.MiddleRight;
            this.lblSummaryPoint1.Visible = false;
            // 
            // lblSummaryCount1
            // 
            this.lblSummaryCount1.Anchor = AnchorStyles.None;
            this.lblSummaryCount1.AutoSize = true;
            this.lblSummaryCount1.BackColor = Color.Transparent;
            this.lblSummaryCount1.Font = new Font("", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSummaryCount1.ForeColor = Color.Black;
            this.lblSummaryCount1.Location = new Point(512, 67);
            this.lblSummaryCount1.Margin = new Padding(3, 0, 10, 0);
            this.lblSummaryCount1.Name = "";
            this.lblSummaryCount1.Size = new Size(52, 21);
            this.lblSummaryCount1.TabIndex = 45;
            this.lblSummaryCount1.Text = "";
            this.lblSummaryCount1.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSummaryCount1.Visible = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = AnchorStyles.None;
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.Transparent;
            this.lblMessage.Font = new Font("", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblMessage.ForeColor = Color.Black;
            this.lblMessage.Location = new Point(227, 267);
            this.lblMessage.Margin = new Padding(3, 0, 10, 0);
            this.lblMessage.Name = "";
            this.lblMessage.Size = new Size(300, 15);
            this.lblMessage.TabIndex = 44;
            this.lblMessage.Text = "";
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // picBoxRightBackup
            // 
            this.picBoxRightBackup.Image = TalreLinUI.Properties.Resources.rightbackup;
            this.picBoxRightBackup.Location = new Point(230, 190);
            this.picBoxRightBackup.Name = "";
            this.picBoxRightBackup.Size = new Size(294, 71);
            this.picBoxRightBackup.TabIndex = 43;
            this.picBoxRightBackup.TabStop = false;
            // 
            // separator2
            // 
            this.separator2.Name = "";
            this.separator2.Size = new Size(186, 6);
            // 
            // timer
            // 
            this.timer.Interval = 200;
            // 
            // mnuItem4
            // 
            this.mnuItem4.Name = "";
            this.mnuItem4.Size = new Size(189, 22);
            this.mnuItem4.Text = "";
            this.mnuItem4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] { this.mnuItem1, this.separator1, this.mnuItem2, this.mnuItem3, this.separator2, this.mnuItem4, this.mnuItem5 });
            this.contextMenu.Name = "";
            this.contextMenu.ShowImageMargin = false;
            this.contextMenu.Size = new Size(190, 126);
            this.contextMenu.Text = "";
            // 
            // mnuItem1
            // 
            this.mnuItem1.Name = "";
            this.mnuItem1.Size = new Size(189, 22);
            this.mnuItem1.Text = "";
            this.mnuItem1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // separator1
            // 
            this.separator1.Name = "";
            this.separator1.Size = new Size(186, 6);
            // 
            // mnuItem2
            // 
            this.mnuItem2.Name = "";
            this.mnuItem2.Size = new Size(189, 22);
            this.mnuItem2.Text = "";
            this.mnuItem2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // mnuItem5
            // 
            this.mnuItem5.Name = "";
            this.mnuItem5.Size = new Size(189, 22);
            this.mnuItem5.Text = "";
            this.mnuItem5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // imageColumn
            // 
            this.imageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            imageCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            imageCellStyle.BackColor = Color.FromArgb(94, 93, 95);
            imageCellStyle.ForeColor = Color.White;
            imageCellStyle.NullValue = null;
            imageCellStyle.SelectionBackColor = Color.FromArgb(94, 93, 95);
            imageCellStyle.SelectionForeColor = Color.White;
            this.imageColumn.DefaultCellStyle = imageCellStyle;
            this.imageColumn.HeaderText = "";
            this.imageColumn.MinimumWidth = 35;
            this.imageColumn.Name = "";
            this.imageColumn.Resizable = DataGridViewTriState.True;
            this.imageColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            this.imageColumn.ToolTipText = "";
            // 
            // textColumn
            // 
            this.textColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.textColumn.HeaderText = "";
            this.textColumn.Name = "";
            this.textColumn.ReadOnly = true;
            this.textColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // textAndImageColumn
            // 
            this.textAndImageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            textCellStyle.BackColor = Color.FromArgb(94, 93, 95);
            textCellStyle.Font = new Font("", 9f);
            textCellStyle.ForeColor = Color.White;
            textCellStyle.SelectionBackColor = Color.FromArgb(94, 93, 95);
            textCellStyle.SelectionForeColor = Color.White;
            this.textAndImageColumn.DefaultCellStyle = textCellStyle;
            this.textAndImageColumn.HeaderText = "";
            this.textAndImageColumn.Image = null;
            this.textAndImageColumn.Name = "";
            this.textAndImageColumn.ReadOnly = true;
            this.textAndImageColumn.Resizable = DataGridViewTriState.True;
            this.textAndImageColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ucWizardOrganized
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panelMain);
            this.Name = "ucWizardOrganized";
            this.Size = new Size(750, 365);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.picboxOrganized).EndInit();
            ((ISupportInitialize)this.picBoxRightBackup).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
